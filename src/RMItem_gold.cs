/*
 * A coin: Start marks it as Gold. Any collider that enters its trigger hides it, plays the pickup
 * sound, adds 1 money and destroys it.
 */
using UnityEngine;

public class RMItem_gold : RMItem 
{
    public bool _isFlying;

	public override void Start()
	{
		_Type = EType.Gold;
	}

	public override void Update () 
	{
	}

	/// <summary>
	/// No check is made on what entered, so any collider that reaches the trigger collects the
	/// coin.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		GetComponent<MeshRenderer>().enabled = false;
        SoundPlayer.Instance.PlaySound("ingame_gold_effect_01", 1.0f, transform.position, 0);
        InGameManager.instance.GainMoney(1);
        GameObject.Destroy(gameObject);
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
}
