// The prefabs, as the host gives them to Resources.Load: for each path that a job needs, a placeholder
// object with the project's components that the path's prefab holds.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs
{
	public static UnityEngine.Object Build(string path, Type type)
	{
		return null;
	}
}
