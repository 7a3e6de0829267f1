/*
 * A single shared dispatcher for obstacle events. Each Fire method passes its id, and its message
 * if given, unchanged to the inherited dispatch.
 */
using UnityEngine;

public class ObstacleEvent : ObjectEventDispatcher {
	/// <summary>
	/// The private constructor and eagerly created static instance keep one dispatcher, so senders
	/// and listeners meet on the same object.
	/// </summary>
	private ObstacleEvent () {}
	private static ObstacleEvent instance = new ObstacleEvent();
	public static ObstacleEvent Instance {
		get {
			return instance;            
		}
	}

	public void ObstacleEventFire(string id, object message) {
		this.dispatch(id, message);
	}
	public void ObstacleEventFirePC(string id, object message) {
		this.dispatch(id, message);
	}
	public void ObstacleEventFireNPC(string id, object message) {
		this.dispatch(id, message);
	}
	public void TriggerEventFirePC(string id, object message) {
		this.dispatch(id, message);
	}
	public void TriggerEventFireNPC(string id, object message) {
		this.dispatch(id, message);
	}
	public void ObstacleEventFire(string id) {
		this.dispatch(id);
	}
}
