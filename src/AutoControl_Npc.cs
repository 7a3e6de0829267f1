/*
 * Drives a runner whose controller has AutoPlay set by turning sensor callbacks into randomized
 * state changes. The update_sensor_* methods receive an Interests record, throttle themselves with
 * RMConstTimer intervals, roll dice and call moveState, which stores an urgency and sets State.
 * The State setter runs ExitState for the old value and then EnterState for the new one. Entering
 * an action state starts a Job coroutine that performs the act, waits urgency seconds and sets
 * State back to Run, whose ExitState kills that Job. Update also watches the front target and
 * fires an attack after a lock-on delay.
 */
using UnityEngine;
using System.Collections;
using System;
using PathologicalGames;

public class AutoControl_Npc : AutoCotrol
{
	/// <summary>
	/// Values are distinct bit flags, but State holds one member at a time and is only matched by
	/// switch, never combined.
	/// </summary>
	public enum EState
	{
		Run				= 1,
		FindTarget		= 1 << 1,
		Dash			= 1 << 2,
		BackDumble		= 1 << 3, 
		MoveLane		= 1 << 4,

		ItemBanana		= 1 << 5,
		ItemShutter		= 1 << 6,
		ItemHammer		= 1 << 7,

		Targeted		= 1 << 8,
		TargetedAndLocked = 1 << 9,
		Attack			= 1 << 10,
		SHOULDERATTACK	= 1 << 11,
	}

	
	/// <summary>
	/// Starts at 0, which matches no member, so the first assignment's ExitState hits no case.
	/// </summary>
	EState _state;
	public EState State {
		get { return _state; }
		// Exit and Enter run even when the value is unchanged, so reassigning Attack while in
		// Attack kills the running _j_act and starts a fresh one.
		set {
			ExitState( _state );
			_state = value;
			EnterState( _state );
		}
	}


	/// <summary>
	/// _j_act is one slot shared by Dash, BackDumble, MoveLane, Attack and SHOULDERATTACK, which
	/// works because only one state is active at a time; item states use _j_item_act.
	/// </summary>
	Job		_j_see;
	Job 	_j_see_back;
	Job 	_j_act;
	Job		_j_item_act;

	/// <summary>
	/// Latest Interests from the front, back and slow sensors; EnterState(FindTarget) uses its
	/// transform as the Seeing target.
	/// </summary>
	Interests	_interests;
	Interests	_agro_target;
	/// <summary>
	/// Set by update_sensor_front_target and read on every Update to decide on an attack.
	/// </summary>
	Interests 	_targetingInterest;

	/// <summary>
	/// Seconds an action Job waits before returning to Run; moveState writes it just before setting
	/// State so EnterState reads the new value.
	/// </summary>
	float			_urgency = 0.1f;
	float 			_randVal;

	RMConstTimer	_updater_front_check;
	RMConstTimer 	_updater_actor_front;
	RMConstTimer	_updater_actor_back;
	RMConstTimer	_updater_actor_targeted;
	RMConstTimer	_updater_actor_locked;
	RMConstTimer	_updater_actor_follower;
	RMConstTimer	_updater_actor_follower_1;
	/// <summary>
	/// Null means no attack is pending; Update creates it on lock-on and clears it once it fires,
	/// whether or not the attack happened.
	/// </summary>
	RMConstTimer	_actor_attack;

	/// <summary>
	/// Returns the existing component if there is one, so repeated calls never add a second
	/// controller.
	/// </summary>
	public static AutoControl_Npc CreateComponent( GameObject owner )
	{
		AutoControl_Npc pThis = owner.GetComponent<AutoControl_Npc>();
		if( pThis == null )
		{
			pThis = owner.AddComponent<AutoControl_Npc>();
		}
		return pThis;
	}

