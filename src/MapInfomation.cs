/*
 * Maps each MapType to a theme name and a prefab name, held in a static dictionary. The dictionary
 * is filled lazily on the first GetMapInfo call. GetMapInfo returns the shared entry, or logs an
 * error and returns null when the type has no entry. s_mapRscLoadPath is a public static path
 * string that the lookup itself does not use.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapInfomation
{
    public string themaName;
    public string prefabName;
}

public class MapTypeConvertInfomation
{
    public static string s_mapRscLoadPath = "get_rid_of/map/";
    /// <summary>
    /// Shared by all callers, so each lookup returns the same MapInfomation instance and a change
    /// made through one result is seen by later lookups.
    /// </summary>
    static Dictionary< MapType, MapInfomation > m_dict = new Dictionary< MapType, MapInfomation >();

    static void autobuild()
    {
        // A non-empty dictionary means it is already built, so repeat calls return early instead
        // of calling Add again on existing keys, which would throw.
        if ( m_dict.Count != 0 )
            return;

        MapInfomation work;

        work = new MapInfomation();
        work.themaName = "airport";
        work.prefabName = "MapAirPort";
        m_dict.Add( MapType.AIRPORT, work );

        work = new MapInfomation();
        work.themaName = "city";
        work.prefabName = "MapCity";
        m_dict.Add( MapType.CITY, work );

        work = new MapInfomation();
        work.themaName = "amusepark";
        work.prefabName = "MapAmusePark";
        m_dict.Add( MapType.AMUSEPARK, work );

        work = new MapInfomation();
        work.themaName = "station";
        work.prefabName = "MapStation";
        m_dict.Add( MapType.STATION, work );

        work = new MapInfomation();
        work.themaName = "bRunway";
        work.prefabName = "MapRunway";
        m_dict.Add( MapType.RUNWAY, work );

        work = new MapInfomation();
        work.themaName = "rTtrack";
        work.prefabName = "MaprTrack";
        m_dict.Add( MapType.TRACK, work );

        return;
    }

    public static MapInfomation GetMapInfo( MapType mapType )
    {
        autobuild();
        // Six types are registered above; any other MapType value ends up here.
        if ( !m_dict.ContainsKey( mapType ) )
        {
            Debug.LogError( "can't find key mapType = " + mapType.ToString() );
            return null;
        }

        return m_dict[ mapType ];
    }

}
