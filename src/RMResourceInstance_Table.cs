using UnityEngine;

public class RMResourceInstance_Table : RMResourceInstance
{

	// Use this for initialization
	public RMResourceInstance_Table()
	{
		_type	= RMResourceInstance.EType.TABLE;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
