using UnityEngine;

/// <summary>
/// Marks a runner's front collider, the part that hits obstacles and other runners; Player is the
/// runner's root object, which holds its RunPlayer.
/// </summary>
public class FrontCollider : MonoBehaviour
{
	public GameObject Player;

	void Awake()
	{
		if (Player == null)
		{
			Player = transform.root.gameObject;
		}
	}
}
