// The mission kinds' pooled prefabs: the treasure chest (an item pickup) and the gourd set ("item_bak":
// three gourds, each with its balls that a sliding runner kicks at it). Blank art.
using System;
using UnityEngine;

public static partial class Prefabs
{
	static UnityEngine.Object Prefab_Missions(string path, Type type)
	{
		switch (path)
		{
		case "treasurechestObj3d":
			return Pickup(path);
		case "item_bak":
			return Gourds(path);
		}
		return null;
	}

	// A pickup on the road: a trigger box that the runner's front collider runs into.
	static GameObject Pickup(string name)
	{
		GameObject go = Runtime.NewAsset(name);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1.5f, 2f, 1f);
		go.AddComponent<RMItem_Item>();
		return go;
	}

	// A gourd set, placed 2 m under its trigger: its three gourds stand beside the road, and the
	// three groups of four balls (one shown at a time) lie in the middle lane; a ball kicked by a
	// slide breaks its gourd.
	static GameObject Gourds(string name)
	{
		GameObject root = Runtime.NewAsset(name);
		RMItem_GourdManager manager = root.AddComponent<RMItem_GourdManager>();
		manager.m_objGourd = new RMItem_GourdItem[3];
		RMItem_AttackGourd[][] balls = new RMItem_AttackGourd[3][];
		for (int g = 0; g < 3; g++)
		{
			GameObject gourd = New("Gourd" + g, root.transform);
			gourd.transform.localPosition = new Vector3(4f, 2f, g * 2f);
			gourd.AddComponent<Animation>();
			RMItem_GourdItem item = gourd.AddComponent<RMItem_GourdItem>();
			item.m_Manager = manager;
			item.m_ArrayIndex = g;
			item.ProgressBar = New("ProgressBar", gourd.transform);
			item.ProgressSp = New("ProgressSp", item.ProgressBar.transform).AddComponent<UISprite>();
			item.RemainHPLbl = New("RemainHPLbl", item.ProgressBar.transform).AddComponent<UILabel>();
			manager.m_objGourd[g] = item;
			balls[g] = new RMItem_AttackGourd[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject ball = New("Ball" + g + "_" + i, root.transform);
				ball.transform.localPosition = new Vector3(0f, 2f, 0f);
				BoxCollider box = ball.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.center = new Vector3(0f, 0.5f, 0f);
				box.size = new Vector3(1.5f, 1f, 1f);
				ball.AddComponent<Animation>();
				RMItem_AttackGourd a = ball.AddComponent<RMItem_AttackGourd>();
				a.m_DamageRate = 100f;
				a.m_ArrayIndex = g;
				balls[g][i] = a;
			}
		}
		manager.m_objAttack1 = balls[0];
		manager.m_objAttack2 = balls[1];
		manager.m_objAttack3 = balls[2];
		return root;
	}
}
