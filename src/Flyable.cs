using UnityEngine;

/// <summary>
/// Put on a coin by a magnet: the coin flies, ever faster, to _Owner until the owner's pickup
/// takes it.
/// </summary>
public class Flyable : MonoBehaviour
{
	public GameObject _Owner;

	private float _speed = 10f;

	void Update()
	{
		if (_Owner == null || InGameManager.instance.IsGamePaused())
		{
			return;
		}

		_speed += 40f * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, _Owner.transform.position, _speed * Time.deltaTime);
	}
}
