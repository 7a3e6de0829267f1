/*
 * Sets a latch for three seconds when an NPC collider enters while the player is back-jumping,
 * alive and in that NPC's lane, and RestoreCollide clears it afterwards. While the latch is set,
 * no further NPC is checked.
 */
using UnityEngine;
using System.Collections;

public class TrainingCollider : MonoBehaviour
{
	private bool m_Collide;

	void OnTriggerEnter( Collider other )
	{
		if (m_Collide)
			return;

		if(other.CompareTag("NPC"))
		{
			NPCController _actor = other.gameObject.transform.root.GetComponent<NPCController>();

			if(_actor != null &&  // 연습중 npc.
			   InGameManager.instance.Player.IsBackJump() && 
			   !InGameManager.instance.Player._isDie && 
			   _actor.curLane == InGameManager.instance.Player.curLane) // 점프릴 성공.
			{
				m_Collide = true;
				StartCoroutine(RestoreCollide());
			}
		}
	}

	private IEnumerator RestoreCollide()
	{
		yield return new WaitForSeconds(3.0f);	
		m_Collide = false;
	}
}
