/*
 * Declares YturnTrigger, a component whose trigger-enter callback does nothing.
 */
using UnityEngine;

public class YturnTrigger : MonoBehaviour
{
	void OnTriggerEnter()
	{
	}
}
