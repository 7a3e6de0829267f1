// Stand-in for the AmplifyMotion kit: the camera's motion blur effect, holding the settings that the run changes (no image is drawn here).
using UnityEngine;

public class AmplifyMotionEffect : MonoBehaviour
{
	public int QualitySteps = 1;

	public float MotionScale = 3f;

	public float MaxVelocity = 10f;
}
