/*
 * Keeps runners in lists keyed by group id, and a group must be created before members can join
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerGroup
{
    public Dictionary<int, List<RunPlayer>> _charGroup = new Dictionary<int, List<RunPlayer>>();

    public bool createGroup( int idx )
    {
        if( _charGroup.ContainsKey( idx ))
            return false;
        
        _charGroup.Add( idx, new List<RunPlayer>() );
        return true;
    }

    /// <summary>
    /// Adding to an unknown group id leaves the runner untouched but still returns true.
    /// </summary>
    public bool addMember( int grpID, RunPlayer player )
    {
        List<RunPlayer> group = null;
        if( _charGroup.TryGetValue( grpID, out group))
        {
            player.groupID = grpID;
            group.Add(player);
        }
        return true;
    }

}
