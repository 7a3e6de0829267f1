/*
 * Runs a target gourd with 100 HP and an on-screen fill bar and label. Damage arrives from
 * RMItem_AttackGourd through ProcessDamage. A surviving gourd plays its hit clip and has the
 * manager re-arm its attack group after the respawn delay. A destroyed gourd credits the kicker,
 * can trigger the mission result, hides its attack group, turns its parent, flies off and is
 * queued for respawn by the manager. InitGourd runs in Awake and again on every respawn.
 */
using UnityEngine;
using System.Collections;

public class RMItem_GourdItem : MonoBehaviour {

	private GameObject m_TargetAttackItem;
	
	private float m_MaxHP = 100.0f;
	private float m_CurHP = 100.0f;
	public int m_ArrayIndex;
	private float m_CurHPProgress = 1.0f;
	private bool m_Alive = true;
	
	public RMItem_GourdManager m_Manager;
	public GameObject m_Parent;
	private Animation m_Animation;
	private float m_ParentAngle;

	public GameObject ProgressBar;
	public UISprite ProgressSp;
	public UILabel RemainHPLbl;

	/// <summary>
	/// Captured in Start, after Awake has run InitGourd.
	/// </summary>
	private Vector3 m_OrigPos = Vector3.zero;

	void Awake()
	{
		InitGourd();
	}

	void Start()	
	{
		m_OrigPos = this.gameObject.transform.position;
	}

	/// <summary>
	/// Refills HP and the bar and caches the Animation. It needs ProgressBar, ProgressSp and
	/// RemainHPLbl to be assigned. The idle clip starts after a random 1 to 3 second delay.
	/// </summary>
	public void InitGourd()
	{
		m_CurHP = m_MaxHP;
		m_CurHPProgress = 1.0f;
		
		ProgressBar.SetActive(true);
		ProgressSp.fillAmount = GetCurHPProgress();
		RemainHPLbl.text = ((int)GetCurHP()).ToString();
		
		m_Animation = this.gameObject.GetComponent<Animation>();
		
		if(m_Animation != null)
		{
			StartCoroutine(StartIdleAnimation());
		}

		if(m_Parent != null)
		{
			m_ParentAngle = m_Parent.transform.eulerAngles.y;
		}
	}

	/// <summary>
	/// Local zero is applied last, so the gourd finishes at its parent's origin.
	/// </summary>
	public void SetOrigPos()
	{
		this.gameObject.transform.position = m_OrigPos;
		this.gameObject.transform.localPosition = Vector3.zero;
	}

	private IEnumerator StartIdleAnimation()
	{
		float fRand = UnityEngine.Random.Range(1.0f, 3.0f);
		yield return new WaitForSeconds(fRand);
		m_Animation.Play("Idle");
	}

	public bool IsAlive()
	{
		return m_Alive;
	}

	/// <summary>
	/// A lethal hit sets m_Alive to false, so IsAllCourdCrashed and the kicker's checks see this
	/// gourd as destroyed.
	/// </summary>
	public void ProcessDamage(RMItem_AttackGourd item)
	{
		m_CurHP -= item.m_DamageRate;
		Debug.Log(m_CurHP);

		if(m_CurHP <= 0.0f)
		{
			m_CurHP = 0.0f;
			m_Alive = false;
			
			RunPlayer player = item.GetKicker();

			if(player != null)
			{
				player.UpdateMissionCount();

				if(player.IsAllGourdCrashed())
				{
					StartCoroutine(ProcessResult());
				}
			}
			
			if(m_Manager != null)
			{
				m_Manager.HideAttackObject(m_ArrayIndex);
			}
			else
			{
				// Without a manager, only the attack object that hit is hidden.
				item.gameObject.SetActive(false);
			}

			RotateGourdParent();
			PlayFlyAnimation();
			ProgressBar.SetActive(false);

			if(m_Manager != null)
			{
				m_Manager.RespawnGourd(m_ArrayIndex);
			}
		}
		else
		{
			item.gameObject.SetActive(false);
			PlayHitAnimation();
			StartCoroutine(RespawnAttackItem());
		}

		// Progress assumes a maximum of 100. For example, 70 HP fills the bar to 0.7, and 0 HP
		// leaves it empty.
		m_CurHPProgress = m_CurHP * 0.01f;
		ProgressSp.fillAmount = GetCurHPProgress();
		RemainHPLbl.text = ((int)GetCurHP()).ToString();
	}

	public float GetCurHP()
	{
		return m_CurHP;
	}

	public float GetCurHPProgress()
	{
		return m_CurHPProgress;
	}

	public void PlayHitAnimation()
	{
		if(m_Animation != null)
		{
			m_Animation.Play("Hit");
			m_Animation.PlayQueued("Idle");
		}
	}

	/// <summary>
	/// Turns the parent's yaw by -30, 0 or 30 degrees, chosen at random.
	/// </summary>
	public void RotateGourdParent()
	{
		if(m_Parent != null)
		{
			float[] rotTable = {-30.0f, 0.0f, 30.0f};
			int nRand = UnityEngine.Random.Range(0, 3);
			m_Parent.transform.eulerAngles += new Vector3(0.0f, rotTable[nRand], 0.0f);
		}
	}

	public void PlayFlyAnimation()
	{
		if(m_Animation != null)
		{
			m_Animation.Play("Fly");
			StartCoroutine(PostFlyAnimation());
		}
	}

	/// <summary>
	/// Deactivates the gourd only after the full fly clip has played.
	/// </summary>
	private IEnumerator PostFlyAnimation()
	{
		yield return new WaitForSeconds(m_Animation["Fly"].length);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Waits the manager's respawn time, then re-arms this gourd's attack group. Without a manager
	/// nothing happens.
	/// </summary>
	IEnumerator RespawnAttackItem()
	{
		if(m_Manager != null)
		{
			yield return new WaitForSeconds(m_Manager.m_RespawnGourdTime);
			m_Manager.InitAttackObject(m_ArrayIndex);
		}
	}

	public void ClearTarget()
	{
		m_TargetAttackItem = null;
	}

	/// <summary>
	/// Waiting for end of frame lets this frame's damage and bar updates finish before the mission
	/// rank is checked.
	/// </summary>
	private IEnumerator ProcessResult()
	{
		yield return new WaitForEndOfFrame();
		InGameManager.instance.CheckMissionRank();
	}
}
