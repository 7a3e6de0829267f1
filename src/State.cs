using UnityEngine;

/// <summary>
/// A state of a component's state machine; owner is the component it runs on.
/// </summary>
public abstract class State<T> where T : MonoBehaviour
{
	public T owner;
}
