/*
 * Banana trap: the first player or NPC to touch it gets an OnSlowAndRotate message, after which it
 * stops reacting, is pushed each physics step by a force built from the victim's heading, and is
 * destroyed half a second later. If untouched it destroys itself after 20 seconds.
 */
using UnityEngine;

public class RMSkill_Banana : MonoBehaviour {
	private RunPlayer 	m_Victim;
	private bool 		m_Destroy = false;
	private Vector3   	m_Pos = Vector3.zero;
    private Vector3     m_DestroyForce = Vector3.zero;
	
	void Awake()
	{
		// Lifetime cap when nobody touches it.
		Destroy(this.gameObject, 20f);
	}

	void FixedUpdate(){
		// The force is added on every physics step after a hit, so the banana keeps accelerating
		// until it is destroyed.
		if(m_Destroy){
			Rigidbody rigid = GetComponent<Rigidbody>();
            if (rigid != null)
            {
                rigid.AddForce(m_DestroyForce);
            }
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
        // Only the first contact counts.
        if (m_Destroy) {
            return;
        }

        if (col.CompareTag("Player")) {
            PlayerController player = col.gameObject.transform.root.GetComponent<PlayerController>();
            if(player!=null) {
                m_Victim = player;
                ColliderMessage msg = new ColliderMessage();
                msg.colType = ColliderType.OnSlowAndRotate;
                msg.type = ObstaclesType.IGNORE_1;
                ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", msg);
                PostProcessTriggerEnter();
            }
        }

        if (col.CompareTag("NPC")) {
            NPCController npc = col.gameObject.transform.root.GetComponent<NPCController>();
            if (npc != null){
              
                m_Victim = npc;
                ColliderMessage msg = new ColliderMessage();
                msg.colType = ColliderType.OnSlowAndRotate;
                msg._id = npc.id;
                msg.type = ObstaclesType.IGNORE_1;
                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", msg);
                
                PostProcessTriggerEnter();
            }
        }
		
	}

    /// <summary>
    /// Force is the victim's forward plus 10 or -10 on x, picked at random, and -10 on z; forward
    /// (0,0,1) gives (10,0,-9) or (-10,0,-9).
    /// </summary>
    public void PostProcessTriggerEnter()
    {
        m_Destroy = true;
        if (m_Victim != null){
            m_DestroyForce = m_Victim.Forward;

            // Integer Random.Range excludes its max, so this yields 0 or 1.
            int diceThrow = Random.Range(0, 2);

            if (diceThrow == 0)
                m_DestroyForce.x -= 10;
            else
                m_DestroyForce.x += 10;

            m_DestroyForce.z -= 10;
        }

        DestroyItem();
    }

    public void DestroyItem()
    {
        // Half a second, well before the 20 s timer set in Awake.
        Destroy(this.gameObject, 0.5f);
    }

	public void DestroyItem(float time){
		Destroy(this.gameObject, time);		
	}
}
