/*
 * Reports entry into and exit from this trigger zone through ObstacleEvent: OnOverSection on entry
 * and OnOverSectinEnd on exit, each carrying obsType. A Player-tagged collider with a
 * PlayerController on its root produces a "PLAYER" message. An NPC-tagged collider with an
 * NPCController on its root produces a "NONPLAYER" message that also carries the NPC's id.
 */
using UnityEngine;

public class OverTurnCheck : MonoBehaviour {

    public ObstaclesType obsType;



    void OnTriggerEnter(Collider other)
    {

    

        // Both the tag test and the root component test must pass; a Player-tagged collider
        // without a PlayerController on its root sends nothing.
        if (other.CompareTag("Player"))
        {
            if (other.gameObject.transform.root.GetComponent<PlayerController>())
            {
                var p = new ColliderMessage();
                p.colType = ColliderType.OnOverSection;
                p.type = obsType;
                ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", p);
            }
        }


        if (other.CompareTag("NPC"))
        {
            if (other.gameObject.transform.root.GetComponent<NPCController>())
            {
                var npc = other.gameObject.transform.root.GetComponent<NPCController>();
                var qq = new ColliderMessage();
                qq.colType = ColliderType.OnOverSection;
                qq._id = npc.id;
                qq.type = obsType;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", qq);
            }
        }
    }
    /// <summary>
    /// Uses the same two checks as entry, so each end message goes out on the same channel as the
    /// matching start message.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (other.gameObject.transform.root.GetComponent<PlayerController>())
            {
               
                var p = new ColliderMessage();
                p.colType = ColliderType.OnOverSectinEnd;
                p.type = obsType;
                ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", p);
            }
        }


        if (other.CompareTag("NPC"))
        {
            if (other.gameObject.transform.root.GetComponent<NPCController>())
            {
                var npc = other.gameObject.transform.root.GetComponent<NPCController>();
                var qq = new ColliderMessage();
                qq.colType = ColliderType.OnOverSectinEnd;
                qq._id = npc.id;
                qq.type = obsType;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", qq);
            }
        }
    }

}
