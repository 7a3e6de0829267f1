/*
 * Passes every trigger entry on this object to the OnSensored callback, if one is subscribed.
 */
using UnityEngine;

public class RMItemSensor : MonoBehaviour {

	public delegate void onSensored();
	public onSensored OnSensored;

	private void OnTriggerEnter(Collider col)
	{
		if (OnSensored != null)
			OnSensored();
	}

	private void OnCollisionEnter(Collision col)
	{
		if (this.OnSensored != null)
		{
		}
	}
}
