/*
 * Keeps an animator frozen until the player enters an extended trigger, then starts it and sets
 * its "Drop" flag with a sound.
 */
using UnityEngine;

public class DropAnim : MonoBehaviour {
	public Animator anim;
	public float checkDistance = 20.0f;

	void Awake () {
	
	}

	void Start () {
		BoxCollider col = GetComponent<BoxCollider>();
		Vector3 ols = col.size;
		// Stretches the collider's depth to twice checkDistance (20 gives 40). Start needs a
		// BoxCollider to be present.
		ols.Set(col.size.x, col.size.y, checkDistance * 2.0f);
		col.size = ols;
		anim.speed = 0.0f;
	}
	
	void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Player")) 
		{
			var playerConrol = other.gameObject.transform.root.GetComponent<PlayerController> ();
			if(playerConrol)
			{
				anim.speed = 1.0f;
				anim.SetBool("Drop", true);

				SoundPlayer.Instance.PlaySound("ingame_obstacle_effect_02", 1.0f, transform.position, 0);
			}
		}
	}

	void Update () {
	}
}
