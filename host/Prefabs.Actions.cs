// The run's action prefabs: the pooled pickups that a custom trigger lays on the road (the magnet,
// the running shoes), the items a runner uses (the banana peel it drops, the hammer drone that flies
// to its target and strikes, the shutter drone that sets a barrier before its target) and the
// runners' animations that send events. Blank art.
using System;
using UnityEngine;

public static partial class Prefabs
{
	static UnityEngine.Object Prefab_Actions(string path, Type type)
	{
		switch (path)
		{
		case "Magnet":
		case "Runningshoes":
			return Pickup(path);
		case "Banana":
			return Banana();
		case "ItemHammer":
			return Hammer();
		case "ItemShutter":
			return Shutter();
		}
		return null;
	}

	// A runner model's animations that send events: the attack's hit lands 0.3 s into the swing.
	static RuntimeAnimatorController Moves()
	{
		AnimationClip attack = new AnimationClip { name = "Attack", length = 0.6f };
		attack.AddEvent(new AnimationEvent { time = 0.3f, functionName = "Hit" });
		return new RuntimeAnimatorController { animationClips = new[] { attack } };
	}

	// A peel that a runner's front collider runs into; the rigidbody takes the knock-away force.
	static GameObject Banana()
	{
		GameObject go = Runtime.NewAsset("Banana");
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.center = new Vector3(0f, 0.5f, 0f);
		sphere.radius = 0.5f;
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<RMSkill_Banana>();
		return go;
	}

	// Clips of a legacy animation, each with its length and its events (name, time).
	static Animation Clips(GameObject go, params object[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		anim.playAutomatically = false;
		for (int i = 0; i < clips.Length; i += 2)
			anim.AddClip((AnimationClip)clips[i + 1], (string)clips[i]);
		return anim;
	}

	static AnimationClip Clip(float length, string evt = null, float time = 0f)
	{
		AnimationClip clip = new AnimationClip { length = length };
		if (evt != null)
			clip.AddEvent(new AnimationEvent { time = time, functionName = evt });
		return clip;
	}

	// The hammer drone: the shot flies it out (1 s), then the swing over the target strikes halfway.
	static GameObject Hammer()
	{
		GameObject root = Runtime.NewAsset("ItemHammer");
		GameObject drone = New("Drone", root.transform);
		Clips(drone, "DroneShotLong", Clip(1f), "DroneAttackH", Clip(1f, "Attack", 0.5f));
		New("Dummy_Arm02", New("Bone_Body", New("Root", drone.transform).transform).transform);
		drone.AddComponent<RMSKill_Hammer>();
		return root;
	}

	// The shutter drone: the box (a zone a lane wide) with the drop, start, loop and end clips, and
	// the barrier inside it that stops a runner.
	static GameObject Shutter()
	{
		GameObject root = Runtime.NewAsset("ItemShutter");
		BoxCollider zone = root.AddComponent<BoxCollider>();
		zone.isTrigger = true;
		zone.center = new Vector3(0f, 1.5f, -1f);
		zone.size = new Vector3(LaneWidth, 3f, 3f);
		Clips(root, "DroneShotLong", Clip(1f), "Start", Clip(0.5f, "playSound_Start"), "Loop", Clip(1f), "End", Clip(0.5f));
		RMSKill_ShutterBox box = root.AddComponent<RMSKill_ShutterBox>();
		box.m_EffectRoot = New("Effect", root.transform);
		GameObject barrier = New("Shutter", New("Drone", root.transform).transform);
		BoxCollider wall = barrier.AddComponent<BoxCollider>();
		wall.isTrigger = true;
		wall.center = new Vector3(0f, 1.5f, 0f);
		wall.size = new Vector3(LaneWidth, 3f, 0.5f);
		barrier.AddComponent<RMSKill_Shutter>();
		return root;
	}
}
