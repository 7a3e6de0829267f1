// Stand-in for the PathologicalGames pool kit: named pools (PoolManager.Pools) that spawn copies of their prefabs and keep despawned copies for reuse.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		// The pools in the scene, by name.
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	// A pool in the scene. It registers itself under poolName, or its object's name when that is empty.
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		// What the pool spawns, by prefab name; the scene fills it.
		public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

		// Each spawned copy and the prefab it came from.
		readonly Dictionary<Transform, Transform> m_Spawned = new Dictionary<Transform, Transform>();

		// Despawned copies, kept inactive for the next Spawn of their prefab.
		readonly List<KeyValuePair<Transform, Transform>> m_Despawned = new List<KeyValuePair<Transform, Transform>>();

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName))
				poolName = name;
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool registered;
			if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == (object)this)
				PoolManager.Pools.Remove(poolName);
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity);
		}

		// An active copy of prefab under the pool's object at pos and rot: a despawned one if there is one, else a new one.
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			m_Despawned.RemoveAll(kv => kv.Value == null);
			foreach (Transform gone in new List<Transform>(m_Spawned.Keys))
				if (gone == null)
					m_Spawned.Remove(gone);
			Transform inst = null;
			int index = m_Despawned.FindIndex(kv => kv.Key == prefab);
			if (index >= 0)
			{
				inst = m_Despawned[index].Value;
				m_Despawned.RemoveAt(index);
			}
			else
				inst = Instantiate(prefab);
			inst.parent = transform;
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
			m_Spawned[inst] = prefab;
			return inst;
		}

		// Despawns the copy after the given seconds.
		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnAfter(instance, seconds));
		}

		IEnumerator DespawnAfter(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			Transform prefab;
			if (instance == null || !m_Spawned.TryGetValue(instance, out prefab))
				yield break;
			m_Spawned.Remove(instance);
			instance.gameObject.SetActive(false);
			instance.parent = transform;
			m_Despawned.Add(new KeyValuePair<Transform, Transform>(prefab, instance));
		}
	}
}
