/*
 * Keeps a chaser a changing distance behind the target RunPlayer's facing, retires it after a set
 * time and plays a slow-motion catch when the chase finishes close. ControlLogic places the chaser
 * each call, and two timers drive its distance changes and its removal.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class AutoControl_Chaser : AutoCotrol {
	
	[HideInInspector]
	public RunPlayer _target;
	
	private RMConstTimer _ai_follow = null;
	private RMConstTimer _disappear_timer = null;
	
	private float _follow_dist = 2.5f;
	private float _target_dist = 1.5f;
	private float _follow_speed = 1f;



	public static AutoControl_Chaser CreateComponent(GameObject owner, RunPlayer target){
		AutoControl_Chaser _component = owner.GetComponent<AutoControl_Chaser> ();
		if( _component == null ){
			_component = owner.AddComponent<AutoControl_Chaser> ();
			_component._target = target;
		}
		return _component;
	}


	
	void OnEnable(){
		_ai_follow = new RMConstTimer (2f);
		_disappear_timer = new RMConstTimer (7f);
		_follow_dist = 2.5f;
		_target_dist = 1.5f;
		_follow_speed = 1f;
		
		PC = this.GetComponent<NPCController> ();
		if (PC == null) {
			PC = this.GetComponent<PlayerController> ();
		}
	}
	
	void OnDisable(){
		_ai_follow = null;
		_disappear_timer = null;
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}
	
	override protected void ControlLogic(){
		
		if (_target == null) {
			_target = InGameManager.instance.Player;
		}
		
		Vector3 v = _target.CharactorRot.forward;
		v *= _follow_dist;
		// Puts the chaser _follow_dist units behind the target along its facing and keeps the
		// chaser's own height. _follow_dist eases toward _target_dist, which is re-picked in the
		// range 1.5 to 3 every 2 seconds.
		gameObject.transform.position = new Vector3(_target.CharactorPos.position.x - v.x,
		                                               PC.CharactorPos.position.y,
		                                               _target.CharactorPos.position.z - v.z);
		_follow_dist = Mathf.Lerp (_follow_dist,_target_dist,Time.smoothDeltaTime*_follow_speed);
		if (_ai_follow.checkFireTime ()) {
			_target_dist = Random.Range (1.5f, 3f);
		}
		if (_disappear_timer.checkFireTime ())
			Disappear (2f);
	}
	
	public void Appear(){
		
	}
	
	public void Disappear(float disappear_time){
		StartCoroutine (I_Disappear (disappear_time));
	}
	
	public void resetTimer(){
		if (_disappear_timer != null) {
			_disappear_timer.Reset ();
		}
	}
	
	/// <summary>
	/// The catch sequence runs only when the chaser is within 2.5 units. In every case the chaser
	/// then leaves at once.
	/// </summary>
	public IEnumerator I_Finish(){
		if( _follow_dist < 2.5f ){

			yield return new WaitForSeconds( 0.2f );
			
			// success or fail
			Time.timeScale = 0.3f;
			
			float _speed = 0.3f;
			
			PC.SpeedMultiplier = _speed;
			_target.SpeedMultiplier = _speed;
			
			PC.SetSpeed( _target.Speed );
			
			PC.animator.Attack();
			
			yield return new WaitForSeconds( 0.5f );
			
			Time.timeScale = 0.7f;
			
			yield return new WaitForSeconds( 0.2f );
			
			Time.timeScale = 1f;
			
			_speed = 1f;		
			
			PC.SpeedMultiplier = _speed;
			_target.SpeedMultiplier = _speed;
		}
		Disappear (0f);
		yield return null;
	}
	
	/// <summary>
	/// Raising the distance to 5 with ten times the easing rate makes the chaser drop back before
	/// it is deactivated and the spawn flag is cleared.
	/// </summary>
	IEnumerator I_Disappear(float disappear_time){
		_target_dist = 5f;
		_follow_speed = 10f;
		_ai_follow.Period = float.MaxValue;
		yield return new WaitForSeconds (disappear_time);
		
		this.gameObject.SetActive (false);
		InGameManager.instance._is_chaser_spawned = false;
	}	
}
