/*
 * Turns physics trigger contacts into ObstacleEvent messages that carry this component's _triType.
 * When a collider tagged Player or NPC enters or leaves, it looks for the matching controller on
 * the collider's root object and fires a TriggerMessage. Player messages go out under "PCTrigger".
 * NPC messages go out under "NPCTrigger" and also carry the NPC's id. Exit messages set mesType to
 * Out, while enter messages leave it at its default value.
 */
using UnityEngine;

public class MapDefaultTrigger : MonoBehaviour {

	public TriggersType _triType;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			// Contacts whose root object has no PlayerController are ignored; the lookup uses the
			// root, so a collider on a child object still counts.
			if(other.gameObject.transform.root.GetComponent<PlayerController>()) 
			{
				PlayerController player = other.gameObject.transform.root.GetComponent<PlayerController>();
				TriggerMessage triType = new TriggerMessage{
					triType = _triType
				};
				ObstacleEvent.Instance.TriggerEventFirePC("PCTrigger", triType);
			}
		}else if(other.gameObject.tag == "NPC"){
			if(other.gameObject.transform.root.GetComponent<NPCController>())
			{
				NPCController npc = other.gameObject.transform.root.GetComponent<NPCController>();
				// Unlike the player message, the NPC message includes the NPC's id.
				TriggerMessage triType = new TriggerMessage{
					triType = _triType,
                   	_id = npc.id
				};
				ObstacleEvent.Instance.TriggerEventFireNPC("NPCTrigger", triType);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			if(other.gameObject.transform.root.GetComponent<PlayerController>()) 
			{
				PlayerController player = other.gameObject.transform.root.GetComponent<PlayerController>();
				// The only difference from the enter message is mesType being set to Out.
				TriggerMessage triType = new TriggerMessage{
					triType = _triType,
					mesType = TriggerMessageType.Out
				};
				ObstacleEvent.Instance.TriggerEventFirePC("PCTrigger", triType);
			}
		}else if (other.gameObject.tag == "NPC") {
			if(other.gameObject.transform.root.GetComponent<NPCController>())
			{
				NPCController npc = other.gameObject.transform.root.GetComponent<NPCController>();
				TriggerMessage triType = new TriggerMessage{
					triType = _triType,
					mesType = TriggerMessageType.Out,
					_id = npc.id
				};
				ObstacleEvent.Instance.TriggerEventFireNPC("NPCTrigger", triType);
			}
		}
	}
}
