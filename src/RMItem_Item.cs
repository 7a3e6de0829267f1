/*
 * Turns a trigger item into a pickup that spins in place. When a Player- or NPC-tagged collider
 * enters or leaves it, the item sends OnHitItem or OnExitItem up that object's hierarchy with
 * itself as the argument.
 */
using UnityEngine;

public class RMItem_Item : RMItem {
	private bool _isRotate = true;

	// Use this for initialization
	public override void Start () {
		base.Start();
		_Type = RMItem.EType.Item;

		RotationSelf rotS = gameObject.GetComponent<RotationSelf>();
		if (rotS == null) {
			// RotationSelf is added only when missing, so it is never attached twice.
			gameObject.AddComponent<RotationSelf>();
		}
	}
	
	// Update is called once per frame
	public override void Update () {

	}

	/// <summary>
	/// Swaps any mesh collider for one trigger box collider. An existing box collider is left as it
	/// is, with its current trigger setting.
	/// </summary>
	public override void setupCollider()
	{
		MeshCollider mc = GetComponent<MeshCollider>();
		if(mc)
			GameObject.Destroy(mc);

		if(GetComponent<BoxCollider>() == null){
			BoxCollider bc = gameObject.AddComponent<BoxCollider>();
			bc.isTrigger = true;
		}

	}

	void OnTriggerEnter(Collider col){
		// Colliders whose attached rigidbody's name contains "UI" are ignored.
		if(col.attachedRigidbody.name.Contains("UI")){
			return;
		}
		if(col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("NPC")){
			col.gameObject.SendMessageUpwards("OnHitItem", this);
		}
	}

	void OnTriggerExit(Collider col){
		if(col.attachedRigidbody.name.Contains("UI")){
			return;
		}
		if(col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("NPC")){
			col.gameObject.SendMessageUpwards("OnExitItem", this);
		}
	}
}
