// The run's prefabs: the runners ("ETC/Player", "ETC/NPC") and their models ("char/<Name>"), the rivals'
// AI set-ups ("AI/<Name>" with Level_1..3, "AI/Training"), the shadow, the theme prefabs
// ("get_rid_of/map/Map<Theme>") with their road piece, obstacles, coins and triggers, and the pooled
// items and effects. Blank art; each holds the project's components that the run's code reads.
using System;
using UnityEngine;
using VacuumShaders.CurvedWorld;

public static partial class Prefabs
{
	// The distance between lanes, and a road piece's length.
	const float LaneWidth = 2f;

	const float PieceLength = 48f;

	static UnityEngine.Object Prefab_InGame(string path, Type type)
	{
		switch (path)
		{
		case "ETC/Player":
			return Runner<PlayerController>("Player", "PlayerRotation", "Player");
		case "ETC/NPC":
			return Runner<NPCController>("NPC", "NPCRotation", "NPC");
		case "AI/Training":
			return AI("Training", false);
		case "Shadow":
			return Runtime.NewAsset("Shadow").AddComponent<RoundShadow>().gameObject;
		}
		if (path.StartsWith("AI/"))
			return AI(path.Substring(3), true);
		if (path.StartsWith("get_rid_of/map/Map"))
			return Theme(path.Substring(15));
		// A run's character model, by its resource name (not the lobby's "_Out" models).
		if ((path.StartsWith("char/") || path.StartsWith("get_rid_of/char/")) && !path.EndsWith("_Out"))
		{
			GameObject model = Runtime.NewAsset(path.Substring(path.LastIndexOf('/') + 1));
			model.AddComponent<Animator>().runtimeAnimatorController = Moves();
			model.AddComponent<CharacterBaseData>();
			New("Mesh", model.transform).AddComponent<SkinnedMeshRenderer>();
			New("name", model.transform).AddComponent<MeshRenderer>();
			return model;
		}
		return null;
	}

	static GameObject New(string name, Transform parent)
	{
		GameObject go = Runtime.NewAsset(name);
		go.layer = parent.gameObject.layer;
		go.transform.SetParent(parent, false);
		return go;
	}