	void OnEnable()
	{
		// An NPCController is preferred; a PlayerController is used only when the object has none.
		PC = GetComponent<NPCController>();
		if( PC == null)
		{
			PC = GetComponent<PlayerController>();
		}

		// Timers are built only when null, so disabling and re-enabling keeps their current
		// progress.
		if( _updater_front_check == null )
		{
			// The parameter is a rate, so it is inverted to a period: a value of 10 gives a check
			// every 0.1 s.
			_updater_front_check = new RMConstTimer( 1f / GameConnector.Instance.mParameters.AI_Update_Front_FPS );
		}
		if( _updater_actor_front == null )
		{
			_updater_actor_front = new RMConstTimer( GameConnector.Instance.mParameters.AI_Update_Action_Front );
		}
		if( _updater_actor_back == null )
		{
			_updater_actor_back = new RMConstTimer( GameConnector.Instance.mParameters.AI_Update_Action_Back );
		}

		if( _updater_actor_targeted == null )
		{
			_updater_actor_targeted = new RMConstTimer( GameConnector.Instance.mParameters.AI_Update_Action_Targeted );
		}

		if( _updater_actor_locked == null )
		{
			_updater_actor_locked = new RMConstTimer( GameConnector.Instance.mParameters.AI_Update_Action_Locked );
		}

		if( _updater_actor_follower == null )
		{
			_updater_actor_follower = new RMConstTimer( GameConnector.Instance.mParameters.AI_Update_Action_Follow );
		}

		if( _updater_actor_follower_1 == null )
		{
			_updater_actor_follower_1 = new RMConstTimer( 0.1f );
		}
	}

	void OnDestroy()
	{
		// After this, the null checks in the sensor and matchLane methods turn further calls into
		// no-ops.
		_updater_front_check = null;
		_updater_actor_front = null;
		_updater_actor_back = null;
		_updater_actor_targeted = null;
		_updater_actor_locked = null;
		_updater_actor_follower = null;
		_updater_actor_follower_1 = null;
		_actor_attack = null;
	}

	
	protected virtual void Update()
	{
		// Returning here also skips base.Update, so nothing in the base logic runs while paused,
		// before mission start or without AutoPlay.
		if(PC.AutoPlay == false || InGameManager.instance.IsGamePaused() || InGameManager.instance._isMissioStart == false)
			return;

		base.Update();
		if(_targetingInterest != null)
		{
			// A PlayerController target goes through the lock-on branch below; anything else is
			// tried as an NPCController.
			PlayerController target = _targetingInterest._gameObject.GetComponent<PlayerController>();
			if (target != null && target._isDie == false)
			{
				// A dead, stopped or boxed runner neither starts nor fires a pending attack.
				if( PC._isDie || PC.InStop || PC.InBox)
					return;

				if( (target.CharacterStatus & RunPlayer.EStatus.TARGETED) == RunPlayer.EStatus.TARGETED)
				{
					// target is targted by others.
				}
				else if( (target.CharacterStatus & RunPlayer.EStatus.TARGETEDANDLOCKED) == RunPlayer.EStatus.TARGETEDANDLOCKED)
				{
					// The attack delay starts only when this runner has covered less distance than
					// the target, and is not restarted while one is pending.
					if(PC.RunningLength < target.RunningLength)
					{
						if( _actor_attack == null )
						{
							_actor_attack = new RMConstTimer(GameConnector.Instance.mParameters.Combat_Attack_After_Lockon);
						}
					}
				}

				// Target conditions are checked again at fire time: the target must still be
				// locked, not stunned and not jumping, sliding, back-jumping or dashing.
				if( _actor_attack != null && _actor_attack.checkFireTime() )
				{
					if( ( target.CharacterStatus & RunPlayer.EStatus.TARGETEDANDLOCKED) == RunPlayer.EStatus.TARGETEDANDLOCKED &&
					   	( target.CharacterStatus & RunPlayer.EStatus.STUNNED) != RunPlayer.EStatus.STUNNED &&
					    !target.animator.isState(RunPlayerAnimation.jumpState) &&
						!target.animator.isState (RunPlayerAnimation.slidingState) &&
						!target.animator.isState (RunPlayerAnimation.backjumpState) &&
						!target.animator.isState (RunPlayerAnimation.dashState))
					{
						PC.AttackTarget = target;
						// Urgency 1 keeps the Attack state for one second before the Job returns
						// to Run.
						moveState( 1f, EState.Attack );
						
					}
					_actor_attack = null;
				}
			}
			else
			{				
				NPCController targetNpc = _targetingInterest._gameObject.GetComponent<NPCController>();

				// Against an NPC the delay starts without any lock flag, only when _val is above
				// 0, below Combat_LockRange and the lanes match.
				if (targetNpc != null && _targetingInterest._val > 0 &&targetNpc._isDie == false)
				{
					if (_targetingInterest._val < GameConnector.Instance.mParameters.Combat_LockRange && targetNpc.curLane == PC.curLane && _actor_attack == null )
					{
						_actor_attack = new RMConstTimer(GameConnector.Instance.mParameters.Combat_Attack_After_Lockon);
					}

					if (_actor_attack != null && _actor_attack.checkFireTime())
					{
						// This list also rejects the three damage animations, which the player
						// branch does not check.
						if ( (targetNpc.CharacterStatus & RunPlayer.EStatus.STUNNED) != RunPlayer.EStatus.STUNNED &&
						    !targetNpc.animator.isState (RunPlayerAnimation.jumpState) && 
							!targetNpc.animator.isState (RunPlayerAnimation.slidingState) && 
							!targetNpc.animator.isState (RunPlayerAnimation.damage2State) &&
							!targetNpc.animator.isState (RunPlayerAnimation.damageState) && 
							!targetNpc.animator.isState (RunPlayerAnimation.itemDamageState) && 
							!targetNpc.animator.isState (RunPlayerAnimation.backjumpState) && 
							!targetNpc.animator.isState (RunPlayerAnimation.dashState ))
						{
							PC.AttackTarget = targetNpc;
							moveState( 1f, EState.Attack );
						}

						_actor_attack = null;
					}
				}
			}
		}
	}

