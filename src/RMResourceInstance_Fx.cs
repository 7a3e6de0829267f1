using UnityEngine;

public class RMResourceInstance_Fx : RMResourceInstance
{

	// Use this for initialization
	public RMResourceInstance_Fx()
	{
		_type	= RMResourceInstance.EType.FX;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
