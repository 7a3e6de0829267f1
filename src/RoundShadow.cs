using UnityEngine;

/// <summary>
/// A round shadow kept apart from its runner: it stays on the ground under the character, turned
/// the way it runs, while the character jumps, and goes when the character does.
/// </summary>
public class RoundShadow : MonoBehaviour
{
	private Transform _character;

	public void SetCharacter(Transform character)
	{
		_character = character;
	}

	void LateUpdate()
	{
		if (_character == null)
		{
			Destroy(gameObject);
			return;
		}

		Vector3 pos = _character.position;
		RaycastHit hit;
		if (Physics.Linecast(pos + Vector3.up, pos + Vector3.down * 20f, out hit, 1 << LayerMask.NameToLayer("Ground")))
		{
			pos = hit.point + Vector3.up * 0.05f;
		}
		transform.position = pos;
		transform.rotation = Quaternion.Euler(0f, _character.eulerAngles.y, 0f);
	}
}