	protected override void CheckFront() 
	{
		// Throttles the base front check to the rate set up in OnEnable.
		if (_updater_front_check.checkFireTime()) 
		{
			base.CheckFront ();
		}
	}

	protected override void ControlLogic ()
	{
		base.ControlLogic ();
		
		// TARGETED is tested first, so when both flags are set only the targeted reaction runs.
		if ((PC.CharacterStatus & RunPlayer.EStatus.TARGETED) == RunPlayer.EStatus.TARGETED) 
		{
			update_sensor_targeted ();
		}
		else if ((PC.CharacterStatus & RunPlayer.EStatus.TARGETEDANDLOCKED) == RunPlayer.EStatus.TARGETEDANDLOCKED) 
		{
			update_sensor_targeted_and_locked ();
		}

		switch (State) {
			case EState.Run:
			case EState.MoveLane:
			case EState.Targeted:
			case EState.TargetedAndLocked:
			case EState.Attack:
				break;
		}
	}

	void EnterState(EState stateEntered) 
	{
		// fireAct codes: 1 dash, 2 back tumble, 3 lane change, 4 attack, 5 steer toward
		// AttackTarget's lane. fireItem codes: 1 Hammer, 2 Shutter, 3 Banana.
		switch (stateEntered) {
			case EState.Run:
				break;

			case EState.FindTarget:
				// With no Interests recorded, FindTarget starts no Seeing jobs; ExitState's null
				// checks cover that case.
				if( _interests != null ) 
				{
					_j_see = new Job ( Seeing(_interests._gameObject.transform, 45f,  10f, 3f, 1f, true, () => {}), true);
					_j_see_back = new Job ( Seeing(_interests._gameObject.transform, 45f,  10f, 3f, 1f, false, () => {}), true);
				}
				break;

			case EState.Dash :
				_j_act = new Job( fireAct( _urgency, 1, () => { State = EState.Run; } ), true );
				break;

			case EState.BackDumble :
				_j_act = new Job( fireAct( _urgency, 2, () => { State = EState.Run; } ), true );
				break;


			case EState.ItemBanana:
				_j_item_act = new Job( fireItem( _urgency, 3, () => { State = EState.Run; } ), true );
				break;

			case EState.ItemHammer:
				_j_item_act = new Job( fireItem( _urgency, 1, () => { State = EState.Run; } ), true );
				break;
			
			case EState.ItemShutter:
				_j_item_act = new Job( fireItem( _urgency, 2, () => { State = EState.Run; } ), true );
				break;

			case EState.MoveLane:
				_j_act = new Job( fireAct( _urgency, 3, () => { State = EState.Run; } ), true );
				break;

			case EState.Targeted:
			case EState.TargetedAndLocked:
				break;

			case EState.Attack:
				_j_act = new Job( fireAct( _urgency, 4, () => { State = EState.Run; } ), true );
				break;

			// Attack, SHOULDERATTACK and the movement states kill _j_act on exit.
			case EState.SHOULDERATTACK:
				_j_act = new Job( fireAct( _urgency, 5, () => { State = EState.Run; } ), true );
				break;
		}
	}

