/*
 * A component on each built road piece that records where the piece ends and which rendering
 * variant to show, and edits or replays the obstacle, gold, gold-round and trigger placements
 * stored on its RoadNode. Add and Delete methods change the node's lists, while the Load
 * coroutines read them back and rebuild each item through the matching builder component. Every
 * Load coroutine measures stored positions from m_BackupPos and m_BackupRot, so RoadMap must fill
 * those before it starts them. In play mode each item is awaited before the next; in the editor
 * all are started at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Road : MonoBehaviour {
	
	/// <summary>
	/// Selects the length GetRoadLength reports.
	/// </summary>
	public RoadStyle	Roadstyle;
	/// <summary>
	/// Exit offset that RoadMap.SetMapAttach uses when the node has no children; End1Point and
	/// End1Rotation are used when it has exactly one child.
	/// </summary>
	public Vector3		EndPoint;
	public Vector3 		End1Point;
	public Vector3 		EndRotation;
	public Vector3 		End1Rotation;
	public bool			IsYturn;
	/// <summary>
	/// Rendering variants, chosen by RoadSelect through RenderingObject.
	/// </summary>
	public GameObject[] RoadRendering;

	[HideInInspector]
	public int RoadSelect;
	[HideInInspector]
	public RoadMap Roadmap;
	[HideInInspector]
	public RoadNode node;
	[HideInInspector]
	public GameObject instantRoad;

	public Obstacles[] obstacles;
	public Golds[] golds;
	public Items[] items;
	public Triggers[] triggers;
	public GoldRound[] goldRound;

	public RoadModelList[] roadModels;

	public GameObject buildbox;

	[HideInInspector]
	public Vector3 m_BackupPos;
	[HideInInspector]
	public Vector3 m_BackupRot;
	[HideInInspector]
	public int	BackupRoadSelect = -1;

	public int ChildCountLimit = 1;

	[HideInInspector]
	public GameObject RenderingObject()
	{
		if( RoadRendering.Length <= RoadSelect )
		{
			BackupRoadSelect = RoadSelect = 0;
		}
		return RoadRendering[RoadSelect];
	}

	void Awake()
	{
		BackupRoadSelect	= -1;
	}

	/// <summary>
	/// Road48Meter and every non-straight style, such as LeftTurn, fall to the default of 48.
	/// </summary>
	public float GetRoadLength()
	{
		switch( Roadstyle )
		{
			case RoadStyle.Road96Meter:
				return 96f;
			case RoadStyle.Road144Meter:
				return 144;
			case RoadStyle.Road240Meter:
				return 240;
			case RoadStyle.Road288Meter:
				return 288;
			case RoadStyle.Road384Meter:
				return 384;
			default:
				return 48f;
		}
	}

	/// <summary>
	/// Each stored Pos is made relative to the backup pose. Example: Pos (10,0,50), m_BackupPos
	/// (10,0,20) gives (0,0,30); with m_BackupRot y 90, Euler(0,-90,0) then turns it to (-30,0,0).
	/// </summary>
	public IEnumerator LoadObstacles()
	{
		if( node.Obstacles != null )
		{
			List<ObstaclesPos> obstaclesPos = node.Obstacles;
			for( int i = 0 ; i < obstaclesPos.Count ; i++ )
			{
				Vector3 pos = obstaclesPos[i].Pos - m_BackupPos;
				Quaternion anglePos = Quaternion.Euler( -m_BackupRot );
				pos = anglePos * pos;

				Vector3 rot = obstaclesPos[i].Rot - m_BackupRot;

				if( Application.isPlaying )
				{
					// Index picks which obstacles builder creates the item; in play mode it
					// finishes before the next one starts.
					yield return StartCoroutine( obstacles[obstaclesPos[i].Index].CreateObstaclesCoroutine( obstaclesPos[i].ObstacleType, pos, rot, obstaclesPos[i].Name ) );
				}
				else
				{
					StartCoroutine( obstacles[obstaclesPos[i].Index].CreateObstaclesCoroutine( obstaclesPos[i].ObstacleType, pos, rot, obstaclesPos[i].Name ) );
				}
			}
		}

		yield return null;
	}

	public void AddObstacles( int _index, int _type, Vector3 _pos, Vector3 _rot, string _name )
	{
	}

	public void DeleteObstacles( int _index, int _type, Vector3 _pos, Vector3 _rot, string _name )
	{
	}

	/// <summary>
	/// replaceItem is passed unchanged to every gold builder.
	/// </summary>
	public IEnumerator LoadGolds( string replaceItem = "" )
	{
		if( node.Golds != null )
		{
			List<GoldsPos> goldPos = node.Golds;
			for( int i = 0 ; i < goldPos.Count ; i++ )
			{
				Vector3 pos = goldPos[i].Pos - m_BackupPos;
				Quaternion anglePos = Quaternion.Euler( -m_BackupRot );
				pos = anglePos * pos;
				
				Vector3 rot = goldPos[i].Rot - m_BackupRot;

				if( Application.isPlaying )
				{
					yield return StartCoroutine( golds[goldPos[i].Index].CreateGoldsCoroutine( goldPos[i].GoldType, pos, rot, goldPos[i].Name, replaceItem ) );
				}
				else
				{
					StartCoroutine( golds[goldPos[i].Index].CreateGoldsCoroutine( goldPos[i].GoldType, pos, rot, goldPos[i].Name, replaceItem ) );
				}
			}
		}
	}

	/// <summary>
	/// The list is created on first use; entries with the same name are still appended.
	/// </summary>
	public void AddGolds( int _index, int _type, Vector3 _pos, Vector3 _rot, string _name )
	{
		if( node.Golds == null )
		{
			node.Golds					= new List<GoldsPos>();
		}
		
		GoldsPos goldsPos			= new GoldsPos();
		goldsPos.Index				= _index;
		goldsPos.GoldType			= _type;
		goldsPos.Pos				= _pos;
		goldsPos.Rot				= _rot;
		goldsPos.Name				= _name;
		
		node.Golds.Add( goldsPos );
	}
	
	/// <summary>
	/// Only the first entry whose Name equals _name is removed; the other parameters take no part
	/// in the match.
	/// </summary>
	public void DeleteGolds( int _index, int _type, Vector3 _pos, Vector3 _rot, string _name )
	{
		node.Golds.Remove( node.Golds.Find( delegate( GoldsPos gold )
		{
			return gold.Name == _name;
		} ) );
	}
	
	/// <summary>
	/// Unlike the other loaders, stored Pos and Rot are passed as they are, without the backup-pose
	/// conversion, and nothing is awaited.
	/// </summary>
	public void LoadGoldRound()
	{
		if( node.GoldRounds == null )
		{
			return;
		}

		List<GoldsRoundPos> list = node.GoldRounds;
		for( int i = 0 ; i < list.Count ; i++ )
		{
			goldRound[list[i].Index].CreateGoldRound( list[i].GoldType, list[i].Pos, list[i].Rot, list[i].Name );
		}
	}

	public void AddGoldRound( int _index, int _type, Vector3 _pos, Vector3 _rot, string _name )
	{
		if( node.GoldRounds == null )
		{
			node.GoldRounds = new List<GoldsRoundPos>();
		}
		GoldsRoundPos goldRoundPos	= new GoldsRoundPos();
		goldRoundPos.Index			= _index;
		goldRoundPos.GoldType		= _type;
		goldRoundPos.Pos			= _pos;
		goldRoundPos.Rot			= _rot;
		goldRoundPos.Name			= _name;
		
		node.GoldRounds.Add( goldRoundPos );
	}

	public void DeleteGoldRound( int _index, int _type, Vector3 _pos, Vector3 _rot, string _name )
	{
		node.GoldRounds.Remove( node.GoldRounds.Find( delegate( GoldsRoundPos gold )
		{
			return gold.Name == _name;
		} ) );
	}

	/// <summary>
	/// Every trigger is built by triggers[0]; the stored Index is passed to it as an argument
	/// rather than choosing a builder.
	/// </summary>
	public IEnumerator LoadTrigger()
	{
		if( node.Triggers != null )
		{
			List<TriggersPos> triggerPos = node.Triggers;
			for( int i = 0 ; i < triggerPos.Count ; i++ )
			{
				Vector3 pos = triggerPos[i].Pos - m_BackupPos;
				Quaternion anglePos = Quaternion.Euler( -m_BackupRot );
				pos = anglePos * pos;
				Vector3 rot = triggerPos[i].Rot - m_BackupRot;

				if(Application.isPlaying)
				{
					yield return StartCoroutine( triggers[0].CreateTriggerCoroutine( triggerPos[i].Attrib, triggerPos[i].Index, triggerPos[i].TriggerType, pos, rot, triggerPos[i].Name ) );
				}
				else
				{
					StartCoroutine( triggers[0].CreateTriggerCoroutine( triggerPos[i].Attrib, triggerPos[i].Index, triggerPos[i].TriggerType, pos, rot, triggerPos[i].Name ) );
				}
			}
		}
	}
	
	public void AddTrigger( int _Attrib, int _index, int _type, Vector3 _pos, Vector3 _rot, string _name )
	{
		if( node.Triggers == null )
		{
			node.Triggers					= new List<TriggersPos>();
		}
		
		TriggersPos triggersPos				= new TriggersPos();
		triggersPos.Attrib					= _Attrib;
		triggersPos.Index					= _index;
		triggersPos.TriggerType				= _type;
		triggersPos.Pos						= _pos;
		triggersPos.Rot						= _rot;
		triggersPos.Name					= _name;
		
		node.Triggers.Add( triggersPos );
	}

	/// <summary>
	/// Appends one model entry to the node, creating the list on first use.
	/// </summary>
	public void AddRoadMap( CityModel _type, Vector3 _pos, Vector3 _rot )
	{
		if( node.RoadModels == null )
		{
			node.RoadModels = new List<RoadModelList>();
		}
		RoadModelList roadModelPos	= new RoadModelList();
		roadModelPos.type			= _type;
		roadModelPos.Pos			= _pos;
		roadModelPos.Rot			= _rot;
		node.RoadModels.Add( roadModelPos );
	}

	/// <summary>
	/// Finds the trigger by name twice, once to set Index and once to set Attrib; leaving out
	/// _attrib therefore resets Attrib to 0.
	/// </summary>
	public void SetTriggerID( string _name, int _id, int _attrib = 0 )
	{
		if( node != null && node.Triggers != null )
		{
			node.Triggers.Find( delegate( TriggersPos p)
			                   {
				return p.Name.Equals( _name );
			} ).Index = _id;
			node.Triggers.Find( delegate( TriggersPos p)
			                   {
				return p.Name.Equals( _name );
			} ).Attrib = _attrib;
		}
	}

	/// <summary>
	/// Returns null when there is no node, no trigger list, or no trigger with that name.
	/// </summary>
	public TriggersPos GetTrigger( string _name )
	{
		if( node != null && node.Triggers != null )
		{
			return node.Triggers.Find( delegate( TriggersPos p)
			                   {
				return p.Name.Equals( _name );
			} );
		}
		else
			return null;
	}

	/// <summary>
	/// Returns the node's own list, so changes made by the caller change the node.
	/// </summary>
	public List<TriggersPos> GetTriggers()
	{
		if( node != null && node.Triggers != null )
			return node.Triggers;
		else
			return null;
	}

	/// <summary>
	/// Matches by name only, as DeleteGolds does.
	/// </summary>
	public void DeleteTrigger( int _index, int _type, Vector3 _pos, Vector3 _rot, string _name )
	{
		node.Triggers.Remove( node.Triggers.Find( delegate( TriggersPos tri )
		{
			return tri.Name == _name;
		} ) );
	}
}
