/*
 * Moves an obstacle when the player or an NPC enters its lengthened trigger. It then slides back
 * to its start 30 seconds after arriving. A front mover travels distance units backward along its
 * facing; a side mover shifts moveing_distance units left or right in 0.5 seconds. Entry also
 * plays one movement sound at a time, and OnDestroy stops it.
 */
using UnityEngine;
using System.Collections;

public class FrontMove : MonoBehaviour {
	[HideInInspector]
	public bool stop;
	public float Lift = 30.0f;
	public float moveSpeed = 10.0f;
	private float distance = 40.0f;
	public float moveing_distance = 4.0f;
	private float checkDistance = 40.0f;
	private float time = 2.0f;
	private bool moving = false;
	private Vector3 defaultPos;
	public bool left;
	public bool front;
	public GameObject rotationObj;
	public Vector3 axle;
	public float rotateSpeed;
	AudioSource _soundClip = null;

	void Start () {
		defaultPos = transform.position;
		BoxCollider col = GetComponent<BoxCollider>();
		if(col)
		{
			Vector3 ols = col.size;
			// Sets the trigger depth to twice checkDistance, 80 units, so contact happens well
			// before the runner reaches the obstacle.
			ols.Set(col.size.x, col.size.y, checkDistance * 2.0f);
			col.size = ols;
			col.isTrigger = true;
		}else{
			RMDebug.Log ("*Error : no box collide on "+gameObject.name);
		}
	}

	void OnDestroy()
	{
		if (_soundClip != null) {
			_soundClip.Stop();
			Destroy (_soundClip);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.CompareTag ("Player") || other.CompareTag ("NPC"))
		{
			// The target is fixed when the trigger fires: front uses -forward × 40; side uses
			// ±right × 4, with the duration switched from 2 to 0.5 seconds.
			Vector3 moveToPos = transform.position;
			if(front) {
				moveToPos = -transform.forward * distance;
				moveToPos = transform.position + moveToPos;
			} else if(!front && left) {
				moveToPos = transform.right * moveing_distance;
				moveToPos = transform.position + moveToPos;
				time = 0.5f;
			} else if(!front && !left) {
				moveToPos = transform.right * -moveing_distance;
				moveToPos = transform.position + moveToPos;
				time = 0.5f;
			}
			// A new sound starts only when none is alive; Destroy after the clip length lets a
			// later entry play it again.
			if(rotateSpeed == 0 && front == true)
			{
				if(_soundClip == null)
				{
					float conf_vol = 1.0f;
					_soundClip = SoundPlayer.Instance.PlaySound("ingame_obstacle_effect_03", false, 1.0f, transform.position, out conf_vol, 0.6f);
					Destroy (_soundClip, _soundClip.clip.length);
				}
			}
			else if(rotateSpeed > 0 && _soundClip == null)
			{
				float conf_vol = 1.0f;
				_soundClip = SoundPlayer.Instance.PlaySound("ingame_obstacle_effect_04", false, 1.0f, transform.position, out conf_vol, 0.6f);
				Destroy (_soundClip, _soundClip.clip.length);
			}
			StartCoroutine(MoveFromTo(transform.position ,moveToPos, time));
		}
	}
	
	private IEnumerator IPlaySound(string sndName)
	{
		yield return new WaitForSeconds (0.6f);

		if (_soundClip == null) 
		{
			float conf_vol = 1.0f;
			_soundClip = SoundPlayer.Instance.PlaySound (sndName, false, 1.0f, transform.position, out conf_vol, 0.0f);
			Destroy (_soundClip, _soundClip.clip.length);
		}
		
		yield return null;
	}

    /// <summary>
    /// The stop and moving flags keep a second trigger from starting another move while one runs.
    /// For example, time = 2 at 60 frames per second takes about 120 frames for t to reach 1;
    /// paused frames do not advance t. moving is cleared before the 30-second wait that snaps the
    /// object back to defaultPos.
    /// </summary>
    private IEnumerator MoveFromTo(Vector3 pointA, Vector3 pointB, float time) {
		if (stop == false && moving == false) {
			moving = true;
			float t = 0.0f;
			while (t < 1.0f) {
				if(!InGameManager.instance.IsGamePaused())
				{
					t += Time.deltaTime / time;
					this.transform.position = Vector3.Lerp(pointA, pointB, t);
					if(rotationObj)
					{
						rotationObj.transform.Rotate(axle*rotateSpeed);
					}
				}
				yield return 0;
			}
			moving = false;
			yield return new WaitForSeconds (30.0f);
			this.transform.position = defaultPos;
		}
	}

	IEnumerator LifeDestroy()
	{
		while (Lift > 0.0f) {
			Lift -= Time.deltaTime;
			yield return null;
		}
		Destroy (gameObject);
	}
}
