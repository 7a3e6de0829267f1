using UnityEngine;

/// <summary>
/// Sits on a character model and plays the model's effects (local effect table ids, from the run
/// and from the model's animation events) at its runner.
/// </summary>
public class CharacterBaseData : MonoBehaviour
{
	public void playEffect(int id, RunPlayer owner)
	{
		Vector3 pos = (owner != null) ? owner.CharactorPos.position : transform.position;
		StartCoroutine(Util.IEffectSpawner(id, pos, transform.rotation));
	}
}
