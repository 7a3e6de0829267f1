/*
 * Animation controller for NPCs that binds the inherited playerController to the NPCController on
 * the same object.
 */
using UnityEngine;

public class NPCAnimation : RunPlayerAnimation 
{
	// Use this for initialization
	void Start () 
	{
		playerController = this.GetComponent<NPCController>();
	}

	public override void Init(Animator animator) 
	{
		// Init may run before Start, so the controller is fetched here as well.
		if(playerController == null)
			playerController = this.GetComponent<NPCController>();

		base.Init(animator);
	}
}
