using UnityEngine;

/// <summary>
/// Scrolls the first material's main texture offset at uvAnimationRate units per second while the
/// renderer is enabled.
/// </summary>
public class RMScrollUV : MonoBehaviour {

	// with multiple materials, each material is considered a separate element,
	// so the material number has to be set. For example, if the ref material is the second
	// material of a gameObject, you would set m to 1.
	const int materialIndex = 0;
	// The texture name could vary per shader, it is the default texture name (and the only one used here).
	const string textureName = "_MainTex";

	Renderer _draw;

	public Vector2 uvAnimationRate = new Vector2( 0.0f, 0.1f );
	Vector2 uvOffset = Vector2.zero;

	void Awake() {
		_draw = gameObject.GetComponent<Renderer>();
	}

	void LateUpdate() {
		if(_draw.enabled) {
			// The offset grows without bound; with a rate of 0.1 it reaches 1.0 after ten seconds.
			uvOffset += (uvAnimationRate * Time.deltaTime);
			// Renderer.materials gives per-object material instances, so other objects sharing the
			// material are not scrolled.
			_draw.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}
	}
}