	void ExitState(EState stateExited) 
	{
		// Run, Targeted and TargetedAndLocked start no Job, so leaving them has nothing to stop.
		switch (stateExited) {
			case EState.Run:
				break;

			case EState.FindTarget:
				if( _j_see != null )
				{
					_j_see.kill();
				}
				if( _j_see_back != null )
				{
					_j_see_back.kill();
				}
				break;

			case EState.Dash :
			case EState.BackDumble :
			case EState.MoveLane :
				if( _j_act != null )
				{
					_j_act.kill();
				}
				break;

			case EState.ItemHammer:
			case EState.ItemBanana:
			case EState.ItemShutter:
				if( _j_item_act != null )
				{
					_j_item_act.kill();
				}
				break;

			case EState.Targeted:
			case EState.TargetedAndLocked:
				break;

			case EState.SHOULDERATTACK:
			case EState.Attack:
				if( _j_act != null )
				{
					_j_act.kill();	
				}
				break;
		}
	}

		
	/// <summary>
	/// One pass performs the act, waits delayed seconds, then calls OnComplete, which sets State to
	/// Run; that ExitState kills the Job running this coroutine. Example: Dash with urgency 3
	/// dashes once and returns to Run about 3 s later.
	/// </summary>
	IEnumerator fireAct(float delayed, int act, Action OnComplete) 
	{
		while(true)
		{
			action_doAct(act);
			yield return new WaitForSeconds(delayed);
			if( OnComplete != null ) OnComplete();
			yield return null;
		}
	}

	
	IEnumerator fireItem(float delayed, int id, Action OnComplete) 
	{
		while(true)
		{
			// Same timing as fireAct, but uses an item instead of a move; ExitState stops it
			// through _j_item_act.
			action_useItem( id );
			yield return new WaitForSeconds(delayed);
			if( OnComplete != null ) OnComplete();
			yield return null;
		}
	}

	/// <summary>
	/// Counts time while the target stays inside (inRange) or outside the field of view, resetting
	/// the count each pass. OnComplete needs the count to strictly exceed time, so a pass that
	/// breaks off early starts over.
	/// </summary>
	IEnumerator Seeing(Transform target, float angle, float distance, float maxHeight,
	                         float time, bool inRange, Action OnComplete)
	{
		while(true)
		{
			float timer = 0;
			if(inRange)
			{
				while(Util.IsInFov(PC.transform, target, angle, maxHeight) && timer < time)
				{
					timer += Time.deltaTime;
					yield return null;
				}
			}
			else if(!inRange)
			{
				while(!Util.IsInFov(PC.transform, target, angle, maxHeight) && timer < time)
				{
					timer += Time.deltaTime;
					yield return null;
				}
			}
			if(timer > time && OnComplete != null) OnComplete();
			yield return null;
		}
	}
		
	public void update_sensor_back_user( Interests thing )
	{
		// No decision is taken while this runner is hurt, jumping, slipped or stunned.
		if(PC.animator.isState(RunPlayerAnimation.itemDamageState) ||
			PC.animator.isState (RunPlayerAnimation.damageState) ||
			PC.animator.isState (RunPlayerAnimation.damage2State) ||
			PC.animator.isState (RunPlayerAnimation.jumpState) ||
		   (PC.CharacterStatus & RunPlayer.EStatus.SLIPPED) == RunPlayer.EStatus.SLIPPED ||
		   (PC.CharacterStatus & RunPlayer.EStatus.STUNNED) == RunPlayer.EStatus.STUNNED)
			return;

		if (_updater_actor_back != null && _updater_actor_back.checkFireTime()) 
		{
			_interests = thing;
			// In another lane with _val above -2.2, a shoulder attack happens with percent chance
			// agro*10+10; agro 3 gives 40%, and agro 9 or more always attacks.
			if( PC.curLane != thing._lane && thing._val > -2.2f )
			{
				PC.AttackTarget = thing._gameObject.GetComponent<RunPlayer>();
				
				_randVal = UnityEngine.Random.Range (0.0f, 100.0f);
				int agroPercent = PC.getAgro(PC.AttackTarget.id) ;
				if( _randVal < agroPercent * 10 + 10)
				{
					moveState( 2f, EState.SHOULDERATTACK ); // SHOULDERATTACK
				}
			}
			else
			{
				// The roll range grows with distance behind: _val -5 gives 0..50, so 80% random
				// back action and 20% MoveLane; _val -15 gives 0..150, so about 27% action, 40%
				// MoveLane, 33% Run.
				_randVal = UnityEngine.Random.Range (0.0f, thing._val * -10.0f);
				if( _randVal < 40.0f )
				{
					takeRandAction_back( thing );	
				}
				else if( _randVal < 100f )
				{
					moveState( 2f, EState.MoveLane );// MoveLane
				}
				else
				{
					State = EState.Run;
				}
			}
		}
	}

