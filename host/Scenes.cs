// The scenes, as the host builds them: for each scene name, the few lines that create its objects and
// add the project's components to them (the engine's scene files are not written).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>
	{
	};

	public static bool Build(string name)
	{
		Action build;
		if (!s_Scenes.TryGetValue(name, out build))
			return false;
		build();
		return true;
	}

	// An object with the project's component on it, its serialised fields given placeholders as a scene
	// would give them.
	public static T Add<T>(GameObject go) where T : Component
	{
		go.SetActive(false);
		T c = go.AddComponent<T>();
		Cloner.Placeholders(c);
		go.SetActive(true);
		return c;
	}
}
