/*
 * Assigning Timer schedules the object's destruction that many seconds later.
 */
using UnityEngine;

public class SelfDestroyer : MonoBehaviour {
	public float Timer {
		set {
			Destroy(gameObject, value);
		}
	}
}
