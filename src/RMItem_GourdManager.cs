/*
 * Coordinates three target gourds, each paired with an array of attack objects. At start it binds
 * attack group i to gourd i and shows one randomly chosen attack object per group. Each frame,
 * until a look target exists, it searches for "LookGourd"-tagged objects roughly aligned with it
 * on x or z, picks the nearest and turns to face it on yaw only. Gourds call back to hide their
 * attack group and to be respawned after m_RespawnGourdTime. The static instance is assigned only
 * after this setup has run.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Pairs a candidate look target with its distance from the manager, used for sorting.
/// </summary>
public class LookGourdInfo
{
	public GameObject m_Obj;
	public float m_Distance;
}

public class RMItem_GourdManager : MonoBehaviour {

	public RMItem_GourdItem[] m_objGourd;
	public RMItem_AttackGourd[] m_objAttack1;
	public RMItem_AttackGourd[] m_objAttack2;
	public RMItem_AttackGourd[] m_objAttack3;
	
	private GameObject m_TargetAttackItem;

	static RMItem_GourdManager _instance = null;
	public static RMItem_GourdManager instance {
		get {return _instance;}
	}
	
	/// <summary>
	/// Delay in seconds that both gourd respawns and attack-group re-arms use.
	/// </summary>
	public float m_RespawnGourdTime = 20.0f;

	void Start()
	{
		SetTarget();
		InitObject();
		_instance = this;
	}

	public void SetLookTarget(GameObject obj)
	{
		m_TargetAttackItem = obj;
	}
	
	public void InitObject()
	{
		InitAttackObject(0);
		InitAttackObject(1);
		InitAttackObject(2);
	}

	/// <summary>
	/// Draws an index from 0 to 3, activates that entry with its reversed attack clip and
	/// deactivates the rest. If the group has fewer than four entries and the draw is past its end,
	/// every entry stays inactive until the next call.
	/// </summary>
	public void InitAttackObject(int index)
	{
		RMItem_AttackGourd[] objList = null;

		switch(index)
		{
		case 0:
			objList = m_objAttack1;
			break;
		case 1:
			objList = m_objAttack2;
			break;
		case 2:
			objList = m_objAttack3;
			break;
		}
		
		int nRandom = UnityEngine.Random.Range(0, 4);
		
		for(int i = 0; i < objList.Length; ++i)
		{
			if(i == nRandom)
			{
				objList[i].gameObject.SetActive(true);
				objList[i].ReverseAttackAnimation();
			}
			else
			{
				objList[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Group order matters: m_objAttack1 hits m_objGourd[0], m_objAttack2 hits [1] and m_objAttack3
	/// hits [2].
	/// </summary>
	public void SetTarget()
	{
		for(int i = 0; i < m_objAttack1.Length; ++i)
		{
			m_objAttack1[i].SetTarget(m_objGourd[0]);
		}
		
		for(int i = 0; i < m_objAttack2.Length; ++i)
		{
			m_objAttack2[i].SetTarget(m_objGourd[1]);
		}
		
		for(int i = 0; i < m_objAttack3.Length; ++i)
		{
			m_objAttack3[i].SetTarget(m_objGourd[2]);
		}
	}

	public bool IsAlive(int index)
	{
		return m_objGourd[index].IsAlive();
	}

	public void HideAttackObject(int index)
	{
		RMItem_AttackGourd[] objList = null;
		
		switch(index)
		{
		case 0:
			objList = m_objAttack1;
			break;
		case 1:
			objList = m_objAttack2;
			break;
		case 2:
			objList = m_objAttack3;
			break;
		}

		for(int i = 0; i < objList.Length; ++i)
		{
			objList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The search runs only while no target is held, so once found the target is kept.
	/// </summary>
	void Update()
	{
		if(m_TargetAttackItem == null)
		{
			GameObject[] lookGourdArray = GameObject.FindGameObjectsWithTag("LookGourd");

			if(lookGourdArray != null)
			{
				List<LookGourdInfo> listInfo = new List<LookGourdInfo>();
				List<LookGourdInfo> sortInfo = new List<LookGourdInfo>();

				foreach(GameObject obj in lookGourdArray)
				{
					// A candidate is kept if it is within 1 unit on x or within 1 unit on z. An
					// object offset by (0.5, 0, 8) qualifies, but one at (3, 0, 8) is skipped.
					if(!(Mathf.Abs(obj.transform.position.x - this.gameObject.transform.position.x) < 1.0f))
					{
						if(!(Mathf.Abs(obj.transform.position.z - this.gameObject.transform.position.z) < 1.0f))
						{
							continue;
						}
					}

					float fDistance = Mathf.Abs(Vector3.Distance(obj.transform.position, this.gameObject.transform.position));

					LookGourdInfo info = new LookGourdInfo();
					info.m_Obj = obj;
					info.m_Distance = fDistance;

					listInfo.Add(info);
				}

				if(listInfo.Count > 0)
				{
					sortInfo = listInfo.OrderBy(p => p.m_Distance).ToList();
					m_TargetAttackItem = sortInfo[0].m_Obj;
				}
			}
		}

		if(m_TargetAttackItem != null)
		{
			this.transform.LookAt(m_TargetAttackItem.transform);
			// Pitch and roll are zeroed so the manager only turns around the vertical axis.
			this.transform.eulerAngles = new Vector3(0.0f, this.transform.eulerAngles.y, 0.0f);
		}
	}

	/// <summary>
	/// True only when no gourd is alive, so an empty array also returns true.
	/// </summary>
	public bool IsAllCourdCrashed()
	{
		foreach(RMItem_GourdItem item in m_objGourd)
		{
			if(item.IsAlive())
				return false;
		}

		return true;
	}

	public void RespawnGourd(int index)
	{
		StartCoroutine(CoRespawnGourd(index));
	}

	/// <summary>
	/// After the delay, the gourd is reactivated before InitGourd so its coroutines can start. It
	/// is then moved to its parent's origin, and its attack group gets a new random pick.
	/// </summary>
	private IEnumerator CoRespawnGourd(int index)
	{
		yield return new WaitForSeconds(m_RespawnGourdTime);

		m_objGourd[index].gameObject.SetActive(true);
		m_objGourd[index].InitGourd();
		m_objGourd[index].SetOrigPos();
		InitAttackObject(index);
	}
}
