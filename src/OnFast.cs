/*
 * Marks a zone that reports entry and exit to ObstacleEvent as OnFast and OnFastEnd
 * ColliderMessages carrying the obstacle type. The player (tag Player with a root
 * PlayerController) is dispatched under ObsEvent.PC. An NPC (tag NPC with a root NPCController) is
 * dispatched under ObsEvent.NPC, with its id in _id so listeners can tell drones apart.
 */
using UnityEngine;

public class OnFast : MonoBehaviour {
	
	public ObstaclesType obsType;

	void OnTriggerEnter(Collider other)
	{		
		if (other.CompareTag("Player")) {
			if (other.gameObject.transform.root.GetComponent<PlayerController> ()) {
				ColliderMessage message = new ColliderMessage ();
				message.colType = ColliderType.OnFast;
				message.type = obsType;
				ObstacleEvent.Instance.ObstacleEventFirePC (ObsEvent.PC, message);
			}
		}
		
		// A collider tagged NPC without a root NPCController is ignored.
		if (other.CompareTag("NPC"))
		{
			if (other.gameObject.transform.root.GetComponent<NPCController> ()) {
				NPCController drone = other.gameObject.transform.root.GetComponent<NPCController> ();
				ColliderMessage message = new ColliderMessage ();
				message.colType = ColliderType.OnFast;
				message._id = drone.id;
				message.type = obsType;
				ObstacleEvent.Instance.ObstacleEventFireNPC (ObsEvent.NPC, message);
			}
		}
	}
	
	/// <summary>
	/// Mirrors entry with OnFastEnd, so listeners can pair the start and end of the zone for each
	/// player or NPC id.
	/// </summary>
	void OnTriggerExit(Collider other)
	{		
		if (other.CompareTag("Player")) {
			if (other.gameObject.transform.root.GetComponent<PlayerController> ()) {
				ColliderMessage message = new ColliderMessage ();
				message.colType = ColliderType.OnFastEnd;
				message.type = obsType;
				ObstacleEvent.Instance.ObstacleEventFirePC (ObsEvent.PC, message);
			}
		}
		
		if (other.CompareTag("NPC"))
		{
			if (other.gameObject.transform.root.GetComponent<NPCController> ()) {
				NPCController drone = other.gameObject.transform.root.GetComponent<NPCController> ();      
				ColliderMessage message = new ColliderMessage ();
				message.colType = ColliderType.OnFastEnd;
				message._id = drone.id;
				message.type = obsType;
				ObstacleEvent.Instance.ObstacleEventFireNPC (ObsEvent.NPC, message);
			}
		}
	}

}
