/*
 * Counts down a physics gourd's HP on each collision. It spawns a power effect every time. When HP
 * reaches zero it releases the hinge, nudges the rigidbody and reports the colliding object
 * through OnHPZero.
 */
using UnityEngine;

public class RMItem_Gourd : MonoBehaviour {

	public delegate void onHPZero(GameObject obj);
	public onHPZero OnHPZero;

	public HingeJoint _connector;
	private float _hp = 30.0f;

	private void OnCollisionEnter(Collision collision){
		// After HP hits zero, later collisions are ignored, so OnHPZero fires once.
		if(_hp <= 0) return;
		hpDecrease(30.0f, _hp, 10.0f);
		// Each collision costs 10 HP, so the starting 30 runs out on the third hit.
		_hp -= 10;
		StartCoroutine(Util.IEffectSpawner("EFX_Power", transform.position, Quaternion.identity, 1.0f));
		if(_hp <= 0){
			if(_connector){
				// A break force of zero lets the hinge break, and the small push starts the gourd
				// moving.
				_connector.breakForce = 0;
				gameObject.GetComponent<Rigidbody>().AddForce(Vector3.one);
			}
			if(OnHPZero != null){
				OnHPZero(collision.gameObject);
			}
		}
	}

	private void OnCollisionExit(Collision collision){
	}

	private void OnTriggerEnter(Collider other){
	}

	private void OnTriggerExit(Collider other){
	}

	private void hpDecrease(float maxHp, float curHp, float damage)
	{
	}
}
