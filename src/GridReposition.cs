/*
 * Forces the attached UIGrid to lay out its children again each time this object is enabled.
 */
using UnityEngine;

public class GridReposition : MonoBehaviour {
	void OnEnable() {
		gameObject.GetComponent<UIGrid>().repositionNow = true;
		gameObject.GetComponent<UIGrid>().Reposition();
	}
}
