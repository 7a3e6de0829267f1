using UnityEngine;

public class RMResourceInstance_Sound : RMResourceInstance
{

	// Use this for initialization
	public RMResourceInstance_Sound()
	{
		_type	= RMResourceInstance.EType.SOUND;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
