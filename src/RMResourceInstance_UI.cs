using UnityEngine;

public class RMResourceInstance_UI : RMResourceInstance
{

	// Use this for initialization
	public RMResourceInstance_UI()
	{
		_type	= RMResourceInstance.EType.UI;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
