/*
 * Holds inspector references to an obstacle's damage, pass and side colliders.
 */
using UnityEngine;

public class ObstacleCheck : MonoBehaviour {
	public Collider DamageCollider;
	public Collider PassCollider;
	public Collider LeftSideCollider;
	public Collider RightCollider;

	void Start () {
	
	}
	
	
	void Update () {
	}
	


}
