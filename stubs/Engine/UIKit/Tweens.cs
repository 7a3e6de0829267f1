// Stand-in for the game's UI kit: tweens (position, scale, rotation, alpha) run over their duration each frame.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Style style = Style.Once;

	public float delay;

	public float duration = 1f;

	public bool ignoreTimeScale = true;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[System.NonSerialized]
	bool m_Begun;

	[System.NonSerialized]
	float m_StartTime;

	[System.NonSerialized]
	float m_Factor;

	[System.NonSerialized]
	float m_Direction = 1f;

	// Sets the target to the value at this point (0 = from, 1 = to).
	protected abstract void OnUpdate(float factor);

	void Update()
	{
		float now = ignoreTimeScale ? Time.unscaledTime : Time.time;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!m_Begun)
		{
			m_Begun = true;
			m_StartTime = now + delay;
		}
		if (now < m_StartTime)
			return;
		m_Factor += duration > 0f ? m_Direction * dt / duration : m_Direction;
		if (style == Style.Loop && (m_Factor > 1f || m_Factor < 0f))
			m_Factor -= Mathf.Floor(m_Factor);
		else if (style == Style.PingPong && (m_Factor > 1f || m_Factor < 0f))
		{
			m_Factor = m_Factor > 1f ? 2f - m_Factor : -m_Factor;
			m_Factor = Mathf.Clamp01(m_Factor);
			m_Direction = -m_Direction;
		}
		else if (style == Style.Once && (m_Direction > 0f ? m_Factor >= 1f : m_Factor <= 0f))
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			OnUpdate(m_Factor);
			enabled = false;
			UITweener was = current;
			current = this;
			EventDelegate.Execute(onFinished);
			current = was;
			return;
		}
		OnUpdate(m_Factor);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		// Unlike the UI kit's Play, which also starts the delay over when the tween was off and
		// runs one step at once, this only sets the direction and enables the tween; nothing moves
		// until the next Update.
		m_Direction = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the current direction, shown at once; plays again when enabled.
	public void ResetToBeginning()
	{
		m_Begun = false;
		m_Factor = m_Direction < 0f ? 1f : 0f;
		OnUpdate(m_Factor);
	}

	// The tween on go (added if missing), restarted forward over duration.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		// A duration of 0 or less is not applied at once here, unlike the UI kit's Begin; only
		// TweenAlpha.Begin jumps straight to the end.
		T tween = go.GetComponent<T>();
		if (tween == null)
			tween = go.AddComponent<T>();
		tween.style = Style.Once;
		tween.duration = duration;
		tween.m_Direction = 1f;
		tween.m_Begun = false;
		tween.m_Factor = 0f;
		tween.enabled = true;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;

	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;

	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

// from and to are Euler angles.
public class TweenRotation : UITweener
{
	public Vector3 from;

	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}
}

// Fades the widget or panel on its object.
public class TweenAlpha : UITweener
{
	public float from = 1f;

	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null)
			rect.alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UIRect rect = go.GetComponent<UIRect>();
		tween.from = rect != null ? rect.alpha : 1f;
		tween.to = alpha;
		if (duration <= 0f)
		{
			tween.OnUpdate(1f);
			tween.enabled = false;
		}
		return tween;
	}
}
