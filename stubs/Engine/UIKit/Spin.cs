// Stand-in for the game's UI kit: Spin, which turns its object while it is enabled.
using UnityEngine;

public class Spin : MonoBehaviour
{
	// Turns per second about each local axis (the aim's ring turns about z).
	public Vector3 rotationsPerSecond = new Vector3(0f, 0f, 0.1f);

	void Update()
	{
		transform.Rotate(rotationsPerSecond * (360f * Time.deltaTime));
	}
}
