// Stand-in for the iTween script kit: MoveTo along a path, MoveBy, MoveUpdate and Stop, each move run by an added iTween component on the frame loop, and iTweenPath, a named list of nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInCubic, easeOutExpo, linear }

	public enum LoopType { none, loop, pingPong }

	Hashtable m_Args;

	Vector3[] m_Path;

	bool m_Local;

	float m_Time;

	float m_Delay;

	float m_Elapsed;

	EaseType m_Ease;

	LoopType m_Loop;

	bool m_Begun;

	bool m_Stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// Moves along "path" (Vector3[]); with "movetopath" (default true) it first goes from where it is to the path's start.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		List<Vector3> points = new List<Vector3>();
		if (!args.Contains("movetopath") || (bool)args["movetopath"])
			points.Add(local ? target.transform.localPosition : target.transform.position);
		points.AddRange((Vector3[])args["path"]);
		Launch(target, args, points.ToArray(), local);
	}

	// Moves by "amount", in the object's own axes.
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.position;
		Vector3 to = from + target.transform.TransformDirection((Vector3)args["amount"]);
		Launch(target, args, new Vector3[] { from, to }, false);
	}

	// Called each frame: turns the object toward "looktarget" (a point or a Transform), fully when "looktime" is 0.
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		object look = args["looktarget"];
		if (look == null)
			return;
		Vector3 point = look is Transform ? ((Transform)look).position : (Vector3)look;
		float lookTime = Float(args, "looktime", 0f);
		Quaternion to = Quaternion.LookRotation(point - target.transform.position);
		target.transform.rotation = lookTime > 0f ? Quaternion.Slerp(target.transform.rotation, to, Time.deltaTime / lookTime) : to;
	}

	// Stops every running tween.
	public static void Stop()
	{
		foreach (iTween t in FindObjectsOfType<iTween>())
			t.Halt();
	}

	// Stops the tweens that the object runs.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			t.Halt();
	}

	static void Launch(GameObject target, Hashtable args, Vector3[] path, bool local)
	{
		// A new move replaces the one the object is running.
		foreach (iTween old in target.GetComponents<iTween>())
			old.Halt();
		iTween t = target.AddComponent<iTween>();
		t.m_Args = args;
		t.m_Path = path;
		t.m_Local = local;
		t.m_Time = Float(args, "time", 1f);
		float speed = Float(args, "speed", 0f);
		if (speed > 0f)
			t.m_Time = Length(path) / speed;
		t.m_Delay = Float(args, "delay", 0f);
		t.m_Ease = (EaseType)Parse(typeof(EaseType), args["easetype"], EaseType.easeOutExpo);
		t.m_Loop = (LoopType)Parse(typeof(LoopType), args["looptype"], LoopType.none);
	}

	static float Float(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	static object Parse(Type type, object value, object fallback)
	{
		if (value == null)
			return fallback;
		if (value is string)
			return Enum.Parse(type, (string)value, true);
		return value;
	}

	void Halt()
	{
		m_Stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (m_Stopped)
			return;
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed < m_Delay)
			return;
		if (!m_Begun)
		{
			m_Begun = true;
			Callback("onstart");
			if (m_Stopped)
				return;
		}
		float t = m_Time > 0f ? Mathf.Clamp01((m_Elapsed - m_Delay) / m_Time) : 1f;
		Vector3 point = PointOnPath(m_Path, Ease(t));
		if (m_Local)
			transform.localPosition = point;
		else
			transform.position = point;
		if (t < 1f)
			return;
		if (m_Loop == LoopType.none)
		{
			Halt();
			Callback("oncomplete");
			return;
		}
		m_Elapsed -= m_Time;
		if (m_Loop == LoopType.pingPong)
			Array.Reverse(m_Path);
	}

	float Ease(float t)
	{
		switch (m_Ease)
		{
			case EaseType.easeInCubic:
				return t * t * t;
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
		return t;
	}

	// Sends the message named by key ("onstart", "oncomplete") to key+"target" (default this object) with key+"params".
	void Callback(string key)
	{
		string method = m_Args[key] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject target = m_Args[key + "target"] as GameObject;
		if (target == null)
			target = gameObject;
		target.SendMessage(method, m_Args[key + "params"], SendMessageOptions.DontRequireReceiver);
	}

	static float Length(Vector3[] path)
	{
		float length = 0f;
		for (int i = 1; i < path.Length; i++)
			length += Vector3.Distance(path[i - 1], path[i]);
		return length;
	}

	// The point at fraction p of the path's length, straight between nodes.
	static Vector3 PointOnPath(Vector3[] path, float p)
	{
		float d = p * Length(path);
		for (int i = 1; i < path.Length; i++)
		{
			float segment = Vector3.Distance(path[i - 1], path[i]);
			if (d <= segment || i == path.Length - 1)
				return Vector3.Lerp(path[i - 1], path[i], segment > 0f ? d / segment : 1f);
			d -= segment;
		}
		return path[path.Length - 1];
	}
}

// A camera move set on an object: its nodes and the move's settings, played by CameraCinematic.
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";

	public List<Vector3> nodes = new List<Vector3>();

	public GameObject targetObj;

	public GameObject lookAtObj;

	public float _time = 1f;

	public float _speed;

	public float _delay;

	public iTween.EaseType _easetype = iTween.EaseType.easeOutExpo;

	public iTween.LoopType _looptype = iTween.LoopType.none;
}
