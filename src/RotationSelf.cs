/*
 * Spins the object about its local up axis at 220 degrees per second while unpaused and visible.
 */
using UnityEngine;

public class RotationSelf : MonoBehaviour {

	void Update () {
		if(!InGameManager.instance.IsGamePaused()) {
			Renderer _renderer = GetComponent<Renderer>();
			if(_renderer && _renderer.isVisible) {
				transform.Rotate(Vector3.up * Time.smoothDeltaTime * 220);
			}
		}
	}
}