	void takeRandAction_back( Interests thing ){

		// Four equal bands; BackDumble and Dash each spend one ActionCount, and with none left the
		// runner falls back to Run.
		int r = UnityEngine.Random.Range (0, 100);
		if( r < 25 )
		{
			if( PC.Prop.ActionCount > 0 )
			{
				PC.Prop.ActionCount--;
				moveState( 3f, EState.BackDumble );
			}
			else
			{
				Debug.Log( "***** NO ACTIONCOUNT !!!!,   takeRandAction_back, BackDumble"  );
				moveState( 3f, EState.Run );

			}
		}
		else if( r < 50 )
		{
			if( PC.Prop.ActionCount > 0 )
			{
				PC.Prop.ActionCount--;
				moveState( 3f, EState.Dash );
			}
			else
			{
				moveState( 3f, EState.Run );
			}
		}
		else if( r < 75 )
		{
			moveState( 3f, EState.MoveLane );
		}
		else
		{
			moveState( 3f, EState.Run );
		}
	}

	void takeRandAction_front( Interests thing ){

		// Two of the four bands lead to Run, so the front reaction keeps running 50% of the time
		// even with ActionCount left.
		int r = UnityEngine.Random.Range (0, 100);
		if( r < 25 )
		{
			moveState( 3f, EState.Run );
		}
		else if( r < 50 )
		{
			if( PC.Prop.ActionCount > 0 )
			{
				PC.Prop.ActionCount--;
				moveState( 3f, EState.Dash );
			}
			else
			{
				Debug.Log( "***** NO ACTIONCOUNT !!!!,   takeRandAction_front, Dash" );
				moveState( 3f, EState.Run );
			}
		}
		else if( r < 75 )
		{
			moveState( 3f, EState.MoveLane );
		}
		else
		{
			moveState( 3f, EState.Run );
		}
	}
	
	public void update_sensor_front_target( Interests thing )
	{
		_targetingInterest = thing;
	}

	public void update_sensor_front_user( Interests thing )
	{	
		if(PC.animator.isState(RunPlayerAnimation.itemDamageState) ||
			PC.animator.isState (RunPlayerAnimation.damageState) ||
			PC.animator.isState (RunPlayerAnimation.damage2State) ||
			PC.animator.isState (RunPlayerAnimation.jumpState) ||
		   (PC.CharacterStatus & RunPlayer.EStatus.SLIPPED) == RunPlayer.EStatus.SLIPPED ||
		   (PC.CharacterStatus & RunPlayer.EStatus.STUNNED) == RunPlayer.EStatus.STUNNED)
			return;
		

		// Stored before the timer check, so FindTarget gets the latest front Interests even on
		// throttled calls.
		_interests = thing;
		
		if (_updater_actor_front != null && _updater_actor_front.checkFireTime()) 
		{
			_interests = thing;
			// Unlike the back sensor, the other-lane check here is an upper bound: _val below 3.
			if( PC.curLane != thing._lane && thing._val < 3f )
			{
				PC.AttackTarget = thing._gameObject.GetComponent<RunPlayer>();
				int agroPercent = PC.getAgro(PC.AttackTarget.id) ;
				_randVal = UnityEngine.Random.Range (0.0f, 100.0f);
				if( _randVal < agroPercent * 10 + 10)
				{
					moveState( 2f, EState.SHOULDERATTACK ); // SHOULDERATTACK
				}
			}
			else
			{
				// Roll range grows with _val: _val 8 gives 0..80, so a 50% chance of a random
				// front action and otherwise no change.
				_randVal = UnityEngine.Random.Range (0.0f, thing._val * 10.0f);
				if( _randVal < 40.0f )
				{
					takeRandAction_front( thing );	
				}
			}
		}
	}

