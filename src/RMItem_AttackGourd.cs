/*
 * Runs one kickable attack object aimed at a gourd. When a sliding player or NPC touches it, it
 * records that character as the kicker and plays its attack clip. When the clip ends it spawns an
 * effect, plays a sound and makes the target gourd take m_DamageRate. The manager calls SetTarget
 * before any touch, and the target reads the kicker back through GetKicker. m_Move latches the
 * first valid touch and is cleared again when the object is re-enabled.
 */
using UnityEngine;
using System.Collections;

public class RMItem_AttackGourd : MonoBehaviour {

	private int m_Damage = 10;
	private float m_Speed = 8.0f;

	private RMItem_Gourd m_Gourd;
	private RunPlayer m_Kicker;
	private RMItem_GourdItem m_TargetGourd;

	public enum BAK_TYPE
	{
		None = 0,
		Ball_1,
		Ball_2,
		Pet,
		Ball_3,
	}

	public BAK_TYPE m_Type = BAK_TYPE.None;
	
	private Vector3 m_OrigPos;
	
	private float m_StartTime;
	private float m_JourneyLength;
	private bool m_Move = false;

	/// <summary>
	/// Damage dealt per hit; RMItem_GourdItem subtracts this value directly from its HP.
	/// </summary>
	public float m_DamageRate;
	public int m_ArrayIndex;

	private Animation m_Animation;
	
	/// <summary>
	/// Caches the spawn position and the optional Animation component that the attack and reverse
	/// clips depend on.
	/// </summary>
	public void Start ()
	{
		m_OrigPos = this.gameObject.transform.position;
		m_Animation = this.gameObject.GetComponent<Animation>();
	}

	public float GetDamageRate()
	{
		return m_DamageRate;
	}

	public Vector3 GetOrigPos()
	{
		return m_OrigPos;
	}

	public RunPlayer GetKicker()
	{
		return m_Kicker;
	}

	/// <summary>
	/// Re-enabling the object (the manager does this when it picks it for a new round) lets it be
	/// kicked again.
	/// </summary>
	void OnEnable()
	{
		m_Move = false;
	}

	public bool GetMove()
	{
		return m_Move;
	}

	/// <summary>
	/// Once m_Move is set, further contacts are ignored until OnEnable clears it. Only characters
	/// that are sliding count. The controller is looked up on the root object, so a touch from any
	/// child collider works.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if(m_Move)
			return;

		if(other.CompareTag("Player"))
		{
			PlayerController player = other.gameObject.transform.root.GetComponent<PlayerController>();
			if(player != null && player.bInSliding)
			{
				if(!m_Move)
					m_Move = true;
				
				// PlayerController and NPCController are both stored as RunPlayer, so the gourd
				// can credit either one through GetKicker.
				m_Kicker = player;
				InitMoveInfo();

				// Without a target, the kick is recorded but no attack or damage follows.
				if(m_TargetGourd != null)
				{
					PlayAttackAnimation();
					StartCoroutine(Util.IEffectSpawner(105, transform.position, Quaternion.identity, 1.0f, false));
				}
			}
		}
		else if(other.CompareTag("NPC"))
		{
			NPCController npc = other.gameObject.transform.root.GetComponent<NPCController>();
			if(npc != null && npc.bInSliding)
			{
				if(!m_Move)
					m_Move = true;
				
				m_Kicker = npc;
				InitMoveInfo();
				
				if(m_TargetGourd != null)
				{
					PlayAttackAnimation();
					StartCoroutine(Util.IEffectSpawner(105, transform.position, Quaternion.identity, 1.0f, false));
				}
			}
		}
	}

	public void InitMoveInfo()
	{
		m_StartTime = Time.time;
	}

	/// <summary>
	/// Picks a whole multiplier from 1 to 4, so m_Damage becomes 10, 20, 30 or 40.
	/// </summary>
	public void ResetDamage()
	{
		int nMul = UnityEngine.Random.Range(1, 5);
		m_Damage = 10 * nMul;
	}

	public void ProcessPlayerMissionCount()
	{
		if(m_Kicker != null)
		{
			m_Kicker.UpdateMissionCount();
		}
	}

	public void SetTarget(RMItem_GourdItem target)
	{
		m_TargetGourd = target;
	}

	/// <summary>
	/// The damage is applied by ProcessPostAttackAnimation after the clip finishes. Without an
	/// Animation component the target is never hit.
	/// </summary>
	public void PlayAttackAnimation()
	{
		if(m_Animation != null)
		{
			m_Animation["Take 001"].speed = 1.0f;
			m_Animation.Play("Take 001");
			StartCoroutine(ProcessPostAttackAnimation());
		}
	}

	/// <summary>
	/// Plays the same clip with negative speed from time 0, as used when the manager re-activates
	/// this object.
	/// </summary>
	public void ReverseAttackAnimation()
	{
		if(m_Animation != null)
		{
			m_Animation.Play("Take 001");
			m_Animation["Take 001"].speed = -1.0f;
			m_Animation["Take 001"].time = 0.0f;
		}
	}

	/// <summary>
	/// Waits one full clip length before applying damage, so the hit lines up with the end of the
	/// kick.
	/// </summary>
	private IEnumerator ProcessPostAttackAnimation()
	{
		yield return new WaitForSeconds(m_Animation["Take 001"].length);
		StartCoroutine(Util.IEffectSpawner(106, transform.position, Quaternion.identity, 1.0f, true));
		SoundPlayer.Instance.PlaySound(1008, 1.0f, transform.position, 0.0f);

		m_TargetGourd.ProcessDamage(this);
	}

	/// <summary>
	/// Reports whether the next hit would finish the target. With HP 30 and m_DamageRate 30 it
	/// returns true; with HP 40 it returns false.
	/// </summary>
	public bool CheckItemDamage()
	{
		if(m_TargetGourd == null)
			return false;
		
		if(m_TargetGourd.GetCurHP() <= m_DamageRate)
		{
			return true;
		}
		
		return false;
	}
}
