/*
 * Drives a drone that hits a target with a hammer, moving its parent object rather than itself.
 * Awake caches the Animation and the arm child and copies the inspector slow settings into the
 * shared GameConnector parameters. SetStart must come next: it attaches the parent to the user and
 * plays the shot animation. Update uses m_Attack as a two-step phase: when the shot ends, it shows
 * the hammer, plays the attack and moves onto the target. When the attack ends, it destroys the
 * parent. Attack sends a damage message to the target's player or NPC controller.
 */
using UnityEngine;

public class RMSKill_Hammer : MonoBehaviour
{
    private		GameObject              m_User;
    private		GameObject              m_Target;

    private		Animation               m_Animation;
    private		GameObject              m_HammerObject;

    /// <summary>
    /// False during the shot phase, true once the attack animation has started.
    /// </summary>
    private		bool                    m_Attack;

	public float m_SlowTime = 1.5f;
	public float m_SlowSpeed = 17;
	public float m_SlowAniSpeed = 0.7f;

	void Awake()
    {
        m_Animation = this.GetComponent<Animation>();
        // Transform.FindChild returns null for a missing path, and then .gameObject throws, so the
        // model needs this exact bone path.
        m_HammerObject = transform.FindChild("Root/Bone_Body/Dummy_Arm02").gameObject;

		// Written on every Awake, so with several hammers the most recent Awake's values are the
		// ones stored.
		GameConnector.Instance.mParameters.Time_Hammer_Slow = m_SlowTime;
		GameConnector.Instance.mParameters.Speed_Hammer_Slow = m_SlowSpeed;
		GameConnector.Instance.mParameters.AniSpeed_Hammer_Slow = m_SlowAniSpeed;
    }
	
	public void SetStart(GameObject user, GameObject target)
    {
        m_User = user;
        m_Target = target;

        m_HammerObject.SetActive(false);
        m_Animation.Play("DroneShotLong");
        m_Attack = false;
	
		// Needs a parent object. Zeroing the local position and rotation puts the drone exactly at
		// the user's origin, facing the user's way.
		this.transform.parent.parent = m_User.transform;
		this.transform.parent.localPosition = new Vector3(0f, 0f, 0f);
		this.transform.parent.localRotation = Quaternion.identity;
    }

    void Update()
    {
        if(m_Attack)
        {
            // Destroying the parent also removes this component, which ends the Update loop.
            if(!m_Animation.isPlaying)
                DestroyObject(this.transform.parent.gameObject);
        }
        else
        {
            if (!m_Animation.isPlaying)
            {
                m_HammerObject.SetActive(true);
                m_Animation.Play("DroneAttackH");
                m_Attack = true;

                // Only the position is reset, to 1 up on x and 3 on y relative to the target.
                // Reparenting keeps the world rotation.
                this.transform.parent.parent = m_Target.transform;
				this.transform.parent.localPosition = new Vector3(1f, 3f, 0f);
            }
        }
    }

    /// <summary>
    /// The controller is looked up on the target's root, not the tagged object. Both branches send
    /// Damage with IGNORE_1. The NPC branch adds the NPC's id, and a target with neither tag gets
    /// nothing.
    /// </summary>
    public void Attack()
    {
        if (m_Target.CompareTag("Player"))
        {
            if (m_Target.gameObject.transform.root.GetComponent<PlayerController>())
            {
                PlayerController player = m_Target.gameObject.transform.root.GetComponent<PlayerController>();
                ColliderMessage message = new ColliderMessage();
                message.colType = ColliderType.Damage;
                message.type = ObstaclesType.IGNORE_1;

                ProcessHammerPassiveSkill(player);

                ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", message);
            }
        }
        else if (m_Target.CompareTag("NPC"))
        {
            if (m_Target.gameObject.transform.root.GetComponent<NPCController>())
            {
                NPCController player = m_Target.gameObject.transform.root.GetComponent<NPCController>();
                ColliderMessage message = new ColliderMessage();
                message.colType = ColliderType.Damage;
                message.type = ObstaclesType.IGNORE_1;
                message._id = player.id;

                ProcessHammerPassiveSkill(player);

                ObstacleEvent.Instance.ObstacleEventFireNPC("NONPLAYER", message);
            }
        }
    }

    /// <summary>
    /// Reads the user's StrongerHammer passive from a RunPlayer on the user object itself. Only a
    /// negative value affects the target: -0.2 flags it and stores -0.2, while 0 or a positive
    /// value changes nothing.
    /// </summary>
    private void ProcessHammerPassiveSkill(RunPlayer player)
    {
        if(m_User != null)
        {
            RunPlayer runPlayer = m_User.GetComponent<RunPlayer>();
            if (runPlayer != null)
            {
                float passiveValue = runPlayer.GetPassiveSkillValue(PassiveSkill.StrongerHammer);
                if (passiveValue < 0)
                {
                    player.SetAddictiveHammer(true);
                    player.SetAddictiveHammerValue(passiveValue);
                }
            }
        }
    }
}