	// A runner: the root moves (CharactorPos), its rotation child turns along the road and holds the
	// model, the colliders and the sensing sphere, two levels below the root as the code expects.
	static GameObject Runner<T>(string name, string rotation, string tag) where T : RunPlayer
	{
		GameObject root = Runtime.NewAsset(name);
		root.layer = LayerMask.NameToLayer(tag);
		root.tag = tag;
		Rigidbody body = root.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		Transform rot = New(rotation, root.transform).transform;
		rot.tag = tag;
		GameObject mesh = New("CharactorMesh", rot);
		CapsuleCollider capsule = mesh.AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0f, 1f, 0f);
		GameObject front = New("FrontCollider", rot);
		front.tag = tag;
		BoxCollider box = front.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0f, 1f, 0.5f);
		box.size = new Vector3(1f, 1.6f, 1f);
		front.AddComponent<FrontCollider>();
		GameObject side = New("SideCollider", rot);
		side.AddComponent<BoxCollider>().enabled = false;
		side.AddComponent<SideCollider>().playerRot = rot;
		GameObject sensor = New("Recognizer", rot);
		Rigidbody sensorBody = sensor.AddComponent<Rigidbody>();
		sensorBody.isKinematic = true;
		sensorBody.useGravity = false;
		sensor.AddComponent<SphereCollider>().isTrigger = true;
		sensor.tag = "Sensor";
		New("CharactorCamTarget", rot).transform.localPosition = new Vector3(0f, 1.5f, 0f);
		GameObject aim = New("Aim", rot);
		T r = root.AddComponent<T>();
		r.CharactorPos = root.transform;
		r.CharactorRot = rot;
		r.CharactorMesh = mesh.transform;
		r.CharactorCamTarget = rot.Find("CharactorCamTarget");
		r.FrontCollider = front.transform;
		r.SideCollider = side.transform;
		r.Recognizer = sensor.AddComponent<RecogCollider>();
		r.Aim = aim.AddComponent<AimController>();
		r.Aim.Aim = New("Spin", aim.transform).AddComponent<Spin>();
		r.Aim.Aim.gameObject.SetActive(false);
		r.Aim.Right = AimPart(r.Aim.Aim.transform, "Right");
		r.Aim.Bottom = AimPart(r.Aim.Aim.transform, "Bottom");
		r.Aim.Left = AimPart(r.Aim.Aim.transform, "Left");
		r.Aim.Top = AimPart(r.Aim.Aim.transform, "Top");
		GameObject alarm = New("PassiveAlarm", rot);
		alarm.SetActive(false);
		r.m_PassiveAlarm = alarm;
		r.m_PassiveAlarmText = alarm.AddComponent<UILabel>();
		PlayerController pc = r as PlayerController;
		if (pc != null)
		{
			pc._curveController = root.AddComponent<CurvedWorld_Controller>();
			pc._Cam_1 = Camera(root.transform, "_Cam_1", pc.CharactorCamTarget);
			pc._Cam_2 = Camera(root.transform, "_Cam_2", pc.CharactorCamTarget);
			GameObject count = New("PlayerAction", rot);
			pc.PlayerAction = Part<ActionCountControllerPlayer>(count.transform, "Count");
		}
		else
		{
			GameObject count = New("Action", rot);
			r.Action = Part<ActionCountController>(count.transform, "Count");
			// A rival's root has an animator too (a slip finds its model through it).
			root.AddComponent<Animator>();
		}
		Cloner.Placeholders(r);
		return root;
	}

	// A quarter of the lock-on sight.
	static GameObject AimPart(Transform parent, string name)
	{
		GameObject go = New(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<TweenScale>().enabled = false;
		return go;
	}

	// A part of a prefab with the project's component, its fields given placeholders.
	static T Part<T>(Transform parent, string name) where T : Component
	{
		T c = New(name, parent).AddComponent<T>();
		Cloner.Placeholders(c);
		return c;
	}

	// A follow camera of the player (the main camera), looking at its target.
	static GameObject Camera(Transform parent, string name, Transform target)
	{
		GameObject go = New(name, parent);
		go.tag = "MainCamera";
		go.AddComponent<UnityEngine.Camera>();
		go.AddComponent<CurvedWorld_EagleEye>();
		go.AddComponent<CameraController>().target = target;
		return go;
	}

	// An AI set-up: the player's (one component at the root) or a rival's (Level_1..3 children).
	static GameObject AI(string name, bool levels)
	{
		GameObject root = Runtime.NewAsset(name);
		if (!levels)
		{
			root.AddComponent<AI_Character>();
			return root;
		}
		for (int i = 1; i <= 3; i++)
			New("Level_" + i, root.transform).AddComponent<AI_Character>();
		return root;
	}

	// A theme: the RoadMap with its road piece (three lanes of ground, each a RoadUnit with its
	// collider), the lists of obstacles, coins and triggers that the map data's indexes pick from,
	// and the Data and Render folders that the pieces go into.
	static GameObject Theme(string name)
	{
		GameObject root = Runtime.NewAsset(name);
		New("Data", root.transform);
		New("Render", root.transform);
		RoadMap map = root.AddComponent<RoadMap>();
		map.m_lightmapArray = new Texture2D[0];
		map.Road48Meter = Piece();
		map.Road384Meter = Piece(RoadStyle.Road384Meter, 384f);
		root.AddComponent<ObstaclesList>().m_ObstaclesList = new[] { Obstacle("Hurdle", ObstaclesType.AHurdleActionL, 1f), Obstacle("Barricade", ObstaclesType.ABarricadeMove, 3f), Obstacle("JumpDefeat", ObstaclesType.AJumpDefeat, 8f) };
		root.AddComponent<GoldsList>().m_GoldsList = new[] { Coin() };
		root.AddComponent<TriggersList>().m_TriggersList = new[] { Trigger(TriggersType.GoleTrigger), Trigger(TriggersType.StartTrigger), Trigger(TriggersType.Custom), Trigger(TriggersType.BossTrigger) };
		return root;
	}

	static GameObject Piece(RoadStyle style = RoadStyle.Road48Meter, float length = PieceLength)
	{
		GameObject piece = Runtime.NewAsset(style.ToString());
		Road road = piece.AddComponent<Road>();
		road.Roadstyle = style;
		road.EndPoint = new Vector3(0f, 0f, length);
		road.RoadRendering = new[] { Runtime.NewAsset(style + "Render") };
		Transform ways = New("Way", piece.transform).transform;
		string[] tags = { "Left", "Center", "Right" };
		for (int i = 0; i < 3; i++)
		{
			float x = (i - 1) * LaneWidth;
			GameObject lane = New(tags[i], ways);
			lane.AddComponent<RoadUnit>().points = new[] { new Vector3(x, 0f, 0f), new Vector3(x, 0f, length) };
			GameObject ground = New("Ground", lane.transform);
			ground.layer = LayerMask.NameToLayer("Ground");
			ground.tag = tags[i];
			BoxCollider box = ground.AddComponent<BoxCollider>();
			box.center = new Vector3(x, -0.5f, length / 2f);
			box.size = new Vector3(LaneWidth, 1f, length);
		}
		road.obstacles = new[] { New("Obstacles", piece.transform).AddComponent<Obstacles>() };
		road.golds = new[] { New("Golds", piece.transform).AddComponent<Golds>() };
		road.triggers = new[] { New("Triggers", piece.transform).AddComponent<Triggers>() };
		return piece;
	}

	// An obstacle on the road: a box of the given height that damages a runner's front collider.
	static GameObject Obstacle(string name, ObstaclesType type, float height)
	{
		GameObject go = Runtime.NewAsset(name);
		go.layer = LayerMask.NameToLayer("Prab");
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, height / 2f, 0f);
		box.size = new Vector3(1.6f, height, 0.5f);
		go.AddComponent<DamageCollider>().obsType = type;
		go.AddComponent<ObstacleTypeCheck>().type = type;
		return go;
	}

	// A coin (a small one: its name holds "Small").
	static GameObject Coin()
	{
		GameObject go = Runtime.NewAsset("Small 1");
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.center = new Vector3(0f, 1f, 0f);
		go.AddComponent<DestroyAlon>();
		return go;
	}

	// A trigger volume across the road.
	static GameObject Trigger(TriggersType type)
	{
		GameObject go = Runtime.NewAsset(type.ToString());
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0f, 1.5f, 0f);
		box.size = new Vector3(3f * LaneWidth, 3f, 1f);
		New("Point", go.transform);
		go.AddComponent<TriggerCheck>().triggerType = type;
		return go;
	}
}
