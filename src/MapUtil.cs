/*
 * Saves and loads road-map trees, and rebuilds the scene map from a themed prefab. MapFileUtil
 * turns objects into gzip-compressed BSON with Json.NET reference tracking, turns them back, and
 * reads or writes them under the fixed path folder. MapUtil builds on it and names files after the
 * RoadMap on the scene object called "Map". Every loaded tree passes through ChangeMapVersion,
 * which rewrites old numeric road styles and sets the static RoadMap.map_type. CreateMap fills the
 * scene RoadMap from a temporary prefab instance and caches the scene object in MapGameObject.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Ionic.Zip;
using System.Xml.Serialization;
using Ionic.Zlib;
using Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;

public static class MapFileUtil
{
    #region FileOpen
    /// <summary>
    /// Relative folder, with backslash separators, that SaveToFile and SaveJsonToFile put in front
    /// of a bare file name. LoadFromFile does not add it, so SerializeLoadMap joins path and name
    /// itself before loading.
    /// </summary>
    public const string path = "Assets\\Resources\\Map\\MapDataBase\\";

    /// <summary>
    /// Serialize an object to an escaped Json string.
    /// </summary>
    public static
    string JsonSerialize(object value)
    {
        // PreserveReferencesHandling.All writes an $id on each object and a $ref for each repeat,
        // so an object reachable twice is stored once.
        var settings = new JsonSerializerSettings
        {
            // Serialize all properties
            PreserveReferencesHandling = PreserveReferencesHandling.All,
        };

        // Single-line JSON text, not the compressed BSON that LoadFromFile expects.
        var json = JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.None, settings);

        return json;
    }


    /// <summary>
    /// Serializes an object to a binary array.
    /// </summary>
    /// <param name='value'> Object to be serialized </param>
    public static
    byte[] Serialize(object value)
    {
        // Stays empty when value is null, so a null input gives a zero-length array rather than
        // null.
        byte[] data = new byte[0];

        try
        {
            var settings = new JsonSerializerSettings
            {
                // Serialize all properties
                PreserveReferencesHandling = PreserveReferencesHandling.All,
            };

            byte[] rawData = new byte[0];

            if (value != null)
            {
                // Convert json string to a byte array
                using (var memStream = new MemoryStream())
                {
                    // The object is written as one BSON document into memStream; the inner using
                    // disposes the writer before ToArray copies the bytes out.
                    using (var bsW = new BsonWriter(memStream))
                    {
                        var serializer = JsonSerializer.Create(settings);
                        serializer.Serialize(bsW, value);
                    }
                    rawData = memStream.ToArray();
                }

                using (var memstream = new MemoryStream())
                {
                    // leaveOpen is true so memstream outlives the compressor. Disposing the
                    // compressor is what flushes the last compressed block and the gzip trailer,
                    // so ToArray has to come after the inner using ends.
                    using (GZipStream compressor = new GZipStream(memstream, CompressionMode.Compress, true))
                    {
                        compressor.Write(rawData, 0, rawData.Length);
                    }

                    data = memstream.ToArray();
                }
            }
            // Layout is gzip around BSON; Deserialize undoes the two steps in reverse order.
            return data;
        }
        catch (JsonSerializationException ex)
        {
            RMDebug.LogErrorFormat("Error serializing : {0}", ex.Message);
            // Only JsonSerializationException becomes null here, and SaveToFile checks for that
            // null; other exceptions reach the caller.
            return null;
        }
    }


    /// <summary>
    /// Deserializes a json string to an object of type T.
    /// </summary>
    /// <param name='value'> String to be deserialized to object </param>
    public static
    T Deserialize<T>(byte[] value)
    {
        T returnValue = default(T);

        var data = new byte[0];
        object data2 = null;


        // Convert a byte array to a string using a gzip decompressor
        using (var decompressor = new GZipStream(new MemoryStream(value), CompressionMode.Decompress))
        {
            // Decompresses in 1024-byte chunks until Read returns 0; 2500 bytes of output, for
            // example, arrive as 1024, 1024 and 452.
            var buffer = new byte[1024];
            using (var memstream = new MemoryStream())
            {
                int read = 0;
                do
                {
                    //버퍼 크기만큼 스트림에서 읽어들임
                    read = decompressor.Read(buffer, 0, 1024);
                    if (read > 0)
                    {
                        //버퍼에 읽어들인 만큼 메모리스트림에 씀
                        memstream.Write(buffer, 0, read);
                    }

                    //리드가 0보다크면 스트림에서 데이터를 읽고있으므로 리드가 0이될때까지 루프
                } while (read > 0);
                data = memstream.ToArray();
            }
        }

        // Convert byte[] to string(byte)
        using (var memStream = new MemoryStream(data))
        {
            // This first pass has no reference settings, so $id and $ref keys survive as ordinary
            // properties of a generic token tree.
            var serializer = new JsonSerializer();

            using (var bsR = new BsonReader(memStream))
            {
                // Each road piece nests one level deeper: no depth limit (Json.NET 13 set one of 64).
                bsR.MaxDepth = null;
                if (typeof(IEnumerable).IsAssignableFrom(typeof(T)))
                {
                    // A BSON root is always a document, so a collection saved at the root is
                    // stored with index keys; for any IEnumerable T the root must be read back as
                    // an array.
                    bsR.ReadRootValueAsArray = true;
                }

                data2 = serializer.Deserialize<object>(bsR);
            }

        }

        // The token tree goes back to JSON text so that the second pass can apply
        // PreserveReferencesHandling and turn $id/$ref pairs into shared instances of T.
        var json = JsonConvert.SerializeObject(data2);

        var settings = new JsonSerializerSettings
        {
            // Serialize all properties
            PreserveReferencesHandling = PreserveReferencesHandling.All,
            MaxDepth = null,
        };

        // Return json string to type T object
        returnValue = JsonConvert.DeserializeObject<T>(json, settings);

        // Errors from gzip, BSON or JSON are not caught here; LoadFromFile catches them.
        return returnValue;
    }


    /// <summary>
    /// Writes readable JSON text to path plus filename and returns true. A null or empty name
    /// returns false. File exceptions are not caught, and LoadFromFile cannot read this format.
    /// </summary>
    public static bool SaveJsonToFile(object value, string filename)
    {

        if (string.IsNullOrEmpty(filename))
        {
            return false;
        }

        var json = JsonSerialize(value);

        File.WriteAllText(path + filename, json);
        RMDebug.Log("Fild save " + path + filename);
        return true;
    }

    /// <summary>
    /// Saves and serializes an object to disk.
    /// </summary>
    /// <param name='value'> Object to be serialized </param>
    /// <param name='filename'> Path to save the file. Warning: if this is empty, it will return false. </param>
    public static
    bool SaveToFile(object value, string filename)
    {

        if (string.IsNullOrEmpty(filename))
        {
            return false;
        }

        try
        {
            // Null only when Serialize caught a serialization error; that case is logged below
            // before anything is written.
            var fileData = Serialize(value);

            // Encode already checks for null values, but an early exit improves stack trace
            if (string.IsNullOrEmpty(path + filename))
            {
                RMDebug.LogError("Unable to save to file, path cannot be empty.");
                return false;
            }

            if (fileData == null)
            {
                RMDebug.LogError("Unable to save to file, error while serializing.");
                return false;
            }

            // Replaces any existing file with the same name; the folder must already exist.
            File.WriteAllBytes(path + filename, fileData);
            return true;
        }
        catch (PathTooLongException)
        {
            RMDebug.LogError("Unable to save to file, path is too long.");
            return false;
        }
        catch (NotSupportedException)
        {
            RMDebug.LogError("Unable to save to file, check your path format.");
            return false;
        }
        catch (System.Security.SecurityException)
        {
            RMDebug.LogError("Unable to save to file, lacking permission to write the file.");
            return false;
        }
        catch (UnauthorizedAccessException)
        {
            RMDebug.LogError(
                "Unable to save to file, check your permissions, if the file is writable, and if you're on the right platform.");
            return false;
        }
        catch (DirectoryNotFoundException)
        {
            RMDebug.LogError("Unable to save to file, no such directory.");
            return false;
        }
        catch (IOException)
        {
            // PathTooLongException and DirectoryNotFoundException derive from IOException, so they
            // must be caught above this handler to get their own messages.
            RMDebug.LogError("Unable to save to file, IO exception.");
            return false;
        }
    }

    /// <summary>
    /// Loads and deserializes an object from disk.
    /// </summary>
    /// <param name='filename'> Path of the file to load. Warning: if this is empty, it will return the default value of T. </param>
    public static
    T LoadFromFile<T>(string filename)
    {
        // filename is used exactly as given and is not joined with path.
        if (string.IsNullOrEmpty(filename))
        {
            RMDebug.LogError("Path is Empty, Cancelling LoadFromFile.");
            return default(T);
        }

        try
        {
            // Reads the whole file into memory, then runs the gzip, BSON and JSON passes of
            // Deserialize.
            var fileData = File.ReadAllBytes(filename);
            var merged = Deserialize<T>(fileData);
            return merged;
        }
        catch (FileNotFoundException)
        {
            RMDebug.LogError("Unable to deserialize content, no such file.");
            return default(T);
        }
        catch (NotSupportedException)
        {
            RMDebug.LogError("Unable to deserialize content, check your path format.");
            return default(T);
        }
        catch (System.Security.SecurityException)
        {
            RMDebug.LogError("Unable to deserialize content, lacking permission to read the file.");
            return default(T);
        }
        catch (DirectoryNotFoundException)
        {
            RMDebug.LogError("Unable to deserialize content, no such directory.");
            return default(T);
        }
        catch (IOException)
        {
            RMDebug.LogError("Unable to deserialize content, IO exception.");
            return default(T);
        }
        catch (Exception ex)
        {
            // Catches anything the handlers above do not, including deserialization failures, and
            // logs the full exception before the generic message.
            Debug.LogError(ex);

            RMDebug.LogError("Unabled to deserialize content.");
            return default(T);
        }
    }
    #endregion





}

public static class MapUtil
{
    /// <summary>
    /// Cache of the scene object named "Map". CreateMap does work only while this is null, so after
    /// one successful call later calls return at once.
    /// </summary>
    public static GameObject MapGameObject = null;

    /// <summary>
    /// Reuses the destination's component of the same runtime type, or adds one, then copies each
    /// public field by reflection. Properties and non-public fields are not copied, and
    /// reference-typed fields end up pointing at the same objects. A null original returns null.
    /// </summary>
    public static Component CopyComponent(Component original, GameObject destination)
    {
        if (original == null) return null;

        System.Type type = original.GetType();
        var dst = destination.GetComponent(type) as Component;

        if (!dst)
        {
            dst = destination.AddComponent(type);
        }

        // GetFields with no binding flags returns public fields only.
        var fields = type.GetFields();

        foreach (var field in fields)
        {
            field.SetValue(dst, field.GetValue(original));
        }

        return dst;
    }


    /// <summary>
    /// If no "Map" object exists, the method returns and the cache stays null, so a later call
    /// tries again. Otherwise it instantiates a temporary copy of the theme prefab, copies its road
    /// pieces, lightmaps and list components onto the scene RoadMap, then destroys the copy.
    /// </summary>
    public static void CreateMap(MapType type)
    {
        if (MapGameObject == null)
        {
            MapGameObject = GameObject.Find("Map");
            if (!MapGameObject)
            {
                return;
            }
            MapInfomation info = MapTypeConvertInfomation.GetMapInfo(type);
            string GameobjectName = info.themaName;
            // Resources.Load returns null when nothing is at this path; in that case the theme
            // name is passed to RMMgrResources instead.
            string prefabName = MapTypeConvertInfomation.s_mapRscLoadPath + info.prefabName;

            GameObject obj = Resources.Load(prefabName) as GameObject;
            if (obj == null)
            {
                obj = (GameObject)GameObject.Instantiate(RMMgrResources.Instance.GetMap(GameobjectName));
            }
            else
            {
                obj = (GameObject)GameObject.Instantiate(obj);
            }

            // Both the scene object and the prefab copy must carry a RoadMap. The assignments
            // below copy references to the piece objects, not new objects.
            RoadMap roadMap = MapGameObject.GetComponent<RoadMap>();
            RoadMap roadMap2 = obj.GetComponent<RoadMap>();

            roadMap.Road48Meter = roadMap2.Road48Meter;
            roadMap.Road96Meter = roadMap2.Road96Meter;
            roadMap.Road144Meter = roadMap2.Road144Meter;
            roadMap.Road240Meter = roadMap2.Road240Meter;
            roadMap.Road288Meter = roadMap2.Road288Meter;
            roadMap.Road384Meter = roadMap2.Road384Meter;

            roadMap.TwoFloor = roadMap2.TwoFloor;
            roadMap.LeftTurn = roadMap2.LeftTurn;
            roadMap.RightTurn = roadMap2.RightTurn;
            roadMap.YTurn = roadMap2.YTurn;
            roadMap.FreeEnter = roadMap2.FreeEnter;
            roadMap.FreeHall = roadMap2.FreeHall;
            roadMap.FreeOuter = roadMap2.FreeOuter;

            // Each assigned piece is stamped with the style that matches its slot and must carry a
            // Road component. Empty slots are skipped. FreeHall gets RoadStyle.FreeHallWay.
            if (roadMap.Road48Meter)
                roadMap.Road48Meter.GetComponent<Road>().Roadstyle = RoadStyle.Road48Meter;

            if (roadMap.Road96Meter)
                roadMap.Road96Meter.GetComponent<Road>().Roadstyle = RoadStyle.Road96Meter;

            if (roadMap.Road144Meter)
                roadMap.Road144Meter.GetComponent<Road>().Roadstyle = RoadStyle.Road144Meter;

            if (roadMap.Road240Meter)
                roadMap.Road240Meter.GetComponent<Road>().Roadstyle = RoadStyle.Road240Meter;

            if (roadMap.Road288Meter)
                roadMap.Road288Meter.GetComponent<Road>().Roadstyle = RoadStyle.Road288Meter;

            if (roadMap.Road384Meter)
                roadMap.Road384Meter.GetComponent<Road>().Roadstyle = RoadStyle.Road384Meter;

            if (roadMap.TwoFloor)
                roadMap.TwoFloor.GetComponent<Road>().Roadstyle = RoadStyle.TwoFloor;

            if (roadMap.LeftTurn)
                roadMap.LeftTurn.GetComponent<Road>().Roadstyle = RoadStyle.LeftTurn;

            if (roadMap.RightTurn)
                roadMap.RightTurn.GetComponent<Road>().Roadstyle = RoadStyle.RightTurn;

            if (roadMap.YTurn)
                roadMap.YTurn.GetComponent<Road>().Roadstyle = RoadStyle.YTurn;

            if (roadMap.FreeEnter)
                roadMap.FreeEnter.GetComponent<Road>().Roadstyle = RoadStyle.FreeEnter;

            if (roadMap.FreeHall)
                roadMap.FreeHall.GetComponent<Road>().Roadstyle = RoadStyle.FreeHallWay;

            if (roadMap.FreeOuter)
                roadMap.FreeOuter.GetComponent<Road>().Roadstyle = RoadStyle.FreeOuter;

            roadMap.m_lightmapArray = roadMap2.m_lightmapArray;

            // Lightmaps are applied now only when the scene map is active; an inactive map holds
            // the array but it is not applied here.
            if (roadMap.gameObject.activeSelf)
                roadMap.SetLightMap();

            // DestroyImmediate removes the old component before AddComponent runs in the same
            // frame; Destroy is deferred and would leave two. The scene map keeps one list only if
            // the prefab has one, and the same holds for GoldsList and TriggersList.
            GameObject.DestroyImmediate(roadMap.gameObject.GetComponent<ObstaclesList>());

            var itemcave = roadMap2.GetComponent<ObstaclesList>();

            if (itemcave)
            {
                // The new component shares the prefab copy's list object.
                roadMap.gameObject.AddComponent<ObstaclesList>().m_ObstaclesList = itemcave.m_ObstaclesList;
            }

            GameObject.DestroyImmediate(roadMap.gameObject.GetComponent<GoldsList>());
            var goldcave = roadMap2.GetComponent<GoldsList>();

            if (goldcave)
            {
                roadMap.gameObject.AddComponent<GoldsList>().m_GoldsList = goldcave.m_GoldsList;
            }
                GameObject.DestroyImmediate(roadMap.gameObject.GetComponent<TriggersList>());
            var triggercave = roadMap2.GetComponent<TriggersList>();
                if (triggercave)
                {
                    roadMap.gameObject.AddComponent<TriggersList>().m_TriggersList = triggercave.m_TriggersList;
                }

            // The temporary instance is removed at once; the scene RoadMap keeps the references
            // copied from it.
            GameObject.DestroyImmediate(obj);

        }
    }

    /// <summary>
    /// Does nothing for a null map or when no "Map" object exists. The result of SaveToFile is
    /// ignored.
    /// </summary>
    public static void SerializeSaveMap(RoadNode map)
    {
        if (map == null)
            return;
        if (GameObject.Find("Map"))
        {

            var mapRoad = GameObject.Find("Map").GetComponent<RoadMap>();

            // Only the file-name part is kept, so a Name of "Maps/stage1" is saved as path +
            // "stage1".
            string filename = Path.GetFileName(mapRoad.Name);

            MapFileUtil.SaveToFile(map, filename);

        }

    }


    /// <summary>
    /// Reverse of SerializeSaveMap. Returns null when there is no "Map" object, the Name is empty,
    /// or loading fails.
    /// </summary>
    public static RoadNode SerializeLoadMap()
    {
        if (GameObject.Find("Map"))
        {
            var mapRoad = GameObject.Find("Map").GetComponent<RoadMap>();
            if (string.IsNullOrEmpty(mapRoad.Name))
            {
                return null;
            }
            RoadNode node = MapFileUtil.LoadFromFile<RoadNode>(MapFileUtil.path + Path.GetFileName(mapRoad.Name));
            if (node == null)
            {
                return null;
            }
            // Conversion runs on the whole tree before the root is stored in slot 0.
            ChangeMapVersion(node);
            // Slot 0 of ElementsIndex is pointed at the loaded root object, so ElementsIndex must
            // already have at least one entry.
            node.ElementsIndex[0] = node;

            return node;
        }

        return null;

    }

    /// <summary>
    /// Loads from the full path given, then stores only the file name on roadmap so that
    /// SerializeSaveMap and SerializeLoadMap later find it inside the path folder. On failure it
    /// logs, returns null and leaves roadmap unchanged.
    /// </summary>
    public static RoadNode LoadMap(RoadMap roadmap, string filename)
    {
        RoadNode mapRoad = MapFileUtil.LoadFromFile<RoadNode>(filename);
        if (mapRoad == null)
        {
            Debug.Log("맵데이타가 사라졌습니다. 다시 맵을 로드해 주세요.");
            return null;
        }

        roadmap.Name = Path.GetFileName(filename);
        ChangeMapVersion(mapRoad);

        // ChangeMapVersion leaves RoadMap.map_type at the last node it visited; this line sets the
        // root's type as the final value.
        RoadMap.map_type = mapRoad.map_type;
        return mapRoad;
    }


    /// <summary>
    /// Walks the tree depth first. A node whose map_type is already non-default counts as current:
    /// the static is set, the method returns, and that node's children are not visited.
    /// </summary>
    public static void ChangeMapVersion(RoadNode road)
    {
        if (road.map_type != default(MapType))
        {
            RoadMap.map_type = road.map_type;
            return;
        }

        // Stored values 1 to 9 are airport pieces and 10 to 20 are city pieces. For example, 12
        // becomes Road240Meter with CITY, and 3 becomes TwoFloor with AIRPORT. Any other value
        // leaves roadStyle as it is and map_type at its default.
        switch ((int)road.roadStyle)
        {
            case 1:
                road.roadStyle = RoadStyle.Road48Meter;
                road.map_type = MapType.AIRPORT;
                break;
            case 2:
                road.roadStyle = RoadStyle.Road96Meter;
                road.map_type = MapType.AIRPORT;
                break;
            case 3:
                road.roadStyle = RoadStyle.TwoFloor;
                road.map_type = MapType.AIRPORT;
                break;
            case 7:
                road.roadStyle = RoadStyle.FreeEnter;
                road.map_type = MapType.AIRPORT;
                break;
            case 8:
                road.roadStyle = RoadStyle.FreeHallWay;
                road.map_type = MapType.AIRPORT;
                break;
            case 9:
                road.roadStyle = RoadStyle.FreeOuter;
                road.map_type = MapType.AIRPORT;
                break;
            case 4:
                road.roadStyle = RoadStyle.LeftTurn;
                road.map_type = MapType.AIRPORT;
                break;
            case 5:
                road.roadStyle = RoadStyle.RightTurn;
                road.map_type = MapType.AIRPORT;
                break;
            case 6:
                road.roadStyle = RoadStyle.YTurn;
                road.map_type = MapType.AIRPORT;
                break;
            case 10:
                road.roadStyle = RoadStyle.Road96Meter;
                road.map_type = MapType.CITY;
                break;
            case 11:
                road.roadStyle = RoadStyle.Road144Meter;
                road.map_type = MapType.CITY;
                break;
            case 12:
                road.roadStyle = RoadStyle.Road240Meter;
                road.map_type = MapType.CITY;
                break;
            case 13:
                road.roadStyle = RoadStyle.Road288Meter;
                road.map_type = MapType.CITY;
                break;
            case 14:
                road.roadStyle = RoadStyle.Road384Meter;
                road.map_type = MapType.CITY;
                break;
            case 18:
                road.roadStyle = RoadStyle.FreeEnter;
                road.map_type = MapType.CITY;
                break;
            case 19:
                road.roadStyle = RoadStyle.FreeHallWay;
                road.map_type = MapType.CITY;
                break;
            case 20:
                road.roadStyle = RoadStyle.FreeOuter;
                road.map_type = MapType.CITY;
                break;
            case 15:
                road.roadStyle = RoadStyle.LeftTurn;
                road.map_type = MapType.CITY;
                break;
            case 16:
                road.roadStyle = RoadStyle.RightTurn;
                road.map_type = MapType.CITY;
                break;
            case 17:
                road.roadStyle = RoadStyle.YTurn;
                road.map_type = MapType.CITY;
                break;

        }
        // Each visited node overwrites this static, so after the walk it holds the type of the
        // last node processed.
        RoadMap.map_type = road.map_type;

        foreach (RoadNode child in road.Children)
        {
            // Children are converted after their parent, in list order.
            ChangeMapVersion(child);
        }
    }
}
