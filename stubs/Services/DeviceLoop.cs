// Stand-in for the device's native side: the services' answers arrive on later frames, run from a hidden object's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

// The hidden object that the service stand-ins post their answers to; made again after a scene reset.
internal sealed class DeviceLoop : MonoBehaviour
{
	static DeviceLoop s_Instance;

	readonly List<KeyValuePair<int, Action>> m_Answers = new List<KeyValuePair<int, Action>>();

	// Runs the answer on the frame loop, frames later (at least the next frame).
	public static void Post(Action answer, int frames = 1)
	{
		if (s_Instance == null)
		{
			GameObject go = new GameObject("[device]");
			go.hideFlags = HideFlags.HideAndDontSave;
			DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<DeviceLoop>();
		}
		s_Instance.m_Answers.Add(new KeyValuePair<int, Action>(Time.frameCount + Math.Max(1, frames), answer));
	}

	void Update()
	{
		foreach (KeyValuePair<int, Action> a in m_Answers.ToArray())
		{
			if (Time.frameCount < a.Key)
				continue;
			m_Answers.Remove(a);
			a.Value();
		}
	}
}
