using UnityEngine;

/// <summary>
/// A sound's settings, on its prefab under Sound/Config: the volume it plays at (0 to 1), before
/// the player's music or effects volume.
/// </summary>
public class Configure_Sound : MonoBehaviour
{
	public float Volume = 1f;
}
