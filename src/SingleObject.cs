/*
 * Lazy singleton base. The first instance access finds an existing T or creates a new GameObject
 * named after the type with T attached. destroy removes that object and clears the cache, so the
 * next access finds or creates one again.
 */
using UnityEngine;

public abstract class SingleObject<T> : MonoBehaviour where T : SingleObject<T> 
{
	private static T _instance = null;
	public static T instance
	{
		get
		{
			if (_instance == null )
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if(_instance == null)
					_instance = new GameObject(typeof(T).ToString(), typeof(T)).GetComponent<T>();
			}
			return _instance;
		}
	}
	
	public static  bool isInstance()
	{
		return _instance != null;
	}
	
	public static  void destroy()
	{
		if(isInstance())
			Destroy(_instance.gameObject);
		
		_instance = null;
	}
}
