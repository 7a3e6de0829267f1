/*
 * Bobs its object up and down around its starting position in a sine wave of amplitude yOffset.
 */
using UnityEngine;

public class YAnimator : MonoBehaviour 
{
	public float			passedTime;

	public float			yOffset;
	public float			speed;

	Vector3					normalPosition;
	void Start () 
	{
		// The center of the motion, captured once.
		normalPosition	= transform.position;
	}
	
	void Update () 
	{
		passedTime	+= Time.deltaTime * speed;

		transform.position	= normalPosition + (Vector3.up * yOffset * Mathf.Sin( passedTime ));
	}
}
