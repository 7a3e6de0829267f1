// The lobby's prefabs: the character models that SceneMgr.getModel loads ("char/<Name>_Out"), each
// with its Animator (the lobby stage runs and idles them).
using System;
using UnityEngine;

public static partial class Prefabs
{
	static UnityEngine.Object Prefab_Main(string path, Type type)
	{
		if (!path.StartsWith("char/") || !path.EndsWith("_Out"))
			return null;
		GameObject model = Runtime.NewAsset(path.Substring(5));
		model.AddComponent<Animator>();
		return model;
	}
}
