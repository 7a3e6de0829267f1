/*
 * Holds inspector-assigned references to left and right hand objects.
 */
using UnityEngine;

public class HandPos : MonoBehaviour {

	public GameObject Lefthand;
	public GameObject RightHand;
}
