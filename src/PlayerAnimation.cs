/*
 * Finds the sibling PlayerController, then on Init passes the animator to the base and calls
 * Standing.
 */
using UnityEngine;

public class PlayerAnimation : RunPlayerAnimation {

	// Use this for initialization
	void Start () {
		playerController = GetComponent<PlayerController> ();
	}

	public override void Init(Animator animator)
	{
		// Init may be called before Start has run, so the controller is fetched here if still
		// unset.
		if(playerController==null)
		{
			playerController = GetComponent<PlayerController> ();
		}
		base.Init (animator);
		Standing();
	}
}
