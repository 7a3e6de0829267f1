/*
 * Each frame, keeps a UI element over a world target by passing its position through world-camera
 * viewport coordinates into UI-camera space, then rounding it to whole local units at depth 0.
 */
using UnityEngine;

public class TargetPosition : MonoBehaviour 
{
	public Camera worldCam;
	public Camera uiCam;
	public Transform target;
	
	void Update() 
	{
		// Nothing moves while no target is assigned.
		if(target)
		{
			SetPositionHUD();
		}
	}

	void SetPositionHUD()
	{
		Vector3 screenPos = worldCam.WorldToViewportPoint(target.position);
		transform.position = uiCam.ViewportToWorldPoint(screenPos);
		
		screenPos = transform.localPosition;
		
		screenPos.x = Mathf.RoundToInt(screenPos.x);
		screenPos.y = Mathf.RoundToInt(screenPos.y);
		screenPos.z = 0f;
		
		transform.localPosition = screenPos;
	}
}
