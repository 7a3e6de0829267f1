using System.Collections;
using UnityEngine;

/// <summary>
/// A coroutine that runs apart from the object that started it, on one hidden runner that lives
/// across scenes; kill stops it where it stands.
/// </summary>
public class Job
{
	private class JobRunner : MonoBehaviour
	{
	}

	private static JobRunner s_Runner;

	private IEnumerator m_Routine;
	private Coroutine m_Coroutine;

	public Job(IEnumerator routine, bool start)
	{
		m_Routine = routine;
		if (start)
		{
			Start();
		}
	}

	private void Start()
	{
		// The runner is made again when it was destroyed (a new start of the player).
		if (s_Runner == null)
		{
			GameObject go = new GameObject("JobRunner");
			go.hideFlags = HideFlags.HideAndDontSave;
			Object.DontDestroyOnLoad(go);
			s_Runner = go.AddComponent<JobRunner>();
		}
		m_Coroutine = s_Runner.StartCoroutine(m_Routine);
	}

	public void kill()
	{
		if (m_Coroutine != null && s_Runner != null)
		{
			s_Runner.StopCoroutine(m_Coroutine);
		}
		m_Coroutine = null;
	}
}
