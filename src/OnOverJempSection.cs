/*
 * On trigger entry, reports a JumpUp collision carrying obsType through ObstacleEvent. It sends
 * "PLAYER" when a Player-tagged collider's root has a PlayerController, and "NONPLAYER" with the
 * NPC's id when an NPC-tagged collider's root has an NPCController. Components are looked up on
 * the root, so the collider may sit on any child of the character.
 */
using UnityEngine;

public class OnOverJempSection : MonoBehaviour {

public ObstaclesType obsType;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (other.gameObject.transform.root.GetComponent<PlayerController>())
            {
                var player = other.gameObject.transform.root.GetComponent<PlayerController>();
                var p = new ColliderMessage();
                p.colType = ColliderType.JumpUp;
                p.type = obsType;
                ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", p);
            }
        }
        
        
        if(other.CompareTag("NPC"))
        {
            if (other.gameObject.transform.root.GetComponent<NPCController>())
            {
                var npc = other.gameObject.transform.root.GetComponent<NPCController>();
                var qq = new ColliderMessage();
                qq.colType = ColliderType.JumpUp;
                qq._id = npc.id;
                qq.type = obsType;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", qq);
            }
        }
    }
}
