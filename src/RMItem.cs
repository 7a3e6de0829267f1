/*
 * Base component for track items. It holds the item's category, respawn flag and sub-type, lets
 * subclasses override the lifecycle and collider setup, and passes a grab notification on to any
 * subscriber.
 */
using UnityEngine;

public class RMItem : MonoBehaviour {

	public enum EType : byte { NONE=0, Obstacle, Gold, Item, Trigger, BrowAway};
	public delegate void OnGrapItem();
	public OnGrapItem onGrapItem;

	[HideInInspector]public EType _Type;
	public bool m_Respawn = false;
	[HideInInspector]public float _sensingRange = 20f;
	public int _SubType = -1;
	public int SubType {set{_SubType = value;} get {return _SubType;}}

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public void onGrap()
	{
		// The delegate is checked first because nothing may have subscribed yet.
		if (onGrapItem != null)
			onGrapItem();
	}

	public virtual void setupCollider()
	{
	}

	/// <summary>
	/// Maps local x to a lane. Strictly inside (-0.5, 0.5) gives 0, otherwise inside (-2.5, 1.5)
	/// gives -1, and anything else gives 1. For example, x = -2 returns -1 and x = 3 returns 1.
	/// </summary>
	public int getRailNum(){
		Vector3 pos = this.gameObject.transform.localPosition;
		if(pos.x > -0.5f &&pos.x < 0.5f){
			return 0;
		} else if(pos.x > -2.5f && pos.x < 1.5f){
			return -1;
		} else {
			return 1;
		}
	}
}