	/// <summary>
	/// Not throttled by any timer, so it can change state on every call it receives.
	/// </summary>
	public void update_sensor_hightst_aggro_user( Interests thing )
	{	
		_agro_target = thing;

		// Same lane and ahead within Combat_LockRange attacks at once with a short 0.1 s urgency.
		if( PC.curLane == thing._lane  && thing._val < GameConnector.Instance.mParameters.Combat_LockRange && thing._val > 0 )
		{
			PC.AttackTarget = thing._gameObject.GetComponent<RunPlayer>();
			moveState( 0.1f, EState.Attack );	//Attack
		}
		else if( PC.curLane == thing._lane && thing._val > -GameConnector.Instance.mParameters.Combat_LockRange + 2 && thing._val < 0 )
		{

			PC.AttackTarget = thing._gameObject.GetComponent<RunPlayer>();
			_randVal = UnityEngine.Random.Range(0.0f, 100.0f);

			if( _randVal < 50.0f )
			{
				moveState( 3f, EState.BackDumble );
			}
			else if( _randVal < 75 )
			{
				moveState( 1f, EState.MoveLane );	
			}
			else
			{
				moveState( 1f, EState.Run );
			}
		}
		else if( PC.curLane != thing._lane && thing._val < 2.5f )
		{
			PC.AttackTarget = thing._gameObject.GetComponent<RunPlayer>();
			_randVal = UnityEngine.Random.Range (0.0f, 100.0f);
			if( _randVal < 70.0f)
			{
				moveState( 2f, EState.SHOULDERATTACK ); // SHOULDERATTACK
			}

		}
	}
	
	public void update_sensor_front_fast(Interests thing)
	{
		// The fast, defeat-jump and defeat-slide sensors all just steer toward the Interests lane.
		action_matchLane( ref thing );
	}

	public void update_sensor_itembox(Interests thing)
	{
		// The item box uses the fixed 0.1 s follower timer and no coin flip, so it steers toward
		// boxes more eagerly than toward runners.
		action_matchLane_1( ref thing );
	}

	public void update_sensor_front_slow(Interests thing) 
	{
		_interests = thing;
	}
	
	public void update_sensor_front_defeat_jump(Interests thing) 
	{
		action_matchLane( ref thing );
	}
	
	public void update_sensor_front_defeat_slide(Interests thing) 
	{
		action_matchLane( ref thing );
	}
	
	public void update_sensor_targeted() 
	{
		if( _updater_actor_targeted != null && _updater_actor_targeted.checkFireTime() ) 
		{
			// Four 25% bands: MoveLane at 0.5 s, Dash (MoveLane if no ActionCount), Run with
			// urgency 5, or Run set directly, which leaves _urgency unchanged.
			_randVal = UnityEngine.Random.Range (0.0f, 100.0f);
			if( _randVal < 25.0f)
			{
				moveState( 0.5f, EState.MoveLane );
			}
			else if( _randVal < 50.0f)
			{
				if( PC.Prop.ActionCount > 0 )
				{
					PC.Prop.ActionCount--;
					moveState( 3f, EState.Dash );
				}
				else
				{
					Debug.Log( "***** NO ACTIONCOUNT !!!!,  update_sensor_targeted, Dash" );

					moveState( 3f, EState.MoveLane );
				}
			}
			else if( _randVal < 75.0f)
			{
				moveState( 5f, EState.Run );
			}
			else
			{
				State = EState.Run;
			}
		}
	}

