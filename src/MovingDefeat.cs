using UnityEngine;

/// <summary>
/// Knocks the parent barricade away when a sliding player enters this trigger, and counts the
/// knock-down once per hit.
/// </summary>
public class MovingDefeat : MonoBehaviour {
	bool defeat = false;
	Rigidbody rbody;
	PlayerController player;
	public FrontMove move;

	public void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			player = other.gameObject.transform.root.GetComponent<PlayerController>();
			// A Rigidbody is added to the parent if it has none, so the knock-back forces have a
			// body to act on.
			rbody = transform.parent.GetComponent<Rigidbody>();
			if (rbody == null)
			{
				rbody = transform.parent.gameObject.AddComponent<Rigidbody>();
			}

			if (player.bInSliding && rbody) {
				InGameManager.Record.Break_Defeating++;
				move.stop = true;
				// Stopping the move coroutine keeps it from dragging the barricade back along its
				// path while physics throws it.
				move.StopCoroutine ("MoveFromTo");
				defeat = true;
			}
		}
	}
	void FixedUpdate()
	{
		// Once defeat is set, the impulse and spin are applied on the next physics step and the
		// flag is cleared.
		if (defeat) {
			defeat = false;
			rbody.mass = 1.0f;
			Vector3 go = new Vector3 (player.CharactorRot.up.x * 2.0f, 13.0f, player.CharactorRot.up.z * 2.0f);
			rbody.AddForce (player.CharactorRot.forward * 15.5f, ForceMode.Impulse);
			rbody.AddTorque (new Vector3 (1.0f, -1.0f, 1.0f), ForceMode.Impulse);
		}
	}
}
