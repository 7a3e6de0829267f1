/*
 * Sends a HighJump message carrying the obstacle type when the player or an NPC enters the
 * trigger. The player's message goes through ObstacleEventFirePC.
 */
using UnityEngine;

public class JumpHighEvent : MonoBehaviour {
	public ObstaclesType obsType;
	
	void OnTriggerEnter(Collider other){
		if (other.CompareTag("Player")) {
			if(other.gameObject.transform.root.GetComponent<PlayerController>())
			{
				var playerConrol = other.gameObject.transform.root.GetComponent<PlayerController>();
				
				ColliderMessage msg = new ColliderMessage ();
				msg.colType = ColliderType.HighJump;
				msg.type = obsType;
				
				ObstacleEvent.Instance.ObstacleEventFirePC ("PLAYER", msg);
			}
		}
		if (other.CompareTag("NPC")) {
			// The NPC message includes the NPC id and is sent through ObstacleEventFireNPC.
			if(other.gameObject.transform.root.GetComponent<NPCController>())
			{
				var npcControl = other.gameObject.transform.root.GetComponent<NPCController>();
				
				ColliderMessage msg = new ColliderMessage ();
				msg.colType = ColliderType.HighJump;
				msg._id = npcControl.id;
				msg.type = obsType;
				ObstacleEvent.Instance.ObstacleEventFireNPC ("NONPLAYER", msg);
			}
		}
	}
}
