// The prefabs, as the host gives them to Resources.Load: for each path that the game loads, a placeholder
// object with the project's components that the path's prefab holds. Each area's list is a static
// method named Prefab_<Area>(path, type) in host/Prefabs.*.cs; the first that knows the path answers.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Prefabs
{
	public static UnityEngine.Object Build(string path, Type type)
	{
		foreach (MethodInfo m in typeof(Prefabs).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
		{
			if (!m.Name.StartsWith("Prefab_"))
				continue;
			UnityEngine.Object o = (UnityEngine.Object)m.Invoke(null, new object[] { path, type });
			if (o != null)
				return o;
		}
		return null;
	}
}
