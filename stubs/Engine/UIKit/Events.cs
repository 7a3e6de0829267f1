// Stand-in for the game's UI kit: event delegates, buttons, event triggers, toggles and progress bars.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

// A call to make on an event: a script's method by name (as a scene wires it) or a callback set in code.
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField]
	MonoBehaviour mTarget;

	[SerializeField]
	string mMethodName;

	Callback mCallback;

	EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName))
			return;
		MethodInfo m = Messages.Find(mTarget.GetType(), mMethodName);
		if (m == null || m.GetParameters().Length > 0)
		{
			Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
			return;
		}
		try
		{
			m.Invoke(mTarget, null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	// Replaces whatever the list held with the callback.
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null)
				del.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public bool isEnabled = true;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (!enabled || !isEnabled)
			return;
		UIButton was = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = was;
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (!enabled)
			return;
		UIEventTrigger was = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = was;
	}
}

// A check box or tab: a click turns it on (or off, outside a group); turning one of a group on turns the others off.
public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> s_Enabled = new List<UIToggle>();

	public static UIToggle current;

	public int group;

	public UIWidget activeSprite;

	public bool startsActive;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized]
	bool m_Value;

	[System.NonSerialized]
	bool m_Begun;

	public bool value
	{
		get { return m_Value; }
		set { Set(value); }
	}

	void OnEnable()
	{
		s_Enabled.Add(this);
	}

	void OnDisable()
	{
		s_Enabled.Remove(this);
	}

	void Start()
	{
		m_Begun = true;
		m_Value = !startsActive;
		Set(startsActive, false);
	}

	void OnClick()
	{
		if (enabled && (group == 0 || !m_Value))
			value = !m_Value;
	}

	void Set(bool state, bool notify = true)
	{
		// Before Start the value is the starting state.
		if (!m_Begun)
			startsActive = state;
		if (m_Value == state)
			return;
		m_Value = state;
		if (state && group != 0)
			foreach (UIToggle t in s_Enabled.ToArray())
				if (t != this && t != null && t.group == group)
					t.Set(false, notify);
		if (activeSprite != null)
			activeSprite.alpha = state ? 1f : 0f;
		if (!notify)
			return;
		UIToggle was = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = was;
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField]
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar
{
}
