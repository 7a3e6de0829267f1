/*
 * Builds and swaps the road maps of a run through a scene-wide singleton. I_loadMap reads map
 * bytes from Resources and deserializes them into a RoadNode tree on a worker thread. It then
 * instantiates or assembles the map's GameObject and inserts an RMMap into _maps at the given
 * slot. In infinity mode, StartInfinityLoadMap fills slots 0 and 1, and NextMapCheck, driven by
 * the roads the player reaches, loads slot 2 and drops slot 0, so the list rolls forward. Each map
 * is picked by weighted random from metadata filtered by league, theme and fever. changeMap swaps
 * the active map between fades and calls the OnChangeMap and OnChangeMapFinish delegates around
 * the swap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System;
using GALBENO.PACKET;

public class RMMapManager : MonoBehaviour
{
    /// <summary>
    /// Maps ordered by slot. I_loadMap inserts at the caller's index, so that index must be no
    /// larger than the list's count when the load ends.
    /// </summary>
    private List<RMMap> _maps = new List<RMMap>();

    /// <summary>
    /// Prefix under a Resources folder; map file names from map packs are appended to it.
    /// </summary>
    private string m_MapPath = "Map/MapDataBase/";

    public MapType m_MapType;

    /// <summary>
    /// Set by StartInfinityLoadMap. It gates NextMapCheck and makes I_loadMap attach each map after
    /// slot 0 to the map in the slot before it.
    /// </summary>
    public bool m_Infinity_mode;
    /// <summary>
    /// Theme chosen when infinity loading starts. GetMapType returns this, while m_MapType holds
    /// the type read from the last non-copy map file.
    /// </summary>
    private MapType m_Infinity_MapType;
    /// <summary>
    /// Cleared when infinity loading starts and set after any map finishes loading.
    /// </summary>
    public bool m_FirstLoadFinish;

    /// <summary>
    /// Handlers return bool, but changeMap_from and changeMap_to ignore the result.
    /// </summary>
    public delegate bool onChangeMap(int mapTo);
    public delegate bool onChangeMapFinish(int mapTo);

    public onChangeMap OnChangeMap;
    public onChangeMapFinish OnChangeMapFinish;

    /// <summary>
    /// True from changeMap until changeMap_to runs after the fade-in.
    /// </summary>
    bool _isInTransition = false;

    /// <summary>
    /// Counts loads since the last fever map. ProcessUpdateLoadCount turns this count into
    /// m_LoadFeverMap, which the next LoadInfinityMap reads.
    /// </summary>
    int m_LoadCount = 0;
    bool m_LoadFeverMap = false;
    int m_RealLoadCount = 0;
    bool m_RotateFirst = false;

    /// <summary>
    /// Static, so it is shared by every manager. The worker holds it while it deserializes and
    /// converts the node.
    /// </summary>
    static object _lock = new object();
    public static RMMapManager instance = null;

	public string _str_evnBgm = string.Empty;

    /// <summary>
    /// Parent for maps built in copy mode. Only StartInfinityLoadMap sets it, so a copy load needs
    /// that call first.
    /// </summary>
    GameObject m_BasicGameObject = null;
    public bool IsInTransition
    {
        get { return _isInTransition; }
    }

    public GameObject CurrentMap
    {
        get { return goMap; }
    }

    /// <summary>
    /// Read-only view of _maps. The setter throws, and the getter throws for an index outside
    /// 0..Count-1, as any List does.
    /// </summary>
    public RMMap this[int index]
    {
        get
        {
            return _maps[index];
        }
        set
        {
            throw new NotImplementedException("Read-only.");
        }
    }

    /// <summary>
    /// Lazy singleton: the field set in Awake is used first, then a scene search, then a new
    /// GameObject carrying this component.
    /// </summary>
    public static RMMapManager Instance
    {
        get
        {
            if (!instance)
            {
                // check if an RMMapManager is already available in the scene graph
                instance = FindObjectOfType(typeof(RMMapManager)) as RMMapManager;
                if (!instance)
                {
                    // nope, create a new one
                    GameObject obj = new GameObject("RMMapManager");
                    instance = obj.AddComponent<RMMapManager>();
                }
            }

            return instance;
        }
    }
    
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Root of the map most recently built by I_loadMap. CurrentMap and DestroyCurrentMap use this
    /// object, not whichever slot changeMap made active.
    /// </summary>
    GameObject goMap = null;

    /// <summary>
    /// Slots of the transition in progress, kept across the two fade callbacks.
    /// </summary>
    int _map_from = 0;
    int _map_to = 0;

    /// <summary>
    /// Handoff between I_loadMap and the worker: the coroutine fills m_LoadMapData and clears
    /// m_ThreadLoad before starting the thread, then polls m_ThreadLoad until the worker assigns
    /// it.
    /// </summary>
    RoadNode m_ThreadLoad = null;
    byte[] m_LoadMapData = null;

	/// <summary>
	/// Worker-thread body. It assigns the deserialized node before MapUtil.ChangeMapVersion runs,
	/// which is why I_loadMap joins the thread after its poll ends instead of using the node right
	/// away.
	/// </summary>
	void OnThreadLoad()
	{
		lock(_lock)
		{
			m_ThreadLoad = MapFileUtil.Deserialize<RoadNode>(m_LoadMapData);

			if(m_ThreadLoad == null)
			{
				Debug.Log("map file load error");
				return;
			}

			MapUtil.ChangeMapVersion(m_ThreadLoad);
		}
	}

	/// <summary>
	/// Destroys only the GameObject in goMap; _maps is left as it is.
	/// </summary>
	public void DestroyCurrentMap()
	{
		Destroy(goMap);
	}

    /// <summary>
    /// Clearing the static field makes a later Instance call search the scene again.
    /// </summary>
    void OnApplicationQuit()
    {
        Destroy(goMap);
        instance = null;
    }

	/// <summary>
	/// With copy false, the prefab is chosen from the map type stored in the loaded data and
	/// parented under the "Game" object. With copy true, an empty Map/Data/Render hierarchy gets
	/// copies of four components from _maps[0], so slot 0 must already exist. Either way, the
	/// RoadMap gets the deserialized root as StartRoot before its LoadMap is called with
	/// replaceItem.
	/// </summary>
	public IEnumerator I_loadMap(int index, string mapPath, string replaceItem = "",bool isActive = true, bool copy = false)
    {
		ResourceRequest load_async = Resources.LoadAsync<TextAsset>(mapPath);

		while(load_async.isDone == false)
		{
			yield return null;
		}

		TextAsset ta = load_async.asset as TextAsset;
		// The worker reads this field, so it must be set before the thread starts.
		m_LoadMapData = ta.bytes;

		// Cleared so the poll below waits for this load's node and not a node left by the previous
		// load.
		m_ThreadLoad = null;
		Thread m_Thread = new Thread(new ThreadStart(OnThreadLoad));
		m_Thread.Priority = System.Threading.ThreadPriority.Lowest;
		m_Thread.Start();
		while (m_ThreadLoad == null)
		{
			yield return null;
		}
		// The worker has set its result; .NET has no Thread.Abort, so wait for its end instead.
		m_Thread.Join();
		m_Thread = null;

		// Entry 0 of ElementsIndex is made the root node itself, and map_type is read from that
		// entry next.
		m_ThreadLoad.ElementsIndex[0] = m_ThreadLoad;

		if (!copy)
		{
			ResourceRequest request = null;

			// Only non-copy loads update m_MapType; copy loads keep the type from the last full
			// load.
			m_MapType = m_ThreadLoad.ElementsIndex[0].map_type;

			MapInfomation mapInfo = MapTypeConvertInfomation.GetMapInfo(m_MapType);
			string str_map = mapInfo.themaName;
			string rscLoadPath = MapTypeConvertInfomation.s_mapRscLoadPath + mapInfo.prefabName;


			request = Resources.LoadAsync<GameObject>(rscLoadPath);

			// Only these two types set the ambience name; for any other type the previous value
			// stays.
			switch(m_MapType)
			{
				case MapType.CITY :	
					_str_evnBgm = "ingame_city_amb_loop";
					break;
				case MapType.AMUSEPARK :
					_str_evnBgm = "ingame_amusement park_amb_loop";
					break;
			}

			// When the Resources lookup yields no asset, the prefab comes from RMMgrResources by
			// theme name instead.
			if (request.asset != null)
			{
				while (request.isDone == false)
				{
					yield return null;
				}

				goMap = Instantiate(request.asset) as GameObject;
			}
			else
			{
				goMap = (GameObject)Instantiate(RMMgrResources.Instance.GetMap(str_map));
			}

			goMap.name = "Map";
			// Needs an object named "Game" in the scene; GameObject.Find returns null without one.
			goMap.transform.parent = GameObject.Find("Game").gameObject.transform;
		}
		else
		{
			// Copy mode skips prefab loading: it builds the hierarchy by hand and copies
			// components from slot 0's map. The road still comes from this load's node, which is
			// set below.
			goMap = new GameObject("Map");
			GameObject goData = new GameObject("Data");
			GameObject goRender = new GameObject("Render");

			goData.transform.parent = goMap.transform;
			goRender.transform.parent = goMap.transform;

			MapUtil.CopyComponent(_maps[0].Map.GetComponent<RoadMap>(), goMap);
			MapUtil.CopyComponent(_maps[0].Map.GetComponent<ObstaclesList>(), goMap);
			MapUtil.CopyComponent(_maps[0].Map.GetComponent<GoldsList>(), goMap);
			MapUtil.CopyComponent(_maps[0].Map.GetComponent<TriggersList>(), goMap);

			goMap.transform.parent = m_BasicGameObject.transform;
		}

		// isActive defaults to true; a map loaded inactive can be shown later by changeMap.
		goMap.SetActive(isActive);

		RMMap rm_map = new RMMap();
		rm_map.Map = goMap.GetComponent<RoadMap>();

        // Links the new map to the previous slot's map, so slot index-1 must already be in _maps.
        if (m_Infinity_mode && index != 0)
            rm_map.Map.m_AttachRoadMap = _maps[index - 1].Map;


		// Set before LoadMap; reversing the order would leave MapUtil.MapGameObject on the
		// previous map during that call.
		MapUtil.MapGameObject = goMap;
		rm_map.Map.StartRoot = m_ThreadLoad;
		rm_map.Map.LoadMap(replaceItem);

		// Inserted only after loading, so _maps.Count and the indexer see the slot only near the
		// end of this coroutine.
		_maps.Insert(index, rm_map);

        m_FirstLoadFinish = true;


		yield return null;
    }

    // 맵체크 트리거에 인지하면 맵을 생성하고 로드한다. index = 0. 
    public void NextMapCheck( Road road ) // 다음 로드맵 처리로직
    {
        // Rolls the slot window forward. Trace: with [A,B], reaching B's StartRoad clears it so
        // the check fires once, and LoadInfinityMap queues C for slot 2, giving [A,B,C] when that
        // load ends. Reaching B's EndRoad then destroys A and removes it, leaving [B,C], and C's
        // StartRoad repeats the cycle.
        if (!m_Infinity_mode) return;
        if (_maps.Count < 2) return;
        if (_maps[1].Map.StartRoad != null && _maps[1].Map.StartRoad.node == road.node )
        {
            _maps[1].Map.StartRoad = null;
            LoadInfinityMap();              // 다음맵을 생성한후 로드한다. 
        }
        
        // The end check needs a third slot, so the oldest map is removed only after the next one
        // is inserted.
        if (_maps.Count < 3) return;
        if (_maps[1].Map.EndRoad != null && _maps[1].Map.EndRoad.node == road.node )
        {
            GameObject.DestroyObject(_maps[0].Map.gameObject);
            _maps.RemoveAt(0);
        }
    }

    /// <summary>
    /// Slot 1 starts loading only once slot 0 is in _maps with its EndRoad set. A full garbage
    /// collection runs after a 3-second wait. Both loads are non-copy, so slot 0 exists before any
    /// copy load.
    /// </summary>
    public IEnumerator StartInfinityLoadMap(int map_select)
    {
        m_BasicGameObject = GameObject.Find("Game");

        m_FirstLoadFinish = false;
        m_Infinity_mode = true;
        m_Infinity_MapType = (MapType)map_select;

        LoadMap(0);

        while (m_ThreadLoad == null || _maps.Count < 1 || _maps[0].Map.EndRoad == null)
        {
            yield return null;
        }
        LoadMap(1);

        while (m_ThreadLoad == null)
        {
            yield return null;
        }

        yield return new WaitForSeconds(3f);

        System.GC.Collect();
        Debug.Log("System.GC.Collect");
    }

    /// <summary>
    /// Bucket edges in seconds: bucket i covers [ts[i], ts[i+1]) for i from 1 to 20, so bucket 1 is
    /// 0-30 s and bucket 20 is 570-600 s. Any time of 600 s or more gives bucket 21.
    /// LoadInfinityMap's search never returns 0; LoadMap uses slots 0 and 1 directly as buckets.
    /// The bucket is the column read from each map's times array.
    /// </summary>
    float[] m_InfinityMapTimeStamp = new float[] { 0f,0f,30f,60f,90f,120f,150f,180f,210f,240f,270f,300f,330f,360f,390f,420f,450f,480f,510f,540f,570f,600f };

    /// <summary>
    /// Elapsed time from which bucket 21 is used; equal to the last edge.
    /// </summary>
    float m_RunMaxTime = 600f;
    /// <summary>
    /// Set once by StartInfinityMapTimer. Until then it stays 0, so elapsed time counts from game
    /// start.
    /// </summary>
    float m_StartTimer = 0f;
    float m_CurTimer = 0f;
    bool  m_TimerChecked = false;

    #region 로컬라이징 테스트용

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so randnum is 0, 1 or 2, each
    /// equally likely.
    /// </summary>
    private string GetLoadMapName()
    {
        string strLoadMapName = "Map/MapDataBase/";
	
	    int randnum = UnityEngine.Random.Range(0, 3);

	    switch(randnum)
	    {
		    case 0: 			strLoadMapName += "test"; break;
		    case 1: 			strLoadMapName += "test2"; break;
		    default: 			strLoadMapName += "test3"; break;
	    }
        return strLoadMapName;
    }

    /// <summary>
    /// Picks a map for slot index by weight, using the times column equal to that slot. When the
    /// pick returns null no map loads, but the call still counts toward the fever cycle.
    /// </summary>
    public void LoadMap(int index)
    {
        MTB_UNLIMIT_MAP_MST info = GetInfinityRandomMap( index );
        if (info != null)
        {
            // The metadata's map name is the resource key of a MapPack, and that pack's
            // resource_name is the file under m_MapPath.
            MapPack map_pack = ClientMetaData.Instance.MTB_MAP_PACK_DATA.bsonList.Find(p => p.resourc_key.Equals(info.umap_name));
            string mapFileName = map_pack.resource_name; 
            string mapFilePath = m_MapPath + mapFileName;
            StartCoroutine(I_loadMap(index, mapFilePath));  // 맵파일이 '.' 문자가 들어가있어서 확장명으로 인식됨. 
        }
        m_LoadCount++;
        ProcessUpdateLoadCount();
    }

    /// <summary>
    /// Queues the next map into slot 2 in copy mode. When the fever flag is set, a fever map is
    /// chosen with equal chance; otherwise the elapsed-time bucket selects the weight column.
    /// </summary>
    public void LoadInfinityMap()
    {
        // Fever 조건 만족지 갱신 
        if ( m_LoadFeverMap ) 
        {
            // fever map 에서 로지에  
            List<MTB_UNLIMIT_MAP_MST> lstInfo = GetInfinityMapInfoListByFever(m_Infinity_MapType, 1);
            if (lstInfo!=null && lstInfo.Count > 0)
            {
                int rand = UnityEngine.Random.Range(0, lstInfo.Count);
                MapPack map_pack = ClientMetaData.Instance.MTB_MAP_PACK_DATA.bsonList.Find(p => p.resourc_key.Equals(lstInfo[rand].umap_name));
                string mapFileName = map_pack.resource_name; 
                string mapFilePath = m_MapPath + mapFileName;
                StartCoroutine(I_loadMap(2, mapFilePath, string.Empty, true, true));
            }
            else
            {
                // Returning here skips the count update, so the fever flag stays set and the next
                // call tries a fever map again.
                return;
            }
        }
        else
        {
            // 랜덤 시간 구하기
            m_CurTimer = Time.time;
            float elapsedTime = m_CurTimer - m_StartTimer;

            // Example: 95 s elapsed falls between ts[4] = 90 and ts[5] = 120, so index is 4; 700 s
            // meets the first check and gives 21.
            int index = -1;
            for (int i = 1; i < m_InfinityMapTimeStamp.Length - 1; ++i)
            {
                if (elapsedTime >= m_RunMaxTime)
                {
                    index = m_InfinityMapTimeStamp.Length - 1;
                    break;
                }

                if (elapsedTime >= m_InfinityMapTimeStamp[i] &&
                    elapsedTime < m_InfinityMapTimeStamp[i + 1])
                {
                    index = i;
                    break;
                }
            }

            MTB_UNLIMIT_MAP_MST info = GetInfinityRandomMap(index);
            if (info != null)
            {
                MapPack map_pack = ClientMetaData.Instance.MTB_MAP_PACK_DATA.bsonList.Find(p => p.resourc_key.Equals(info.umap_name));
                string mapFileName = map_pack.resource_name;

                StartCoroutine(I_loadMap(2, m_MapPath + mapFileName, string.Empty, true, true));
            }
        }
        m_LoadCount++;
        ProcessUpdateLoadCount();
    }

    /// <summary>
    /// Same flow as LoadInfinityMap, but it picks from ClientMetaData's loading table by the
    /// manager's theme and uses its file_name directly, with no map pack lookup.
    /// </summary>
    public void LoadInfinityMapOnTest()
    {
        Debug.LogWarning("Enter LoadInfinityMap");
        if (m_LoadFeverMap)                                                         // 패버맵 로딩타임 검증
        {
            List<InfinityMapLoading> listIML = GetInfinityMapInfoListByFeverOnTest(m_Infinity_MapType,1);
            // A non-null list here always has entries, because the fever filter returns null for
            // empty results.
            if (listIML != null)
            {
                int randnum = UnityEngine.Random.Range(0, listIML.Count);
                string str_mapFilePath = m_MapPath + listIML[randnum].file_name;
                StartCoroutine(I_loadMap(2, str_mapFilePath, string.Empty, true, true));
            }
        }
        else                                                                        // 일반맵 로딩 타임 검증
        {
            // 0 ~ 1,2 ~ 29,30 ~ 59,60 ~ 89,90 ~ 119,120 ~ 149,150 ~ 179,180 ~ 209 ,
            // 210 ~ 239,240 ~ 269,270 ~ 299,300 ~ 329,330 ~ 359,360 ~ 389,390 ~ 419,420 ~ 449,450 ~ 479,480 ~ 509,
            // 510 ~ 539, 540 ~ 569,570 ~ 599,600 ~ ...

            // 랜덤 시간 구하기
            m_CurTimer = Time.time;
            float elapsedTime = m_CurTimer - m_StartTimer;

            int index = -1;
            for (int i = 1; i < m_InfinityMapTimeStamp.Length - 1; ++i)
            {
                if (elapsedTime >= m_RunMaxTime)
                {
                    index = m_InfinityMapTimeStamp.Length - 1;
                    break;
                }

                if (elapsedTime >= m_InfinityMapTimeStamp[i] &&
                    elapsedTime < m_InfinityMapTimeStamp[i + 1])
                {
                    index = i;
                    break;
                }
            }
            
            InfinityMapLoading imi = GetInfinityRandomMapOnTest(index);
            if( imi != null )
                StartCoroutine(I_loadMap(2, m_MapPath+imi.file_name, string.Empty, true, true));
            else
                Debug.LogWarning("Map Info is null");
        }
        m_LoadCount++;
        ProcessUpdateLoadCount();
    }
    
    /// <summary>
    /// Keeps maps of the user's league, or league 99 first in hell mode with the user's league as
    /// fallback, then those whose theme matches GameInfo.ThemeType. Returns null only when the
    /// metadata list is null; an empty list can come back.
    /// </summary>
    public List<MTB_UNLIMIT_MAP_MST> GetInfinityMapInfoListByTheme(MapType mapType)
    {
        if (MetaData.instance.mMetaUnlimitData.meta_unlimit_map_list != null)
        {
            List<MTB_UNLIMIT_MAP_MST> listMapInfo_Theme = null;

            if (UserData.isInfinityHellMode)
            {
                //지옥 던전에서는 리미트 로드 로드차 99로 오는 맵을 돌린다
                listMapInfo_Theme = MetaData.instance.mMetaUnlimitData.meta_unlimit_map_list.FindAll(p => p.umap_league.Equals(99));

                //못찾았다면 유저의 로드차에 맞는 맵에서 찾는다
                if (listMapInfo_Theme == null || listMapInfo_Theme.Count == 0)
                    listMapInfo_Theme = MetaData.instance.mMetaUnlimitData.meta_unlimit_map_list.FindAll(p => p.umap_league.Equals((int)GameConnector.Instance.MissionRunUserInfo.User.league));
            }
            else //무한모드에서는 유저의 로드차에 맞는 맵만 본다
            {
                listMapInfo_Theme = MetaData.instance.mMetaUnlimitData.meta_unlimit_map_list.FindAll(p => p.umap_league.Equals((int)GameConnector.Instance.MissionRunUserInfo.User.league));
            }

            
            int themeIndex = (int)GameConnector.Instance.GameInfo.ThemeType;
            //테마에 대해 사전 리스트에서 필터링
            return listMapInfo_Theme.FindAll(p => p.umap_theme.Equals(themeIndex));
        }

        return null;
    }

    public List<InfinityMapLoading> GetInfinityMapInfoListByThemeOnTest( MapType mapType )
    {
        if (ClientMetaData.Instance.MTB_MAP_LOADING_DATA.bsonList != null)
        {
            // Theme 에 따른 데이터 셋 확보 
            return ClientMetaData.Instance.MTB_MAP_LOADING_DATA.bsonList.FindAll(p => p.theme.Equals((int)mapType));
        }
        return null;
    }

    /// <summary>
    /// Same league and theme filtering as GetInfinityMapInfoListByTheme, then keeps entries whose
    /// umap_fever equals fever. Every empty stage returns null, so a returned list has at least one
    /// entry.
    /// </summary>
    public List<MTB_UNLIMIT_MAP_MST> GetInfinityMapInfoListByFever(MapType mapType, int fever)
    {
        if (MetaData.instance.mMetaUnlimitData.meta_unlimit_map_list != null)
        {
            List<MTB_UNLIMIT_MAP_MST> listMapInfo_Theme = null;

            //GetInfinityMap에서 처리하는 것과 동일하게 구해진다.
            if(UserData.isInfinityHellMode)
            {
                listMapInfo_Theme = MetaData.instance.mMetaUnlimitData.meta_unlimit_map_list.FindAll(p => p.umap_league.Equals(99));
                if (listMapInfo_Theme == null || listMapInfo_Theme.Count == 0)
                {
                    listMapInfo_Theme = MetaData.instance.mMetaUnlimitData.meta_unlimit_map_list.FindAll(p => p.umap_league.Equals((int)GameConnector.Instance.MissionRunUserInfo.User.league));
                }
            }
            else
            {
                listMapInfo_Theme = MetaData.instance.mMetaUnlimitData.meta_unlimit_map_list.FindAll(p => p.umap_league.Equals((int)GameConnector.Instance.MissionRunUserInfo.User.league));
            }

            if (listMapInfo_Theme == null || listMapInfo_Theme.Count == 0)
                return null;

            int themeIndex = (int)GameConnector.Instance.GameInfo.ThemeType;

            // Theme 에 따른 데이터 셋 
            List<MTB_UNLIMIT_MAP_MST> listMapInfo_ThemeOnly = listMapInfo_Theme.FindAll(p => p.umap_theme.Equals(themeIndex));

            if (listMapInfo_ThemeOnly == null || listMapInfo_ThemeOnly.Count == 0)
                return null;

            // Fever 에한 데이터 셋 
            List<MTB_UNLIMIT_MAP_MST> listMapInfo_Fever = listMapInfo_ThemeOnly.FindAll(p => p.umap_fever.Equals(fever));

            if (listMapInfo_Fever == null || listMapInfo_Fever.Count == 0)
                return null;
            return listMapInfo_Fever;
        }

        return null;
    }

    /// <summary>
    /// Filters the loading table by theme equal to mapType, then by fever. Returns null for a null
    /// table or for any empty result.
    /// </summary>
    public List<InfinityMapLoading> GetInfinityMapInfoListByFeverOnTest(MapType mapType, int fever)
    {
        if (ClientMetaData.Instance.MTB_MAP_LOADING_DATA.bsonList != null)
        {
            // Theme 에 따른 데이터 셋 확보 
            List<InfinityMapLoading> listMapInfo_Theme = ClientMetaData.Instance.MTB_MAP_LOADING_DATA.bsonList.FindAll(p => p.theme.Equals((int)mapType));

            if (listMapInfo_Theme == null || listMapInfo_Theme.Count == 0)
                return null;

            // Fever 에한 데이터 셋 
            List<InfinityMapLoading> listMapInfo_Fever = listMapInfo_Theme.FindAll(p => p.fever.Equals(fever));

            if (listMapInfo_Fever == null || listMapInfo_Fever.Count == 0)
                return null;
            return listMapInfo_Fever;

        }

        return null;
    }

    /// <summary>
    /// Weighted pick using column index of each entry's times; index must lie within every times
    /// array. Zero weights are dropped, and the rest get consecutive ranges [start, start+weight)
    /// that a random int below the total falls into. Example: weights 10, 0, 30 keep two entries
    /// with ranges [0,10) and [10,40), and rand 25 returns the third entry. With no entries, or all
    /// weights 0, no range exists and null is returned.
    /// </summary>
    public MTB_UNLIMIT_MAP_MST GetInfinityRandomMap(int index)
    {
        List<MTB_UNLIMIT_MAP_MST> listMapInfo_Theme_Fever = GetInfinityMapInfoListByTheme(m_Infinity_MapType);
        
        if( listMapInfo_Theme_Fever != null && listMapInfo_Theme_Fever.Count > 0)
        {
            List<MTB_UNLIMIT_MAP_MST> validMapList = new List<MTB_UNLIMIT_MAP_MST>();
            List<Vector2> listVector = new List<Vector2>();
            int absValue = 0;
            for( int i = 0; i<listMapInfo_Theme_Fever.Count; i++ )
            {
                MTB_UNLIMIT_MAP_MST mi = listMapInfo_Theme_Fever[i];

                // 0 값은 해당 맵은 로딩하지 않는다 
                if (mi.times[index] == 0)
                    continue;
                absValue += (int) mi.times[index];
                validMapList.Add( mi );
            }

            int rand = UnityEngine.Random.Range(0, absValue);

            // 시간 첨부 
            for (int i = 0; i < validMapList.Count; ++i)
            {
                Vector2 vector = Vector2.zero;
                if (i == 0) vector.x = 0;
                else vector.x = listVector[i - 1].y;
                vector.y = vector.x + (float)validMapList[i].times[index];
                listVector.Add(vector);
            }

            for (int i = 0; i < listVector.Count; ++i)
            {
                if (rand >= listVector[i].x && rand < listVector[i].y)
                {
                    return validMapList[i];
                }
            }

        }

        return null;
    }

    /// <summary>
    /// Same weighted pick as GetInfinityRandomMap, over the loading-table entries of the manager's
    /// theme.
    /// </summary>
    public InfinityMapLoading GetInfinityRandomMapOnTest(int index)
    {
        // ClientMetaData.Instance.MapLoadingData.bsonList Theme별 데이터 셋을 생성 
        List<InfinityMapLoading> listMapInfo_Theme_Fever = GetInfinityMapInfoListByThemeOnTest(m_Infinity_MapType);

        if (listMapInfo_Theme_Fever != null)
        {
            List<InfinityMapLoading> validMapList = new List<InfinityMapLoading>();
            List<Vector2> listVector = new List<Vector2>();
            int absValue = 0;
            for (int i = 0; i < listMapInfo_Theme_Fever.Count; i++)
            {
                InfinityMapLoading mi = listMapInfo_Theme_Fever[i];

                // 0 값은 해당 맵은 로딩하지 않는다 
                if (mi.times[index] == 0)
                    continue;
                absValue += mi.times[index];
                validMapList.Add(mi);
            }

            int rand = UnityEngine.Random.Range(0, absValue);
            // 시간 첨부 
            for (int i = 0; i < validMapList.Count; ++i)
            {
                Vector2 vector = Vector2.zero;
                if (i == 0) vector.x = 0;
                else vector.x = listVector[i - 1].y;
                vector.y = vector.x + validMapList[i].times[index];
                listVector.Add(vector);
            }

            for (int i = 0; i < listVector.Count; ++i)
            {
                if (rand >= listVector[i].x && rand < listVector[i].y)
                {
                    return validMapList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Example: with a cycle of 5, the fifth load sets the fever flag and resets the count. The
    /// sixth load, a fever map, counts itself as 1 and clears the flag.
    /// </summary>
    public void ProcessUpdateLoadCount()
    {
        if (m_LoadCount >= GameConnector.Instance.mParameters.Game_Loading_FeverMap_Cycle)
        {
            m_LoadCount = 0;
            m_LoadFeverMap = true;
        }
        else
        {
            m_LoadFeverMap = false;
        }
    }

    /// <summary>
    /// Only the first call records the start time; nothing in this class clears m_TimerChecked.
    /// </summary>
    public void StartInfinityMapTimer()
    {
        if (m_TimerChecked == false)
        {
            m_TimerChecked = true;
            m_StartTimer = Time.time;
            m_CurTimer = m_StartTimer;
        }
    }

    #endregion

    public MapType GetMapType()
    {
        return m_Infinity_MapType;
    }

    void Update()
    {
        if (m_Infinity_mode)
        {
        }
    }
    
    /// <summary>
    /// Both slots must be in _maps when the fade-out reaches changeMap_from. A second call before
    /// the fades end overwrites the stored slots.
    /// </summary>
    public void changeMap(int from, int to)
    {
        _map_from = from;
        _map_to = to;

        _isInTransition = true;

        FadeEffect.instance.FadeOut(changeMap_from, 1f);
    }

    /// <summary>
    /// Runs after the fade-out. It shows the target map, applies its light map, notifies
    /// OnChangeMap, saves the left map's snapshot and then starts the fade-in.
    /// </summary>
    void changeMap_from()
    {
        _maps[_map_from].Map.gameObject.SetActive(false);
        _maps[_map_to].Map.gameObject.SetActive(true);
        
        _maps[_map_to].Map.SetLightMap();

		if (OnChangeMap != null)
        {
            OnChangeMap.Invoke(_map_to);
        }

        _maps[_map_from].saveSnapShot();

        FadeEffect.instance.FadeIn(changeMap_to, 1f);
    }

    /// <summary>
    /// Only a return to slot 0 restores a snapshot: the one saved when slot 0 was left.
    /// </summary>
    void changeMap_to()
    {
		if (OnChangeMapFinish != null)
        {
            OnChangeMapFinish.Invoke(_map_to);
        }

        if (_map_to == 0)
            _maps[_map_to].restoreSnapShot();

        _isInTransition = false;
    }
}
