using UnityEngine;

public class RMResourceInstance_Char : RMResourceInstance {

	// Use this for initialization
	public RMResourceInstance_Char()
	{
		_type	= RMResourceInstance.EType.CHAR;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
