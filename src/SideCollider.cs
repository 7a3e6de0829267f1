/*
 * Detects side-wall hits: on colliding with a "Side"-tagged collider it fires a SIDE ObstacleEvent
 * carrying playerRot.right or its negation, depending on which way the contact faces. Other
 * components can query or toggle its collider.
 */
using UnityEngine;

public class SideCollider : MonoBehaviour {

	private FrontCollider frontCollider;
	public Transform playerRot;

	private void Start()
	{
		frontCollider = GameObject.Find("FrontCollider").GetComponent<FrontCollider>();
	}

	private void OnCollisionEnter(Collision collistion)
	{
		if(collistion.collider.CompareTag("Side"))
		{
			for(int i =0;i<collistion.contacts.Length;i++)
			{
				// Only contacts whose reversed normal matches playerRot.right or its opposite
				// count, and the first match ends the loop.
				if(-collistion.contacts[i].normal == playerRot.right)
				{
					Debug.Log("right side");
					ObstacleEvent.Instance.ObstacleEventFire("SIDE", playerRot.right);
					break;
				}
				else if(-collistion.contacts[i].normal == -playerRot.right)
				{
					Debug.Log("left side");
					ObstacleEvent.Instance.ObstacleEventFire("SIDE", -playerRot.right);
					break;
				}
			}
		}
	}

	public bool IsColliderActive()
	{
		return GetComponent<Collider>().enabled;
	}

	public void DeactivateCollider()
	{
		GetComponent<Collider>().enabled = false;
	}

	public void ActivateCollider()
	{
		GetComponent<Collider>().enabled = true;
	}

}
