/*
 * Entering the trigger sends an OnSlow message and leaving it sends OnSlowEnd, both carrying
 * obsType, through ObstacleEvent. A Player-tagged collider whose root has a PlayerController is
 * reported as "PLAYER". An NPC-tagged collider whose root has an NPCController is reported as
 * "NONPLAYER" with the NPC's id.
 */
using UnityEngine;

public class OnSlow : MonoBehaviour {

    public ObstaclesType obsType;



    void OnTriggerEnter(Collider other)
    {

    

        // The player message carries no id; only the NPC branch below sets _id, so only NPC
        // messages identify which character entered.
        if (other.CompareTag("Player"))
        {
            if (other.gameObject.transform.root.GetComponent<PlayerController>())
            {
                var p = new ColliderMessage();
                p.colType = ColliderType.OnSlow;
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
                qq.colType = ColliderType.OnSlow;
                qq._id = npc.id;
                qq.type = obsType;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", qq);
            }
        }
    }
    /// <summary>
    /// Applies the same tag and root-controller checks as OnTriggerEnter, so end messages go out
    /// for the same kinds of collider as start messages.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (other.gameObject.transform.root.GetComponent<PlayerController>())
            {
               
                var p = new ColliderMessage();
                p.colType = ColliderType.OnSlowEnd;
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
                qq.colType = ColliderType.OnSlowEnd;
                qq._id = npc.id;
                qq.type = obsType;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", qq);
            }
        }
    }
}
