using UnityEngine;

public class RMResourceInstance_Map : RMResourceInstance
{

	// Use this for initialization
	public RMResourceInstance_Map()
	{
		_type	= RMResourceInstance.EType.MAP;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
