/*
 * When a collider tagged Player enters, and its root has a PlayerController, this sends a
 * ColliderMessage carrying the side flag and obstacle type through ObstacleEvent.
 */
using UnityEngine;

public class ObsSideCollider : MonoBehaviour {

	public bool isLeft;
	public ObstaclesType obsType;


	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player")) 
		{ 			
			if(!other.gameObject.transform.root.GetComponent<PlayerController>())
				return;
			
			PlayerController playerController = other.gameObject.transform.root.GetComponent<PlayerController>();
			ColliderMessage ColMessage;
			ColMessage = new ColliderMessage();
			ColMessage.message = isLeft;
			ColMessage.type = obsType;

			Debug.Log("사이드"+ isLeft + obsType.ToString());
			// The literal id equals ObsEvent.PC.
			ObstacleEvent.Instance.ObstacleEventFirePC("PLAYER", ColMessage);
		}
	}
}
