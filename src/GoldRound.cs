using UnityEngine;

/// <summary>
/// Holds a road piece's coin-ring prefabs and places the rings that the map file lists for it.
/// </summary>
public class GoldRound : MonoBehaviour
{
	public GameObject[] found_asset;

	/// <summary>
	/// type indexes found_asset; pos and rot are used as saved, in map space.
	/// </summary>
	public void CreateGoldRound(int type, Vector3 pos, Vector3 rot, string name)
	{
		GameObject round = Instantiate(found_asset[type], pos, Quaternion.Euler(rot)) as GameObject;
		round.transform.parent = transform;
		round.name = name;
	}
}
