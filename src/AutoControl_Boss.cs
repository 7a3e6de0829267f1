/*
 * Runs a boss opponent that chases the target RunPlayer, matches its lane and makes timed attacks
 * that hurt the target or, when dodged, hurt the boss. Each ControlLogic call sets speed through
 * follow, starts an I_check_Lane pass when the lane timer fires, and eases the speed boost.
 * I_check_Lane arms an attack, follow launches I_BossAttack once within reach, and a judgement
 * coroutine deals the damage. Either side's defeat runs I_End_BossCombat, which passes the result
 * to the game mode.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class AutoControl_Boss : AutoCotrol {

	private const float _speed_followup = 27.0f;
	private const float _speed_slowdown = 15.0f;
	private const float _attack_interval = 5.0f;
	private const float _lane_check_interval = 3.0f;
	private const float _rest_interval = 2.5f;

	[HideInInspector]
	public RunPlayer _target;

	private RMConstTimer _ai_attack;
	private RMConstTimer _ai_lane_check;

    private bool _ready_to_attack = false;
    private bool _close_to_attack = false;
    /// <summary>
    /// Set from an attack's windup until its judgement and exposed as ReadyToControl; follow starts
    /// no new attack while it is set.
    /// </summary>
    private bool _ready_to_control = false;
	private bool _need_rest = false;

	private float _speed_boost = 0.0f;
	private float _speed_boost_target = 0.0f;
	private int _cnt_attackTry = 0;

	[HideInInspector]
	public bool ReadyToControl{
		get{ return _ready_to_control; }
	}

	/// <summary>
	/// An existing component is returned as is and keeps its own _target; only a newly added one
	/// receives target.
	/// </summary>
	public static AutoControl_Boss CreateComponent(GameObject owner, RunPlayer target){
		AutoControl_Boss _component = owner.GetComponent<AutoControl_Boss> ();
		if( _component == null ){
			_component = owner.AddComponent<AutoControl_Boss> ();
			_component._target = target;
		}
		return _component;
	}

	void OnEnable(){
		_ai_attack = new RMConstTimer (_attack_interval);
		_ai_lane_check = new RMConstTimer (_lane_check_interval);

		PC = this.GetComponent<NPCController> ();
		if (PC == null) {
			PC = this.GetComponent<PlayerController> ();
		} else {
			(PC as NPCController).setAsObstacle (true);
		}
	}

	void OnDisable(){
		_ai_attack = null;
		_ai_lane_check = null;
	}

	// Use this for initialization
	void Start () {
	}

	protected override void Update () {
		base.Update ();
	}

    /// <summary>
    /// Steers one lane at a time toward the target until the lane values match. A positive gap
    /// (boss lane value above the target's) steers Left, a negative one Right.
    /// </summary>
    IEnumerator I_check_Lane() {
        int raneInterval = (int)PC.curLane - (int)_target.curLane;

        while (raneInterval != 0) {
            if (raneInterval > 0) {
                PC.turnend = false;
                aiInput = ControlDirection.Left;
            } else {
                PC.turnend = false;
                aiInput = ControlDirection.Right;
            }

            // The gap is taken again once the move has had time to apply.
            yield return new WaitForSeconds(2f);
            raneInterval = (int)PC.curLane - (int)_target.curLane;
        }
        yield return 0;
        int default_attack_prop = 50;
        // The chance grows 25 points per failed roll: 50% at first, then 75%. On the third try it
        // is 100, which beats every Random.Range(0, 100) result (0 to 99), so an attack is
        // certain. Success resets the count.
        int attack_prop_boost = default_attack_prop + (_cnt_attackTry++) * 25;
        if (Random.Range(0, 100) < attack_prop_boost) {
            _cnt_attackTry = 0;
            _ready_to_attack = true;
        }
    }

	override protected void ControlLogic(){

		if (_target == null) {
			_target = InGameManager.instance.Player;
		}

		follow ();

		// Passes are not exclusive: each timer fire starts a new one while no attack is armed,
		// even if an earlier pass is still steering.
		if (_ai_lane_check.checkFireTime () && !_ready_to_attack) {
            StartCoroutine(I_check_Lane());
        }

		_speed_boost = Mathf.Lerp(_speed_boost, _speed_boost_target, Time.deltaTime*0.5f);
	}

	private void follow(){

		// Three distance bands: beyond 7 units the boss chases at 27 plus boost; within 7 an armed
		// attack starts; within 0.5 it drops to 15, plays a plain attack and disarms.
		if (PC.IsFront (_target)) {
            float example = Vector3.Distance (PC.CharactorPos.position, _target.CharactorPos.position);

            if (example > 7f) {
                PC.SetSpeed (_speed_followup + _speed_boost);
            }
            else {

                if (_ready_to_attack) {
                    _speed_boost_target = 10f;

                    PC.animator.DashStart ();

                    // An armed attack within reach is made (an under or an upper attack, judged, then
                    // a rest), one at a time.
                    if (!_ready_to_control && !_need_rest) {
                        _ready_to_attack = false;
                        StartCoroutine(I_BossAttack(Random.Range(0, 2)));
                    }
                }

                
                if (example < 0.5f) {
                    PC.SetSpeed (_speed_slowdown);

                    _speed_boost_target = 0f;

                    PC.animator.DashStop ();
                    PC.animator.Attack ();

                    _ready_to_attack = false;

                }
            }
		} else {
			_speed_boost_target = 0f;
			PC.SetSpeed (_speed_slowdown);
		}
	}

    private void attackPlayer(float damage) {
        _target.gameObject.SendMessage("onDamage", damage);
    }

    public override void onTargetDie(RunPlayer target) {
        Debug.Log("**** Target Die : " + target.Prop._Type);
        StartCoroutine(I_End_BossCombat(true));
    }

    private void attackedByPlayer(float attackVal) {
        RMDebug.Log("*   attackedByPlayer : " + attackVal);
        PC.Prop.HP -= attackVal;
        if (PC.Prop.HP < 0) {
            PC.Prop.HP = 0;
            StartCoroutine(I_End_BossCombat(false));
        }
    }

    IEnumerator I_BossAttack(int att_type) {
        if (att_type == 0) {
            yield return StartCoroutine(I_UnderAttack());
            yield return StartCoroutine(I_Judge_UnderAttack());
        } else if (att_type == 1) {
            yield return StartCoroutine(I_UpperAttack());
            yield return StartCoroutine(I_Judge_UpperAttack());
        }

        yield return StartCoroutine(I_Rest());
    }

    /// <summary>
    /// After 1.5 seconds the target is hurt unless its animator is in the Jump state, in which case
    /// the boss is. Example: a target with MaxHP 100 loses Round(100/3 + 1) = 34. A boss with MaxHP
    /// 100 and boss_cnt 3 also loses 34 per dodge, so three dodges leave it at -2, which ends the
    /// combat.
    /// </summary>
    IEnumerator I_Judge_UnderAttack() {
        yield return new WaitForSeconds(1.5f);

        PC.animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
        _speed_boost = 0.0f;
        _ready_to_control = false;
        if (!_target.animator.isState(RunPlayerAnimation.jumpState)) {
            attackPlayer(Mathf.Round(_target.Prop.MaxHP / 3.0f + 1.0f));
        } else {
            float maxHit = System.Convert.ToSingle(GameConnector.Instance.mStageInfo.boss_cnt);
            attackedByPlayer(Mathf.Round(PC.Prop.MaxHP / maxHit + 1.0f));
        }
    }

    IEnumerator I_Judge_UpperAttack() {
        yield return new WaitForSeconds(1.5f);

        PC.animator.DashStop();
        PC.animator.Attack();

        _speed_boost = 0.0f;
        _ready_to_control = false;

        if (_target.curLane == RunPlayer.CurLane.Center) {
            attackPlayer(Mathf.Round(_target.Prop.MaxHP / 3.0f + 1.0f));
        } else {
            float maxHit = System.Convert.ToSingle(GameConnector.Instance.mStageInfo.boss_cnt);
            attackedByPlayer(Mathf.Round(PC.Prop.MaxHP / maxHit + 1.0f));
        }
    }

    IEnumerator I_UnderAttack() {


        PC.animator.Sliding();
        PC.animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Slow);
        _speed_boost = 7.5f;
        _ready_to_control = true;

        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator I_UpperAttack() {


        PC.animator.DashStart();
        _speed_boost = 7.5f;
        _ready_to_control = true;

        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator I_Rest() {
        _need_rest = true;
        yield return new WaitForSeconds(_rest_interval);
        _need_rest = false;
    }

	/// <summary>
	/// On success only the Success animation plays. On failure a slow-motion sequence runs.
	/// WaitForSeconds counts scaled time, so 0.5 s at timeScale 0.3 lasts about 1.7 real seconds
	/// and 0.2 s at 0.7 about 0.29. Time and both speed multipliers then return to 1.
	/// </summary>
	IEnumerator I_End_BossCombat( bool isSuccess ){

		yield return null;


		if( isSuccess ){
			PC.animator.Success();
		}else{
			
			yield return new WaitForSeconds( 0.2f );
			
			// success or fail
			Time.timeScale = 0.3f;
			
			float _speed = 0.3f;
			
			PC.SpeedMultiplier = _speed;
			_target.SpeedMultiplier = _speed;
			
			PC.SetSpeed( _target.Speed );
			
			PC.animator.NameplateDie();
			
			yield return new WaitForSeconds( 0.5f );
			
			Time.timeScale = 0.7f;
			
			yield return new WaitForSeconds( 0.2f );
			
			Time.timeScale = 1f;
			
			_speed = 1f;		
			
			PC.SpeedMultiplier = _speed;
			_target.SpeedMultiplier = _speed;	
			
			_target.animator.RunIdle_2();
			
			
		}

        InGameManager.instance.GameMode.onFinishMode(isSuccess);

		yield return null;
	}

}
