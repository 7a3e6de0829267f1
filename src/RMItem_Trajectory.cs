/*
 * Forwards every trigger entry to the OnCollision delegate when one is set, and initItem hangs a
 * pooled item model under this object.
 */
using UnityEngine;
using PathologicalGames;

public class RMItem_Trajectory : MonoBehaviour {
	public delegate void onCollsion(GameObject obj);
	public onCollsion OnCollision;

	void OnCollisionEnter(Collision collision)
	{

	}

	void OnCollisionExit(Collision collision)
	{
		
	}

	void OnTriggerEnter(Collider other)
	{
		if(OnCollision != null)
		{
			OnCollision(other.gameObject);
		}
	}

	void OnTriggerExit(Collider other)
	{
	}

	/// <summary>
	/// Spawns the prefab named strItem from the "Items" pool at the origin and reparents it here at
	/// triple scale. Only the spawned root is moved to the "Lod" layer; its children keep their
	/// layers.
	/// </summary>
	public void initItem (string strItem)
	{
		SpawnPool spawnPool = PoolManager.Pools["Items"];

		//Item
		Transform item = spawnPool.Spawn(spawnPool.prefabs[strItem], Vector3.zero, Quaternion.identity);
		item.gameObject.SetActive(true);
		item.gameObject.layer = LayerMask.NameToLayer("Lod");
		item.parent = this.gameObject.transform;
		item.localScale = new Vector3(3, 3, 3);
	}
}