	public void update_sensor_targeted_and_locked() 
	{
		if( _updater_actor_locked != null && _updater_actor_locked.checkFireTime() ) 
		{
			// Same bands and fallbacks as the targeted reaction, paced by the locked timer
			// instead.
			_randVal = UnityEngine.Random.Range (0.0f, 100.0f);
			if( _randVal < 25.0f)
			{
				moveState( 0.5f, EState.MoveLane );
			}
			else if( _randVal < 50.0f)
			{
				if( PC.Prop.ActionCount > 0 )
				{
					PC.Prop.ActionCount--;
					moveState( 3f, EState.Dash );
				}
				else
				{
					Debug.Log( "***** NO ACTIONCOUNT !!!!,  update_sensor_targeted_and_locked, Dash" );
					moveState( 3f, EState.MoveLane );
				}
			}
			else if( _randVal < 75.0f)
			{
				moveState( 5f, EState.Run );
			}
			else
			{
				State = EState.Run;
			}
		}
	}

	public void action_useItem(int id)
	{
		SpawnPool pool = PoolManager.Pools["Items"];
		// Any id other than 1, 2 or 3 uses no item.
		if( id == 1 )
		{
			PC.UseItem(RunPlayer.EItems.Hammer);
		}
		else if( id == 2 )
		{
			PC.UseItem(RunPlayer.EItems.Shutter);
		}
		else if( id == 3 )
		{
			PC.UseItem(RunPlayer.EItems.Banana);
		}
	}

	public void action_matchLane(ref Interests it)
	{
		// Once per follower interval, a 50% roll moves one lane toward the Interests; lanes are
		// compared by integer value, with a higher value treated as further right.
		if( _updater_actor_follower != null && _updater_actor_follower.checkFireTime() ) 
		{
			int r = UnityEngine.Random.Range(0, 100);
			if( r < 50)
			{
				if( (int)it._lane > (int)PC.curLane )
				{
					PC.InputRight(true);
				}
				else if( (int)it._lane < (int)PC.curLane )
				{
					PC.InputLeft(true);
				}
			}
		}
	}

	public void action_matchLane_1(ref Interests it)
	{
		// Same steering as action_matchLane but on the 0.1 s timer and without the random skip.
		if( _updater_actor_follower_1 != null && _updater_actor_follower_1.checkFireTime() ) 
		{
				if( (int)it._lane > (int)PC.curLane )
				{
					PC.InputRight(true);
				}
				else if( (int)it._lane < (int)PC.curLane )
				{
					PC.InputLeft(true);
				}
		}
	}

	public void action_doAct(int id)
	{
		// In a tutorial mission no act runs, though the Job still waits and returns to Run.
		if(UserData.isMissionTutorial)
			return;

		if( id == 1 )
		{
			PC.startDash();
		}
		else if( id == 2 )
		{
			StartCoroutine(PC.backDumble());
		}
		else if( id == 3 )
		{	
			// The edge lanes always step inward; any other lane picks a side at random.
			if( PC.curLane.Equals( RunPlayer.CurLane.Left ) )
			{
				PC.InputRight(true);
			}
			else if( PC.curLane.Equals( RunPlayer.CurLane.Right ) )
			{
				PC.InputLeft(true);
			}
			else
			{
				if( UnityEngine.Random.Range(0,2) == 0 )
				{
					PC.InputLeft(true);
				}
				else
				{
					PC.InputRight(true);
				}
			}
		}
		else if( id == 4 )
		{
			// The swing is skipped while the target is already in damageState.
			if( PC.AttackTarget != null && PC.AttackTarget.animator.isState( RunPlayerAnimation.damageState ) == false )
			{
				PC.animator.Attack();
			}
		}
		else if( id == 5 )
		{
			if( PC.AttackTarget != null )
			{	
				// One step toward AttackTarget's lane per call; if the lanes already match nothing
				// happens.
				if( PC.AttackTarget.curLane > PC.curLane )
				{
					PC.InputRight(true);
				}
				else if( PC.AttackTarget.curLane < PC.curLane )
				{
					PC.InputLeft(true);
				}
			}
		}
	}


	void moveState(float urgency, EState state)
	{
		// Must precede the State assignment, because EnterState reads _urgency when it builds the
		// Job.
		_urgency = urgency;
		State = state;
	}

	/// <summary>
	/// Only logs the target's id; no state or target field is cleared.
	/// </summary>
	public override void onTargetDie(RunPlayer target)
	{
		Debug.Log("** DIE : "+target.id);
	}
}
