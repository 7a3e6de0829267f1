/*
 * Marks the item as a Trigger, does nothing per frame, and swaps its mesh collider for a trigger
 * box.
 */
using UnityEngine;

public class RMItem_Trigger : RMItem 
{
	public RMItem_Trigger()
	{
		
	}

	public override void Start()
	{
		// base.Start runs first, so any _Type it sets is overwritten with Trigger.
		base.Start();	
		_Type = EType.Trigger;
	}
	
	public override void Update () 
	{
	}
	
	public override void setupCollider()
	{
		MeshCollider meshCollider = GetComponent<MeshCollider>();
		if (meshCollider)
		{
			DestroyObject(meshCollider);
		}
		
		if (this.GetComponent<BoxCollider>() == null)
		{
			BoxCollider collider = this.gameObject.AddComponent<BoxCollider>();		
			collider.isTrigger = true;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
	}
}
