using System;
using UnityEngine;

/// <summary>
/// Fades the whole screen through a black sprite: FadeOut darkens it, FadeIn clears it again, each
/// over the given seconds, then calls its callback. A new fade replaces one still running.
/// </summary>
public class FadeEffect : MonoBehaviour
{
	public static FadeEffect instance;

	// The full-screen black sprite.
	public UISprite Black;

	float m_From;

	float m_To;

	float m_Duration;

	float m_Elapsed;

	bool m_Fading;

	Action m_OnEnd;

	void Awake()
	{
		instance = this;
		Black.alpha = 0f;
		Black.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public void FadeOut(Action onEnd, float time)
	{
		Fade(Black.gameObject.activeSelf ? Black.alpha : 0f, 1f, onEnd, time);
	}

	public void FadeIn(Action onEnd, float time)
	{
		Fade(Black.gameObject.activeSelf ? Black.alpha : 1f, 0f, onEnd, time);
	}

	void Fade(float from, float to, Action onEnd, float time)
	{
		m_From = from;
		m_To = to;
		m_Duration = time;
		m_Elapsed = 0f;
		m_OnEnd = onEnd;
		m_Fading = true;
		Black.alpha = from;
		Black.gameObject.SetActive(true);
	}

	// Screen time, so a slowed or paused game still fades.
	void Update()
	{
		if (!m_Fading)
			return;
		m_Elapsed += Time.unscaledDeltaTime;
		float t = m_Duration > 0f ? Mathf.Clamp01(m_Elapsed / m_Duration) : 1f;
		Black.alpha = Mathf.Lerp(m_From, m_To, t);
		if (t < 1f)
			return;
		m_Fading = false;
		if (m_To <= 0f)
			Black.gameObject.SetActive(false);
		// The callback may start the next fade.
		Action onEnd = m_OnEnd;
		m_OnEnd = null;
		if (onEnd != null)
			onEnd();
	}
}
