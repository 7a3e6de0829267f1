/*
 * Builds a road map from the RoadNode sequence under StartRoot. LoadMap starts CreatRoad, which
 * takes StartRoot.ElementsIndex in order, maps each node's RoadStyle to a prefab, places it under
 * the "Data" child with a matching rendering under "Render", and then loads its obstacles, golds
 * and triggers. The first node becomes StartRoad and the last EndRoad. When m_AttachRoadMap is
 * set, each new road waits for that map's EndRoad and is then moved and turned to continue from
 * its exit. The class also applies lightmaps and clears or rebuilds the map's children.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class RoadMap : MonoBehaviour
{
	/// <summary>
	/// Static, so every RoadMap shares it; it is passed to MapUtil.CreateMap when a start road is
	/// built.
	/// </summary>
	public static MapType map_type;
	public static bool lightmap_setting = true;

	public GameObject	Road48Meter;
	public GameObject	Road96Meter;
	public GameObject	Road144Meter;
	public GameObject	Road240Meter;
	public GameObject	Road288Meter;
	public GameObject	Road384Meter;
	public GameObject	TwoFloor;
	public GameObject	LeftTurn;
	public GameObject	RightTurn;
	public GameObject	YTurn;
	public GameObject	FreeEnter;
	public GameObject	FreeHall;
	public GameObject	FreeOuter;
	/// <summary>
	/// Applied as far lightmaps by SetLightMap when Start runs on an active object.
	/// </summary>
	public Texture2D[]	m_lightmapArray;

	[HideInInspector]
	public string Name;
	[HideInInspector]
	public RoadNode StartRoot { get; set; }
	public GameObject Render;
	 
	[HideInInspector]
	public Road StartRoad;
	[HideInInspector]
	public Road EndRoad;
	[HideInInspector]
	public RoadMap m_AttachRoadMap;
	[HideInInspector]
	public List<GameObject> _lstRenderRead = new List<GameObject>();

	private bool ClearMap;
	private bool Refresh = false;
	
	void Awake()
	{
		if( Render ) 
			Render.SetActive(true);
	}

	void Start()
	{
		if( gameObject.activeSelf )
			SetLightMap();
	}

	/// <summary>
	/// Destroys children one at a time until none are left, using DestroyImmediate so it also works
	/// outside play mode; a missing "Data" or "Render" child is skipped. StartRoot is cleared, so
	/// LoadMap returns at once until a new root is assigned.
	/// </summary>
	public void ClearRoads()
	{
		ClearMap	= true;
		Refresh		= false;
		Name		= string.Empty;
		StartRoot	= null;

		Transform transform = this.transform.FindChild( "Data" );
		if( transform )
		{
			while( transform.childCount != 0 )
			{
				DestroyImmediate(transform.GetChild(0).gameObject);
			}
		}

		transform = null;
		transform = this.transform.FindChild( "Render" );
		if( transform )
		{
			while( transform.childCount != 0 )
			{
				DestroyImmediate(transform.GetChild(0).gameObject);
			}
		}
	}

	/// <summary>
	/// Expects both "Data" and "Render" children to exist, empties them, and then rebuilds from
	/// StartRoot with no replaceItem.
	/// </summary>
	public void RefreshMap()
	{
		Debug.Log( "Refresh" );
		Transform transform = this.transform.FindChild( "Data" );
		while( transform.childCount != 0 )
		{
			DestroyImmediate( transform.GetChild(0).gameObject );
		}

		transform = null;
		transform = this.transform.FindChild( "Render" );
		while( transform.childCount != 0 )
		{
			DestroyImmediate( transform.GetChild(0).gameObject );
		}

		LoadMap();
		Refresh = true;
	}

	public void LoadMap( string replaceItem = "" )
	{
		if( StartRoot == null )
		{
			return;
		}

		StartCoroutine( CreatRoad( replaceItem ) );
	}

	IEnumerator CreatRoad( string replaceItem = "" )
	{
		StartRoad = null;
		EndRoad = null;

		// A node is flagged start or end by comparing it with the first and last elements; with
		// one element, that node is both.
		foreach( RoadNode node in StartRoot.ElementsIndex )
		{
			bool start = false;
			bool end = false;
			if( StartRoot.ElementsIndex[StartRoot.ElementsIndex.Count - 1] == node )
				end = true;
			if( StartRoot.ElementsIndex[0] == node )
				start = true;

			if( Application.isPlaying )
			{
				// In play mode each road finishes, including its items and any attachment, before
				// the next is built.
				yield return StartCoroutine( CreatRoadRender( node.roadStyle, node.position, node.rotation, node, replaceItem, start, end ) );	
			}
			else
			{
				StartCoroutine( CreatRoadRender( node.roadStyle, node.position, node.rotation, node, replaceItem, start, end ) );	
			}
		}

		yield return null;
	}

	/// <summary>
	/// Walks Children depth first, building each child and then its subtree; no child is flagged as
	/// a start road.
	/// </summary>
	void NodeMakeRender( RoadNode node, string replaceItem )
	{
		foreach( RoadNode childrenNode in node.Children )
		{
			bool end = false;
			if( StartRoot.ElementsIndex[StartRoot.ElementsIndex.Count - 1] == childrenNode )
				end = true;
			
			StartCoroutine( CreatRoadRender( childrenNode.roadStyle, childrenNode.position, childrenNode.rotation, childrenNode, replaceItem, false, end ) );

			NodeMakeRender( childrenNode, replaceItem );
		}
	}

	/// <summary>
	/// Gives every matching component under this object the asset list held by this object's list
	/// component and re-initializes it; because it is called after each road is built, roads built
	/// earlier are initialized again as well.
	/// </summary>
	public void ChanageGameObjectList()
	{
		ObstaclesList obstacles = GetComponent<ObstaclesList>();
		if( obstacles )
		{
			foreach( Obstacles o in gameObject.GetComponentsInChildren<Obstacles>() )
			{
				o.found_asset = obstacles.m_ObstaclesList;
				o.Initialize();
			}
		}

		GoldsList golds = GetComponent<GoldsList>();
		if( golds )
		{
			foreach( Golds g in gameObject.GetComponentsInChildren<Golds>() )
			{
				g.found_asset = golds.m_GoldsList;
				g.Initialize();
			}
		}

		TriggersList triggers = GetComponent<TriggersList>();
		if( triggers )
		{
			foreach( Triggers t in gameObject.GetComponentsInChildren<Triggers>() )
			{
				t.found_asset = triggers.m_TriggersList;
				t.Initialize();
			}
		}
	}

	IEnumerator CreateRoadRenderObject( GameObject game_object, Vector3 pos, Vector3 rot, RoadNode node, string replaceItem, bool start, bool end )
	{
		// A style with no prefab assigned reaches here with null and produces nothing.
		if( !game_object ) 
			yield break;

		Transform data = transform.FindChild( "Data" );
		Transform render = transform.FindChild( "Render" );

		GameObject rendering = null;
		GameObject road = Instantiate( game_object, pos, Quaternion.Euler( rot ) ) as GameObject;
		road.transform.parent = data;
		if( start )
			road.name = "StartMap";

		ChanageGameObjectList();

		Road r = road.GetComponent<Road>();
		if( r != null )
		{
			if( start )
				StartRoad = r;
			if( end )
				EndRoad = r;
		}
		
		// The node's model_number picks the rendering variant, and BackupRoadSelect is kept equal
		// to it.
		r.node = node;
		r.RoadSelect = r.BackupRoadSelect = node.model_number;
		
		// The rendering copy is placed at the same pose under "Render" and linked through
		// instantRoad so that attaching can move both together.
		if( r.RoadRendering != null )
		{
			rendering = Instantiate( r.RenderingObject(), pos, Quaternion.Euler( rot ) ) as GameObject;
			rendering.transform.parent = render;
			r.instantRoad = rendering;
			if( start )
				rendering.name = "StartMap";
		}

		// Captured before any attachment moves the road, so the loaders measure placements from
		// the pose the node gave it.
		SetRoadBackupPosRot( r );

		if( Application.isPlaying )
		{
			if( m_AttachRoadMap )
			{
				// Polls once per frame until the other map has built its last road.
				while( m_AttachRoadMap.EndRoad == null )
					yield return null;

				m_AttachRoadMap.SetMapAttach( this, r );
			}
		}

		if( Application.isPlaying )
		{
			if( r.obstacles != null )
				yield return StartCoroutine( r.LoadObstacles() );
			if( r.golds != null )
                yield return StartCoroutine( r.LoadGolds( replaceItem ) );
			if( r.triggers != null )
                yield return StartCoroutine(r.LoadTrigger() );
		}
		else
		{
			if( r.obstacles != null )
				StartCoroutine( r.LoadObstacles() );
			if( r.golds != null )
                StartCoroutine( r.LoadGolds( replaceItem ) );
			if( r.triggers != null )
                StartCoroutine(r.LoadTrigger() );
		}

		yield return null;
	}

	IEnumerator CreatRoadRender( RoadStyle style, Vector3 pos, Vector3 rot, RoadNode node, string replaceItem, bool start, bool end)
	{
		// A null node or the Null style builds nothing; a start road first calls MapUtil.CreateMap
		// with the shared map_type.
		if( node == null || style == RoadStyle.Null )
		{
			yield break;
		}

		if( start )
		{
			MapUtil.CreateMap( map_type );
		}

		GameObject RoadObject = null;
		// Styles without a case leave RoadObject null, so CreateRoadRenderObject returns at once.
		switch( style )
		{
			case RoadStyle.Road48Meter:		RoadObject = Road48Meter;			break;
			case RoadStyle.Road96Meter:		RoadObject = Road96Meter;			break;
			case RoadStyle.Road144Meter:	RoadObject = Road144Meter;			break;
			case RoadStyle.Road240Meter:	RoadObject = Road240Meter;			break;
			case RoadStyle.Road288Meter:	RoadObject = Road288Meter;			break;
			case RoadStyle.Road384Meter:	RoadObject = Road384Meter;			break;
			case RoadStyle.TwoFloor:		RoadObject = TwoFloor;				break;
			case RoadStyle.LeftTurn:		RoadObject = LeftTurn;				break;
			case RoadStyle.RightTurn:		RoadObject = RightTurn;				break;
			case RoadStyle.YTurn:			RoadObject = YTurn;					break;
			case RoadStyle.FreeEnter:		RoadObject = FreeEnter;				break;
			case RoadStyle.FreeHallWay:		RoadObject = FreeHall;				break;
			case RoadStyle.FreeOuter:		RoadObject = FreeOuter;				break;
		}

		yield return StartCoroutine( CreateRoadRenderObject( RoadObject, pos, rot, node, replaceItem, start, end ) );
	}

    public void OnAfterDeserialize()
    {
    }

    public void OnBeforeSerialize()
    {
    }

	/// <summary>
	/// Replaces the scene lightmaps with one non-directional entry per texture; an empty array
	/// leaves the current settings unchanged.
	/// </summary>
	public void SetLightMap()
	{
		if( m_lightmapArray.Length > 0 )
		{
			LightmapData[] data = new LightmapData[m_lightmapArray.Length];
			for( int i = 0 ; i < data.Length ; i++ )
			{
				data[i] = new LightmapData();
				data[i].lightmapFar = m_lightmapArray[i];
			}

			LightmapSettings.lightmaps = data;
			LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;
		}
	}

	/// <summary>
	/// Moves every child of attach_map's first child so that map continues from this map's EndRoad,
	/// and copies each new pose to that child's instantRoad, so each child needs a Road with one.
	/// </summary>
	public void SetMapAttach( RoadMap attach_map )
	{
		int Angle = Mathf.RoundToInt( EndRoad.transform.localEulerAngles.y );
		Vector3 EndPoint = Vector3.zero;
		float EndRotation = 0;

		// With no children the exit is EndPoint and EndRotation; with one child it is End1Point
		// and End1Rotation; with more, the offset and turn stay zero.
		if( EndRoad.node.Children.Count == 0 )
		{
			// The exit offset is turned by the road's rounded yaw. Example: EndPoint (0,0,48) at
			// yaw 90 becomes (48,0,0). Yaws other than 90, 180 or 270 use the offset unturned.
			if( Angle == 270 )
			{
				EndPoint = new Vector3( -1 * EndRoad.EndPoint.z, EndRoad.EndPoint.y,  EndRoad.EndPoint.x );
			}
			else if( Angle == 180 )
			{
				EndPoint = new Vector3( -1 * EndRoad.EndPoint.x, EndRoad.EndPoint.y, -1 * EndRoad.EndPoint.z );
			}
			else if( Angle == 90 )
			{
				EndPoint = new Vector3(  1 * EndRoad.EndPoint.z, EndRoad.EndPoint.y, -1 * EndRoad.EndPoint.x );
			}
			else
				EndPoint = EndRoad.EndPoint;

			// Sums above 360 wrap, e.g. 90 + 300 = 390 becomes 30; exactly 360 is kept.
			if( EndRoad.EndRotation.y + EndRoad.transform.localEulerAngles.y > 360 )
			{
				EndRotation = EndRoad.EndRotation.y + EndRoad.transform.localEulerAngles.y;
				EndRotation -= 360;
			}
			else
				EndRotation = EndRoad.EndRotation.y + EndRoad.transform.localEulerAngles.y;
		}
		else if( EndRoad.node.Children.Count == 1 )
		{
			if( Angle == 270 )
			{
				EndPoint = new Vector3( -1 * EndRoad.End1Point.z, EndRoad.End1Point.y,  EndRoad.End1Point.x );
			}
			else if( Angle == 180 )
			{
				EndPoint = new Vector3( -1 * EndRoad.End1Point.x, EndRoad.End1Point.y, -1 * EndRoad.End1Point.z );
			}
			else if( Angle == 90 )
			{
				EndPoint = new Vector3(  1 * EndRoad.End1Point.z, EndRoad.End1Point.y, -1 * EndRoad.End1Point.x );
			}
			else
				EndPoint = EndRoad.End1Point;

			if( EndRoad.End1Rotation.y + EndRoad.transform.localEulerAngles.y > 360 )
			{
				EndRotation = EndRoad.End1Rotation.y + EndRoad.transform.localEulerAngles.y;
				EndRotation -= 360;
			}
			else
				EndRotation = EndRoad.End1Rotation.y + EndRoad.transform.localEulerAngles.y;
		}

		Vector3 Point = EndPoint + EndRoad.transform.localPosition;
		Vector3 Rot = new Vector3( 0, EndRotation, 0 );

		// Each road's position is rotated about the map origin by the exit yaw and then shifted to
		// the exit point.
		for( int i = 0 ; i < attach_map.transform.GetChild(0).childCount ; i++ )
		{
			Transform roadTransform = attach_map.transform.GetChild(0).GetChild(i);
			Vector3 pos = roadTransform.transform.localPosition;
			Vector3 angle = Rot;
			Quaternion anglePos = Quaternion.Euler( angle );
			pos = anglePos * pos;
			roadTransform.transform.localPosition = pos + EndPoint + EndRoad.transform.localPosition;
			roadTransform.transform.localEulerAngles += angle;
			roadTransform.GetComponent<Road>().instantRoad.transform.localPosition = roadTransform.transform.localPosition;
			roadTransform.GetComponent<Road>().instantRoad.transform.localEulerAngles = roadTransform.transform.localEulerAngles;
		}
	}

	public void SetRoadBackupPosRot(Road road)
	{
		road.m_BackupPos = road.transform.localPosition;
		road.m_BackupRot = road.transform.localRotation.eulerAngles;
	}

	/// <summary>
	/// Same exit calculation as the overload above, applied to a single road; here the rendering
	/// copy is moved only when instantRoad is set.
	/// </summary>
	public void SetMapAttach( RoadMap attach_map, Road road )
	{
		int Angle = Mathf.RoundToInt( EndRoad.transform.localEulerAngles.y );
		Vector3 EndPoint = Vector3.zero;
		float EndRotation = 0;
		
		if( EndRoad.node.Children.Count == 0 )
		{
			if( Angle == 270 )
			{
				EndPoint = new Vector3( -1 * EndRoad.EndPoint.z, EndRoad.EndPoint.y,  EndRoad.EndPoint.x );
			}
			else if( Angle == 180 )
			{
				EndPoint = new Vector3( -1 * EndRoad.EndPoint.x, EndRoad.EndPoint.y, -1 * EndRoad.EndPoint.z );
			}
			else if( Angle == 90 )
			{
				EndPoint = new Vector3(  1 * EndRoad.EndPoint.z, EndRoad.EndPoint.y, -1 * EndRoad.EndPoint.x );
			}
			else
				EndPoint = EndRoad.EndPoint;
			
			if( EndRoad.EndRotation.y + EndRoad.transform.localEulerAngles.y > 360 )
			{
				EndRotation = EndRoad.EndRotation.y + EndRoad.transform.localEulerAngles.y;
				EndRotation -= 360;
			}
			else
				EndRotation = EndRoad.EndRotation.y + EndRoad.transform.localEulerAngles.y;
		}
		else if( EndRoad.node.Children.Count == 1 )
		{
			if( Angle == 270 )
			{
				EndPoint = new Vector3( -1 * EndRoad.End1Point.z, EndRoad.End1Point.y,  EndRoad.End1Point.x );
			}
			else if( Angle == 180 )
			{
				EndPoint = new Vector3( -1 * EndRoad.End1Point.x, EndRoad.End1Point.y, -1 * EndRoad.End1Point.z );
			}
			else if( Angle == 90 )
			{
				EndPoint = new Vector3(  1 * EndRoad.End1Point.z, EndRoad.End1Point.y, -1 * EndRoad.End1Point.x );
			}
			else
				EndPoint = EndRoad.End1Point;

			if( EndRoad.End1Rotation.y + EndRoad.transform.localEulerAngles.y > 360 )
			{
				EndRotation = EndRoad.End1Rotation.y + EndRoad.transform.localEulerAngles.y;
				EndRotation -= 360;
			}
			else
				EndRotation = EndRoad.End1Rotation.y + EndRoad.transform.localEulerAngles.y;
		}
		
		Vector3 Point = EndPoint + EndRoad.transform.localPosition;
		Vector3 Rot = new Vector3( 0, EndRotation, 0 );

		// Example: a road at local (0,0,0), with exit yaw 90 and exit offset (48,0,0), on an
		// EndRoad at (0,0,100), ends at (48,0,100) with 90 added to its yaw.
		Vector3 pos = road.transform.localPosition;
		Vector3 angle = Rot;
		Quaternion anglePos = Quaternion.Euler( angle );
		pos = anglePos * pos;
		road.transform.localPosition = pos + EndPoint + EndRoad.transform.localPosition;
		road.transform.localEulerAngles += angle;

		if( road.instantRoad )
		{
			road.instantRoad.transform.localPosition = road.transform.localPosition;
			road.instantRoad.transform.localEulerAngles = road.transform.localEulerAngles;
		}
	}
}
