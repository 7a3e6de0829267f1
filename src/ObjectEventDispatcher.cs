using System;
using System.Collections.Generic;

/// <summary>
/// What a data listener receives: the payload that was dispatched with the event.
/// </summary>
public class CEvent
{
	public object data;

	public CEvent(object data)
	{
		this.data = data;
	}
}

/// <summary>
/// Keeps listeners by event name or id. A dispatch calls the plain listeners of that event and hands
/// the data listeners a CEvent; each handler is held once and removed by the same delegate.
/// </summary>
public class ObjectEventDispatcher : IDispatcher
{
	private Dictionary<object, List<Delegate>> m_Listeners = new Dictionary<object, List<Delegate>>();

	private void Add(object key, Delegate handler)
	{
		List<Delegate> list;
		if (!m_Listeners.TryGetValue(key, out list))
		{
			list = new List<Delegate>();
			m_Listeners.Add(key, list);
		}
		if (handler != null && !list.Contains(handler))
		{
			list.Add(handler);
		}
	}

	private void Remove(object key, Delegate handler)
	{
		List<Delegate> list;
		if (m_Listeners.TryGetValue(key, out list))
		{
			list.Remove(handler);
		}
	}

	private void Fire(object key, object data)
	{
		List<Delegate> list;
		if (!m_Listeners.TryGetValue(key, out list))
		{
			return;
		}
		// A copy, so a handler may add or remove listeners while the event runs.
		foreach (Delegate handler in list.ToArray())
		{
			if (handler is DataEventHandlerFunction)
			{
				((DataEventHandlerFunction)handler)(new CEvent(data));
			}
			else
			{
				((EventHandlerFunction)handler)();
			}
		}
	}

	public void addEventListener(string eventName, EventHandlerFunction handler) { Add(eventName, handler); }

	public void addEventListener(int eventID, EventHandlerFunction handler) { Add(eventID, handler); }

	public void addEventListener(string eventName, DataEventHandlerFunction handler) { Add(eventName, handler); }

	public void addEventListener(int eventID, DataEventHandlerFunction handler) { Add(eventID, handler); }

	public void removeEventListener(string eventName, EventHandlerFunction handler) { Remove(eventName, handler); }

	public void removeEventListener(int eventID, EventHandlerFunction handler) { Remove(eventID, handler); }

	public void removeEventListener(string eventName, DataEventHandlerFunction handler) { Remove(eventName, handler); }

	public void removeEventListener(int eventID, DataEventHandlerFunction handler) { Remove(eventID, handler); }

	public void dispatchEvent(int eventID) { Fire(eventID, null); }

	public void dispatchEvent(int eventID, object data) { Fire(eventID, data); }

	public void dispatchEvent(string eventName) { Fire(eventName, null); }

	public void dispatchEvent(string eventName, object data) { Fire(eventName, data); }

	public void dispatch(int eventID) { Fire(eventID, null); }

	public void dispatch(int eventID, object data) { Fire(eventID, data); }

	public void dispatch(string eventName) { Fire(eventName, null); }

	public void dispatch(string eventName, object data) { Fire(eventName, data); }

	public void clearEvents()
	{
		m_Listeners.Clear();
	}
}
