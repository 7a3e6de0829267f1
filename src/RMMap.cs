using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One map loaded by RMMapManager. When the run leaves it for another (the boss arena), the
/// runners' places on it are kept, so that coming back puts them where they were.
/// </summary>
public class RMMap
{
	public RoadMap Map;

	private List<RunPlayer> _runners = new List<RunPlayer>();
	private List<Vector3> _positions = new List<Vector3>();

	public void saveSnapShot()
	{
		_runners.Clear();
		_positions.Clear();
		foreach (RunPlayer p in InGameManager.instance.m_Players)
		{
			if (p != null)
			{
				_runners.Add(p);
				_positions.Add(p.CharactorPos.position);
			}
		}
	}

	/// <summary>
	/// Puts each runner still alive back on its place; setPosition finds its road unit there.
	/// </summary>
	public void restoreSnapShot()
	{
		for (int i = 0; i < _runners.Count; i++)
		{
			if (_runners[i] != null)
			{
				_runners[i].setPosition(_positions[i]);
			}
		}
	}
}
