/*
 * Drives one runner on a lane-based road. Each frame Update restores the collider poses, casts
 * downward to find the ground, section and lane ahead, lets damage slowdown recover, and keeps
 * short attack windows open after turns, slides and jumps. RunMove moves the runner along its
 * current RoadUnit by the parameter moveTM, adds any lane-change offset set up by InputLeft or
 * InputRight, applies jump, dive or ground height, and adds up running distance across roads.
 * Forward speed is built from Speed, speedAdded, speedDroped and _speedMultiplier; dashes, stuns,
 * hammer hits and passive skills each change one term, mostly in coroutines that reset it when
 * they end. The _status bits decide which inputs are accepted. Deck data from SetMissionUserInfo
 * fills grade and passive-skill lists whose first entry is the active character, and quiz,
 * resurrection and spawn code reads from them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Simple;
using GALBENO.PACKET;

using CodeStage.AntiCheat.Detectors;

public class RunPlayer : MonoBehaviour
{
	/// <summary>
	/// Bit flags combined in _status. Each member is a different power of two from 1&lt;&lt;0 to
	/// 1&lt;&lt;17, so several can be set together; input methods test single bits with &amp; to
	/// refuse actions, and assigning CharacterStatus = 0 clears them all.
	/// </summary>
	[System.Flags]
	public enum EStatus
	{
		GETITEM_COIN = (1 << 0), 
		IGNORE_BARRIER = (1 << 1), 
		STRONG_SKIN = (1 << 2),  
		AUTO_AVOID = (1 << 3), 
		CRITICAL_HIT = (1 << 4), 
		REVIVAL = (1 << 5), 
		REVIVAL_FORCE = (1 << 6), 
		SUPERMAN = (1 << 7), 
		TARGETED = (1 << 8), 
		TARGETEDANDLOCKED = (1 << 9), 
		SLIPPED = (1 << 10), 
		BACKDUMBLED = (1 << 11), 
		ATTACKING = (1 << 12), 
		SHOULDERATTACK = (1 << 13), 
		ATTACKVALID_TURN = (1 << 14), 
		ATTACKVALID_JUMP = (1 << 15), 
		ATTACKVALID_SLIDE = (1 << 16), 
        STUNNED = (1 << 17),
	}

	/// <summary>
	/// The values are ordered Left &lt; Center &lt; Right, so CollisionMove can compare lanes as
	/// numbers to choose a push direction, and StartNewCharacter turns them into 0..2 with
	/// (int)curLane + 1.
	/// </summary>
	public enum CurLane
	{
		Left = -1, 
		Center = 0, 
		Right = 1,
	}

	public enum EItems
	{
		/// <summary>
		/// Banana is 0 and the others follow in order: Hammer 1, Shutter 2, Shield 3.
		/// </summary>
		Banana = 0,Hammer,Shutter,Shield
	}

	protected const float _dashTime = 0.3f;
	/// <summary>
	/// Invulnerability time for startGODMode. DoBlinks also divides it by 25 to get the blink
	/// half-period: 3 s gives 0.12 s per toggle, and 20 toggles take 2.4 s.
	/// </summary>
	protected float GodModeTime = 3f;

    [HideInInspector]
    public int ItemIndex;

    protected RMSkill _ItemSkill;
    protected RMSkill _Skill;
    protected RMItem_Magnet _SkillMagnet;
    protected GameObject _skillRoot;
    /// <summary>
    /// Handle to the timed dash or Shield coroutine. startDash(float) and the Shield item share it,
    /// so starting either one kills the job the other left running.
    /// </summary>
    protected Job _j_skill_test;
    /// <summary>
    /// Handle to the Skill_DashBoots job; startDash() kills and nulls it before creating a new one,
    /// so one boots coroutine at a time writes speedAdded.
    /// </summary>
    protected Job _j_item_test;
    /// <summary>
    /// Build-up time for onDoingDash. onFinishDash sets it to -5, so the next dash needs 5 seconds
    /// plus dashTime of build-up before it fires.
    /// </summary>
    protected float _pressTime = 0f;

	private AudioSource _soundDash;
	private bool _isUseSkillBoots = false;

	/// <summary>
	/// A preloaded model together with the index it was spawned from; MakeCharacterList and
	/// MakeCharacterClone put them into m_SCharacterQueue inactive.
	/// </summary>
	protected struct SCharacter
	{
		public int Index;
		public GameObject Model;
	}
	protected RMPlayerProperty _Prop = new RMPlayerProperty();

    public int id;
    public int groupID;

	private GALBENO.PACKET.MTB_COSTUME_MST m_Costum;

	protected GameObject _playerGameObject;
	protected GameObject LeftHand;
	protected GameObject RightHand;

	[HideInInspector]
	public float Speed = 20;
	protected float normalSpeed = 20;
	protected float dashSpeed = 35; // 35
	/// <summary>
	/// Gravity-like factor. JumpHeight subtracts it from upwardVelocity scaled by speed, and
	/// DiveHeight subtracts it unscaled.
	/// </summary>
	private int jumpAcceleration = 70;
	/// <summary>
	/// Starting upward velocity and clamp bound for a normal jump; hightJumpPush does the same job
	/// when bInJumpHigh is set.
	/// </summary>
	private float jumpPush = 25.0f;
	private float hightJumpPush = 43.0f;

    [HideInInspector]
    public RunPlayerAnimation animator;

    [HideInInspector]
    public CharacterBaseData characterBaseData;

	[HideInInspector]
	public bool _isPossibleAttack = false;
	[HideInInspector]
	public bool _isBeingAttacked = false;
	[HideInInspector]
	public bool _isDie = false;

	[HideInInspector]
	public bool bInSliding = false;
	[HideInInspector]
	public bool bInAir = false;
	/// <summary>
	/// True when CheckSection hit the Section layer this frame; RunMove then keeps a grounded
	/// runner at contactYSection.
	/// </summary>
	protected bool isSection = false;
	/// <summary>
	/// Set when the runner walks off a drop of more than 0.5 units, so RunMove uses DiveHeight
	/// instead of JumpHeight until it lands.
	/// </summary>
	protected bool bDiveFlag = false;
	protected bool bInJumpHigh = false;		
	protected bool bInDash = false;
	/// <summary>
	/// While bInSlow or bInFast is set, SetSpeed leaves Speed and both additive terms as they are.
	/// </summary>
	protected bool bInSlow = false;
	protected int  InSlowCount = 0;
	protected bool bInFast = false;
	protected int InFastCount = 0;
	protected bool bRunning;
	/// <summary>
	/// True while I_Left_Right or I_Right_Left is running its moves.
	/// </summary>
	protected bool bMovingTransition = false;
    protected bool bInStop;
    protected bool bInBox;
    [HideInInspector]
    public bool bStun;

	[HideInInspector]
	public float DamageTime;

    [HideInInspector]
    public bool GodMode = false;
	protected bool HammmerDamage = false;

	/// <summary>
	/// Segment the runner is on. moveTM is the position along it; RunMove returns at once while
	/// this is null.
	/// </summary>
	[HideInInspector]
	public RoadUnit wayPoint;
	/// <summary>
	/// Height of the Ground hit two units ahead, from CheckGround; it keeps its last value when the
	/// cast misses.
	/// </summary>
	[HideInInspector]
	public float contactYGround;
	/// <summary>
	/// Height of the Section hit 1.5 units ahead, or a copy of contactYGround when there is none.
	/// </summary>
	[HideInInspector]
	public float contactYSection;
	protected float currentHeight;
	public CurLane curLane = CurLane.Center;
	private CurLane BackupLane = CurLane.Center;
	/// <summary>
	/// Parameter along wayPoint. RunDistance adds it to _currentBlock, and the length counters in
	/// RunMove only update while it is below 1.
	/// </summary>
	protected float moveTM;

	/// <summary>
	/// Target world point for TurnMove. It is only set when CheckTurn returns true; CheckTurn
	/// returns false, so lane changes go through NewturnMove.
	/// </summary>
	protected Vector3 turnMove;
	/// <summary>
	/// Sideways offset still to cover in a lane change. It starts at two units toward the new lane
	/// and NewTurnMove shrinks it every frame until it is used up.
	/// </summary>
	protected Vector3 NewturnMove;
	/// <summary>
	/// Segment that becomes wayPoint when the lane change finishes.
	/// </summary>
	protected RoadUnit turnWay;
	/// <summary>
	/// Parameter on turnWay: the nearest point plus a lead of Speed_turn_air or Speed_turn_normal,
	/// taken from when the lane check ran.
	/// </summary>
	protected float turnNewTM;
	/// <summary>
	/// Chooses TurnMove (true) or NewTurnMove (false) in RunMove.
	/// </summary>
	private bool turnStart = false;

	protected RMConstTimer _speedUpdater;
	protected RMConstTimer _speedUpdater2;
	/// <summary>
	/// Additive speed term. Dashes make it positive and SlowDown negative. The coroutines that set
	/// it reset it to 0 when they finish, so overlapping effects replace each other instead of
	/// adding up.
	/// </summary>
	protected float speedAdded = 0;
	/// <summary>
	/// Damage slowdown, zero or negative. onDamage sets it, and Update raises it by
	/// Speed_damage_update_amount on each _speedUpdater2 tick until it is back to 0.
	/// </summary>
	protected float speedDroped = 0;
    [SerializeField]
	protected float m_totalFowardMoveSpeed;

	/// <summary>
	/// Number of segment hand-offs made by FowardMove; this is the whole-number part of
	/// RunDistance.
	/// </summary>
	protected float _currentBlock = 0;
	protected float _dist_turnMove = 0f;

	/// <summary>
	/// Vertical velocity shared by normal jumps, back jumps and dives.
	/// </summary>
	private float upwardVelocity = 0;
	private float divetime = 0;

	[HideInInspector]
	protected Animator CharactorAnim;
	public Transform CharactorPos = null;
	public Transform CharactorRot = null;
	public Transform CharactorMesh = null;
    public Transform CharactorCamTarget = null;
	public Transform FrontCollider = null;
	public Transform SideCollider = null;
	public RecogCollider Recognizer = null;

	/// <summary>
	/// Local poses of the front, side and recognizer colliders taken in Awake; FixedColliderPos
	/// writes them back every Update so the colliders stay at that pose.
	/// </summary>
	protected Vector3 FcPos;
	protected Vector3 FcRot;
	protected Vector3 ScPos;
	protected Vector3 ScRot;
	protected Vector3 RcPos;
	protected Vector3 RcRot;
	[HideInInspector]
	public Vector3 FcDefaultScale;
	[HideInInspector]
	public Vector3 ScDefaultScale;

	public AimController Aim = null;
    public ActionCountController Action = null;
    public ActionCountControllerPlayer PlayerAction = null;

	public CameraCinematic _cinematic;

	[HideInInspector]
	public bool AutoPlay = false;
	[HideInInspector]
	public AutoCotrol.ControlDirection aiInput;
	protected AutoCotrol _AI;

	private RMConstTimer _timer_Actioncount;
    
    [HideInInspector]
    public float RunningLength = 0;
	[HideInInspector]
	private float WayLength = 0;

	/// <summary>
	/// Like RunningLength, but measured from where SetPreDistance stored PreMoveValue.
	/// isDistanceInit makes the next road change bank only the part of the old road that was still
	/// to run.
	/// </summary>
	[HideInInspector]
	public float ChallengeRunningLength = 0;
	[HideInInspector]
	public float ChallengeWayLength = 0;
	public bool isDistanceInit = false;
	public bool isNewRoad = false;

	public float PreMoveValue = 0f;

	protected RunPlayer _attackTarget;

	[HideInInspector]
	private Road MyRoad = null;
	[HideInInspector]
	private Road BackupRoad = null;
	[HideInInspector]
	public float TargetLength = 0f;

    protected RunPlayer _lockTarget;

	[HideInInspector]
	public AimState TargetAimState = AimState.None;

	protected AmplifyMotionEffect _blurController;
	/// <summary>
	/// Name plate grade step. Awake reads it from Combat_NamePlate_Step, ProcessResurrection sets
	/// it to 1, and SetNameColor uses step - 1 as a texture index.
	/// </summary>
	protected short _plateStep;
	/// <summary>
	/// Deck index of the character in use; SetNameColor checks it against the deck before using it.
	/// </summary>
	protected int m_CurCharacterOffset;
	private eCharacters m_CharacterType;
	protected bool m_BackJump;
	protected RunPlayer m_Attacker;
	protected MissionUser m_UserInfo;
	protected int m_NPCIndex;
	protected int m_League;
	/// <summary>
	/// Extra slow percentage set through SetSlowAmountByPassiveSkill; the next SlowDown applies it
	/// once and clears it.
	/// </summary>
	private float m_SlowAmountByPassiveSkill;
	protected bool m_Critical;
	protected bool m_AddictiveHammer;
	protected float m_AddictiveHammerValue;
	protected GameObject _onfast_effect;
	public GameObject m_PassiveAlarm;
	public UILabel m_PassiveAlarmText;
	protected bool m_increaseJumpHeight;
	protected float m_jumpHeightTime;
	/// <summary>
	/// Multiplies the height gained per jump frame; ProceeJumpHeightItem puts it back to 1 when the
	/// jump item runs out.
	/// </summary>
	protected float m_jumpHeightRange = 1f;
	protected bool m_decreaseMoveSpeed;
	protected float m_moveSpeedTime;
	/// <summary>
	/// Divides base Speed in totalFowardMoveSpeed, so 2 halves it; ProcessMoveSpeedItem puts it
	/// back to 1 when the slow item runs out.
	/// </summary>
	protected float m_moveSpeedRange = 1f;
	protected bool m_increaseGold;
	protected float m_goldTime;
	protected bool m_banana;
	protected bool m_hammer;

	public RunPlayer.EStatus CharacterStatus
	{
		get
		{
			return _status;
		}
		set
		{
			_status = value;
		}
	}

	protected RunPlayer.EStatus _status;

	public bool InStop
	{
		get
        {
            return bInStop;
        }

		set
        {
            bInStop = value;
        }
	}

    public bool InBox
    {
        get
        {
            return bInBox;
        }

        set
        {
            bInBox = value;
        }
    }

	public float SpeedMultiplier
	{
		get
		{
			return _speedMultiplier;
		}

		set
		{
			_speedMultiplier = value;
		}
	}

	protected float _speedMultiplier = 1f;

	/// <summary>
	/// Segments passed plus the fraction of the current one: 3 hand-offs with moveTM 0.25 reads
	/// 3.25.
	/// </summary>
	public float RunDistance
	{
		get
		{
			return _currentBlock + moveTM;
		}
	}

    [HideInInspector]
	public Vector3 Forward
	{
		get
		{
			return CharactorRot.forward;
		}
	}

	[HideInInspector]
	public AutoCotrol AI
	{
		get
		{
			return _AI;
		}
	}

    protected bool m_IncreaseRechargeSpeed;
    protected bool m_IncreaseAttack;
    protected bool m_IncreaseMoveSpeed;

	[HideInInspector]
	public RunPlayer AttackTarget
	{
		get
		{
			return _attackTarget;
		}

		set
		{
			_attackTarget = value;
		}
	}

    public RunPlayer LockTarget
    {
        get
        {
            return _lockTarget;
        }

        set
        {
            _lockTarget = value;
        }
    }

	public short PlateStep
	{
		get
		{
			return _plateStep;
		}

		set
		{
			_plateStep = value;
		}
	}

	/// <summary>
	/// Aggro values by id; getAgro returns 0 for an id that is not in the map.
	/// </summary>
	protected Dictionary<int, int> _Agro = new Dictionary<int, int>();

	/// <summary>
	/// Starts the timed Skill_Dash unless a dash animation is already playing or the runner is
	/// slipped or back-tumbling. A running job in _j_skill_test is killed first, and that includes
	/// a Shield job.
	/// </summary>
	protected void startDash(float time)
	{
		if ( animator.isState(RunPlayerAnimation.dashState) )
		{
			return;
		}

		if ((_status & RunPlayer.EStatus.SLIPPED) != 0 || (_status & RunPlayer.EStatus.BACKDUMBLED) != 0)
		{
			return;
		}

        if (_j_skill_test != null)
        {
            _j_skill_test.kill();
        }
        _j_skill_test = new Job(Skill_Dash(time, delegate()
        {
            RMDebug.Log("** Dash done!!");
        }), true);
	}

    /// <summary>
    /// Input dash that spends an action charge through Skill_DashBoots. Outside the mission
    /// tutorial it is refused while slipped, back-tumbling, dashing or jumping, and before the
    /// mission starts. In the tutorial an NPC may dash only at STEP_11, the player only at STEP_18,
    /// where the tutorial also moves on.
    /// </summary>
    public void startDash()
    {
		if (!UserData.isMissionTutorial)
		{
			if ((_status & RunPlayer.EStatus.SLIPPED) != 0 || (_status & RunPlayer.EStatus.BACKDUMBLED) != 0 || animator.isState(RunPlayerAnimation.dashState) || animator.isState(RunPlayerAnimation.jumpState) || !InGameManager.instance._isMissioStart)
			{
				return;
			}
		}
		else
		{
			if (this is NPCController && SingleObject<TutorialMgr>.instance.CurMissionTutorial != TutorialMgr.eMissionTutorialStep.STEP_11)
			{
				return;
			}

			if (SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.STEP_18)
			{
				ProcessTutorial();
			}
			else if (this is PlayerController)
			{
				return;
			}
		}
        
		// Only a running character dashes. The old boots job is killed and nulled first, so two
		// boots coroutines never set and reset speedAdded at the same time.
		if (bRunning)
		{
            if (_j_item_test != null)
            {
                _j_item_test.kill();
				_j_item_test = null;
            }
			// Motion blur is raised for the dash and lowered again in the completion callback.
			// Awake destroys the blur component and nulls the field, so these blocks only act if
			// something sets it again.
			if (_blurController != null)
			{
				_blurController.QualitySteps = 2;
				_blurController.MotionScale = 3.0f;
			}
            _j_item_test = new Job(Skill_DashBoots(GameConnector.Instance.mParameters.Speed_dash, GameConnector.Instance.mParameters.Time_dash, delegate()
            {
				if(_blurController != null)
				{
					_blurController.QualitySteps = 1;
					_blurController.MotionScale = 1.0f;
				}
            }), true);
		}
    }

	// Dumble back 
	public IEnumerator backDumble()
	{
		// With no action charge left the coroutine ends at once. Otherwise it spends one, widens
		// the mesh capsule to Combat_BackDumbleSize and sets BACKDUMBLED, which blocks lane, jump,
		// slide and dash input. That lasts through the fire delay and a SlowDown without stun;
		// then the flag clears and the radius goes back to 1.
		if (Prop.ActionCount > 0)
		{		
			--Prop.ActionCount;
			
			if (Prop.ActionCount < 0)
			{
				Prop.ActionCount = 0;
			}

			// The cast assumes the mesh collider is a CapsuleCollider; for any other collider type
			// cap_col is null.
			Collider col = CharactorMesh.GetComponent<Collider>();
			CapsuleCollider cap_col = col as CapsuleCollider;
			cap_col.radius = GameConnector.Instance.mParameters.Combat_BackDumbleSize;

			_status |= RunPlayer.EStatus.BACKDUMBLED;
			
			InputBackJump();	
			
			yield return new WaitForSeconds (GameConnector.Instance.mParameters.Combat_SlowdownBackDumbleFireTime);

			yield return StartCoroutine(SlowDown(GameConnector.Instance.mParameters.Combat_SlowdownDubleTime, false));
			_status &= ~RunPlayer.EStatus.BACKDUMBLED;
			cap_col.radius = 1f;
		}
		
		yield break;
	}

	protected void onDoingDash(float dashTime, bool isItem)
	{
		// Build-up stops while the game is paused or not yet started.
		if (!InGameManager.instance.IsGamePaused() && InGameManager.instance.bGameStart)
		{
			// The press time only builds up while the game is running.
			_pressTime += Time.deltaTime;
		}

		// After the threshold every call applies the dash again, so speed, camera, sound and
		// animation are set again each frame this runs. The camera changes are skipped under
		// AutoPlay.
		if (_pressTime >= dashTime)
		{
			SetSpeed(dashSpeed);

			if (!AutoPlay)
			{
				CameraController.instance.distance = 14f;
				CameraController.instance.damping = 3f;
				Camera.main.fieldOfView = 75f;
			}

			bInDash = true;
			animator.DashStart();

			SoundPlayer.Instance.PlaySound("ingame_dash_effect_01", 1, transform.position);

			if (_blurController != null)
			{
				_blurController.QualitySteps = 2;
				_blurController.MotionScale = 3.0f;
			}
		}
	}

	/// <summary>
	/// Ends any dash. SetSpeed puts back normalSpeed, but only when neither slow nor fast is
	/// active. The dash sound and the blur are reset too. CollisionMove calls this for both runners
	/// in a collision.
	/// </summary>
	protected void onFinishDash()
	{
		_pressTime = -5f;
		SetSpeed(normalSpeed);
		bInDash = false;

		if (animator)
		{
			animator.DashStop();
		}

		if (_soundDash != null)
		{
			SoundPlayer.Instance.StopSound(_soundDash);
			_soundDash = null;
		}

		if (_blurController != null)
		{
			_blurController.QualitySteps = 1;
			_blurController.MotionScale = 1.0f;
		}
	}

	/// <summary>
	/// The boost is normalSpeed * dashSpeed / 100; with the defaults 20 and 35 that is 7, so
	/// forward speed goes from 20 to 27. Elapsed time adds up Time.deltaTime, which stays at zero
	/// while timeScale is zero, so a pause does not use up the dash.
	/// </summary>
	protected IEnumerator Skill_Dash(float duration, System.Action OnComplete)
	{
		animator.DashStart();
		bInDash = true;
		speedAdded = normalSpeed * dashSpeed * 0.01f;

		SoundPlayer.Instance.PlaySound("ingame_dash_effect_01", 1, transform.position);

		float fElapsed = 0f;
		while (fElapsed < duration)
		{
			fElapsed += Time.deltaTime;
			yield return null;
		}

		if (OnComplete != null)
		{
			// The callback runs before the boost is removed, so it still sees the dash state.
			OnComplete();
		}

		speedAdded = 0f;
		animator.DashStop();
		bInDash = false;
		yield return null;
	}

	protected IEnumerator Skill_DashBoots(float added_speed, float duration, System.Action OnComplete)
	{
		// Boots only run while an action charge is left. The charge is spent as the dash starts, so
		// a dash that a new one cuts short has spent it too.
		if (Prop.ActionCount > 0)
		{
			--Prop.ActionCount;

			animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_DashBoots);
			animator.DashStart();
			speedAdded = added_speed;

			// IncreaseChaseSpeed adds a percentage of the boost: added_speed 10 with a value of 20
			// becomes 10 + 10/100*20 = 12. IncreaseChaseTime adds its value in seconds to
			// duration.
			float value = GetPassiveSkillValue(PassiveSkill.IncreaseChaseSpeed);
			if (value != 0f)
			{
				speedAdded += speedAdded / 100f * value;
			}

			value = GetPassiveSkillValue(PassiveSkill.IncreaseChaseTime);
			if (value != 0f)
			{
				duration += value;
			}

			_isUseSkillBoots = true;
			SoundPlayer.Instance.PlaySound("ingame_dash_effect_01", 1, transform.position);

			yield return new WaitForSeconds(duration);

			// When no charge was left, none of this runs, including OnComplete, so the blur reset
			// in startDash's callback is skipped too.
			if (OnComplete != null)
			{
				OnComplete();
			}

			speedAdded = 0f;
			_isUseSkillBoots = false;
			animator.DashStop();
			animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);

			yield return null;
		}
	}

	/// <summary>
	/// Spawns the effect for item and returns true for every item, even a Hammer with no
	/// AttackTarget, where nothing is spawned.
	/// </summary>
	public bool UseItem(EItems item)
	{
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["Items"];

		switch (item)
		{
		    case EItems.Banana:
			    // The banana is dropped 1.8 units behind the runner, opposite its facing
			    // direction.
			    GameObject bananaObj = (GameObject)GameObject.Instantiate(Resources.Load("Banana"), transform.position - Forward * 1.8f, transform.rotation);
                bananaObj.SetActive(true);
                break;
			case EItems.Hammer:
				{
					// The hammer flies from this runner's rotation child to the target's. Each
					// child is PlayerRotation when that runner has a PlayerController, otherwise
					// NPCRotation.
					if (AttackTarget != null)
					{
                        GameObject hammerobj = (GameObject)GameObject.Instantiate(Resources.Load("ItemHammer"), transform.position, transform.rotation);
						hammerobj.SetActive(true);
                        
                        Transform SkillLookAt;

                        if (gameObject.GetComponent<PlayerController>())
                        {
                            SkillLookAt = gameObject.transform.FindChild("PlayerRotation");
                        }
                        else
                        {
                            SkillLookAt = gameObject.transform.FindChild("NPCRotation");
                        }

                        Transform TargetLookAt;

                        if (AttackTarget.gameObject.GetComponent<PlayerController>())
                        {
                            TargetLookAt = AttackTarget.transform.FindChild("PlayerRotation");
                        }
                        else
                        {
                            TargetLookAt = AttackTarget.transform.FindChild("NPCRotation");
                        }
                        hammerobj.transform.GetChild(0).GetComponent<RMSKill_Hammer>().SetStart(SkillLookAt.gameObject, TargetLookAt.gameObject);
					}
				}
				break;
			case EItems.Shutter:
				{
					// The shutter box is aimed the same way as the hammer, from this runner's
					// rotation child to AttackTarget's.
					GameObject shutterobj = (GameObject)GameObject.Instantiate(Resources.Load("ItemShutter"), transform.position, transform.rotation);
					shutterobj.SetActive(true);

                    Transform SkillLookAt;

                    if (gameObject.GetComponent<PlayerController>())
                    {
                        SkillLookAt = gameObject.transform.FindChild("PlayerRotation");
                    }
                    else
                    {
                        SkillLookAt = gameObject.transform.FindChild("NPCRotation");
                    }

                    Transform TargetLookAt;

                    if (AttackTarget.gameObject.GetComponent<PlayerController>())
                    {
                        TargetLookAt = AttackTarget.transform.FindChild("PlayerRotation");
                    }
                    else
                    {
                        TargetLookAt = AttackTarget.transform.FindChild("NPCRotation");
                    }
					shutterobj.GetComponent<RMSKill_ShutterBox>().SetStart(SkillLookAt.gameObject, TargetLookAt.gameObject);
				}
				break;
		    case EItems.Shield:
			    {
                    // The skill root is created once and parented under this runner on every use.
                    if (_skillRoot == null)
                    {
                        _skillRoot = new GameObject("SkillRoot");
                    }
                    _skillRoot.transform.parent = gameObject.transform;

                    // no stack !! last in only
                    if (_Skill == null)
                    {
                        _Skill = _skillRoot.AddComponent<RMSkill_JH_A>();
                        _Skill._Owner = this;

                        SoundPlayer.Instance.PlaySound("ingame_item_effect_07", 1, transform.position);

                        SingleObject<InGameUIMgr>.instance.Quiz.NPCItemEffect(groupID, EItems.Shield);

                        // The shield fire time starts at the largest float; IncreaseShieldTime
                        // adds its value to that.
                        float fireTime = System.Single.MaxValue;

                        float value = GetPassiveSkillValue(PassiveSkill.IncreaseShieldTime);
                        if (value > 0f)
                        {
                            fireTime += value;
                        }

                        if (_j_skill_test != null)
                        {
                            _j_skill_test.kill();
                        }
                        _j_skill_test = new Job(_Skill.Fire(fireTime, 0.0f, delegate()
                                {
                                    if (_Skill)
                                    {
                                        DestroyImmediate(_Skill);
                                    }
                                }), true);
                    }
			    }
			break;
		}

		return true;
	}

	public RMSkill ItemSkill
	{
		get
		{
			return _ItemSkill;
		}
		set
		{
			_ItemSkill = value;
		}
	}

    public RMSkill Skill
    {
        get
        {
            return _Skill;
        }
        set
        {
            _Skill = value;
        }
    }

	public RMItem_Magnet SkillMagnet
	{
		get
		{
			return _SkillMagnet;
		}
		set
		{
			_SkillMagnet = value;
		}
	}

	[HideInInspector]
	public GameObject PooledObject
	{
		get
		{
			return _playerGameObject;
		}
	}

	[HideInInspector] 
	public float SpeedAdded
	{
		get
		{
			return speedAdded;
		}

		set
		{
			speedAdded = value;
		}
	}

	public float SpeedDroped
	{
		get 
		{
			return speedDroped ; 
		}

		set 
		{ 
			speedDroped = value; 
		}
	}
    
	/// <summary>
	/// Forward speed = (Speed / m_moveSpeedRange + speedAdded + speedDroped) * _speedMultiplier.
	/// Example: Speed 20, range 1, dash boost 7, damage drop -5 and multiplier 1 give 22. Reading
	/// it also stores the result in m_totalFowardMoveSpeed.
	/// </summary>
	protected float totalFowardMoveSpeed
	{
		get
        {
			m_totalFowardMoveSpeed = (Speed / m_moveSpeedRange + speedAdded + speedDroped) * _speedMultiplier;
			return m_totalFowardMoveSpeed;
		}
	}

	public RMPlayerProperty Prop
	{
		get
		{
			return _Prop;
		}

		set
		{
			_Prop = value;
		}
	}

    [HideInInspector]
	public bool turnend = true;

	protected bool leftcontrol = true;
	protected bool rightcontrol = true;
	protected bool jumpcontrol = true;
	protected bool slidecontrol = true;

	/// <summary>
	/// Seconds since the last lane change, slide and jump. They start at 5, not 0, and Update sets
	/// the ATTACKVALID_* bits while each one is within its Combat_Aim_* limit.
	/// </summary>
	private float _turn_startTime = 5f;
	private float _slide_startTime = 5f;
	private float _jump_startTime = 5f;

    /// <summary>
    /// Character indices 0 to 6; DeleteIndexFromList takes entries out by position.
    /// </summary>
    protected List<int> m_lstCharacterIndex = new List<int>() { 0, 1, 2, 3, 4, 5, 6 };
	protected Queue<SCharacter> m_SCharacterQueue = new Queue<SCharacter>();
    protected List<MTB_QUIZ_MST> m_lstQuizMission = new List<MTB_QUIZ_MST>();

	private MTB_QUIZ_MST m_CurQuizMission = null;
	private int m_QuizAnswer = 0;

	private bool m_MoveOnTutorial = true;

	/// <summary>
	/// One passive list per deck entry, kept in step with m_StarGrade and m_NamePlateGrade. Index 0
	/// is the active character; SaveKillUserInfo and RemoveDeckInfo drop the first entry of all
	/// three together.
	/// </summary>
	protected List<List<PassiveSkillInfo>> m_lstPassiveSkillInfo = new List<List<PassiveSkillInfo>>();
	protected List<int> m_StarGrade = new List<int>();
	protected List<int> m_NamePlateGrade = new List<int>();

	/// <summary>
	/// One automatic resurrection chance per mode. The chance is given up on success, or at the
	/// first check when the passive is missing.
	/// </summary>
	protected bool m_ResurrectionOnMissionMode = true;
	protected bool m_ResurrectionOnInfinityMode = true;

	public int getAgro(int Id)
    {
		if (_Agro.ContainsKey(Id))
        {
			return _Agro[Id];
        }
        return 0;
    }

    /// <summary>
    /// A null user or deck list changes nothing. Otherwise each deck entry adds one grade pair and
    /// one passive list to the existing lists, so a second call appends another full set after the
    /// first.
    /// </summary>
    public void SetMissionUserInfo(MissionUser missionUser)
    {
        if (missionUser == null)
        {
            Debug.LogWarning("mission is null");
            return;
        }
        if (missionUser.deck_list == null)
        {
            Debug.LogWarning("deck list is null");
            return;
        }
        m_UserInfo = missionUser;
		m_League = (int)m_UserInfo.league;
		// Example: a two-entry deck where the second entry has no skills ends with both grade
		// lists and the passive list holding two entries each, the second passive list empty.
		for (int i = 0; i < missionUser.deck_list.Count; i++)
		{
			m_StarGrade.Add(missionUser.deck_list[i].star_grade);
			m_NamePlateGrade.Add(missionUser.deck_list[i].nametag_grade);
			// A deck entry with no skill list still adds its grades and an empty passive list, so
			// the passive list stays in step with the grade lists.
			if(missionUser.deck_list[i].skill_list == null)
			{
			    m_lstPassiveSkillInfo.Add(new List<PassiveSkillInfo>());
			    continue;
			}
			List<PassiveSkillInfo> lstPassiveSkillInfo = new List<PassiveSkillInfo>();
			for (int j = 0; j < missionUser.deck_list[i].skill_list.Count; j++)
			{
				PassiveSkillInfo info = new PassiveSkillInfo();
				info.m_SkillID = missionUser.deck_list[i].skill_list[j].skill_id;
				info.m_SkillLevel = missionUser.deck_list[i].skill_list[j].lv;
				info.m_State = missionUser.deck_list[i].skill_list[j].status;
				lstPassiveSkillInfo.Add(info);
			}
			m_lstPassiveSkillInfo.Add(lstPassiveSkillInfo);
		}
    }

    public MissionUser GetMissionUserInfo()
    {
        return m_UserInfo;
    }

	/// <summary>
	/// Takes the first deck entry off this runner. When an NPC was knocked out by the player, its
	/// league and first grades go to InGameManager before removal. Nothing happens once either
	/// grade list is empty.
	/// </summary>
	public void SaveKillUserInfo()
	{
		if(m_StarGrade.Count <= 0 || m_NamePlateGrade.Count <= 0)
		{
			return;
		}

		if (this is NPCController && m_Attacker != null && m_Attacker is PlayerController)
		{
			OutCharacter info = new OutCharacter();
			info.league = m_League;
			info.star_grade = m_StarGrade[0];
			info.nametag_grade = m_NamePlateGrade[0];
			InGameManager.instance.AddOutCharacter(info);
		}
		m_StarGrade.RemoveAt(0);
		m_NamePlateGrade.RemoveAt(0);
		m_lstPassiveSkillInfo.RemoveAt(0);
	}

	public void SetMoveOnTutorial(bool value)
	{
		m_MoveOnTutorial = value;
	}

	public bool GetMoveOnTutorial()
	{
		return m_MoveOnTutorial;
	}
	
    public void SetQuizMissionOnList(MTB_QUIZ_MST quizMission)
	{
		m_lstQuizMission.Add(quizMission);
	}

	public int GetQuizMissionListCount()
	{
		return m_lstQuizMission.Count;
	}

    /// <summary>
    /// Stores the collider poses for FixedColliderPos and reads the plate step. The camera's motion
    /// blur component is removed and the field nulled, so every later blur block finds null. The
    /// curved-world camera gets the main camera's field of view.
    /// </summary>
    protected virtual void Awake() 
    {	
		FcPos = FrontCollider.localPosition;
        FcRot = FrontCollider.localEulerAngles;
		ScPos = SideCollider.localPosition;
        ScRot = SideCollider.localEulerAngles;

        RcPos = Recognizer.transform.localPosition;
        RcRot = Recognizer.transform.localEulerAngles;
        _plateStep = System.Convert.ToInt16(GameConnector.Instance.mParameters.Combat_NamePlate_Step);

        _blurController = Camera.main.GetComponent<AmplifyMotionEffect>();
        if (_blurController != null)
        {
            Destroy(_blurController);
            _blurController = null;
        }

        Camera.main.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_EagleEye>().fieldOfView = Camera.main.fieldOfView;
	}

	/// <summary>
	/// Resets attack flags, status bits, distances and road tracking, and hides the passive alarm
	/// when there is one.
	/// </summary>
	protected virtual void Start()
    {
        _isBeingAttacked = false;
        _isPossibleAttack = false;
		CharacterStatus = 0;
		RunningLength = 0f;
		WayLength = 0f;
		ChallengeWayLength = 0f;
		MyRoad = null;
		BackupRoad = null;

        if (m_PassiveAlarm != null)
        {
            m_PassiveAlarmText.text = "Passive Skill";
            m_PassiveAlarm.SetActive(false);
        }
    }

    /// <summary>
    /// Outside the mission tutorial this preloads deck entries 1 and 2 as hidden models; m_UserInfo
    /// must already hold at least three deck entries.
    /// </summary>
    public void PreLoadCharacter()
    {
        if (InGameManager.instance.IsMissionMode() && UserData.isMissionTutorial)
        {
            return;
        }

        for (int i = 0; i < 2; i++)
        {
            MakeCharacterList(m_UserInfo.deck_list[i + 1].costume_id);
        }
    }

    /// <summary>
    /// load_model true makes SpawnCharacter only build and parent a model; it still overwrites
    /// Prop._Type and m_CharacterType with this index.
    /// </summary>
    protected virtual void MakeCharacterList(int index = 0)
    {
        SCharacter scharacter;
        scharacter.Index = index;
        scharacter.Model = SpawnCharacter("Character", index, Vector3.zero, AutoCotrol.AIType.Basic, true);
        scharacter.Model.SetActive(false);
        m_SCharacterQueue.Enqueue(scharacter);
    }

	private void OnDestroy()
    {
		// The character model is a separate object, so it is destroyed together with the runner.
		Destroy(_playerGameObject);
	}

    protected virtual void OnClickPause()
	{
	}
	
	protected virtual void OnClickResume()
	{
	}
	
	/// <summary>
	/// Starts the 5-second action-count timer, shows the recharge value, and creates the timer that
	/// lets damage slowdown recover in Update.
	/// </summary>
	protected virtual void OnStartGame()
    {
		_timer_Actioncount = new RMConstTimer(5f);
        SingleObject<InGameUIMgr>.instance.Common.SetActionCountValue(GameConnector.Instance.mParameters.Common_Recharge);

		_speedUpdater2 = new RMConstTimer(GameConnector.Instance.mParameters.Speed_damage_update_interval);
	}

	/// <summary>
	/// Sets the character type, resets action charges to 5 and places the runner. With new_instance
	/// a new model is spawned from the type. Without it the existing model is reused; if there is
	/// none, the method calls itself with new_instance true.
	/// </summary>
	public virtual void Spawn(string name, int index, Vector3 pos, AutoCotrol.AIType ai_type, bool new_instance, float idleTime = 0f)
	{
		Prop._Type = (eCharacterType)index;
		m_CharacterType = (eCharacters)index;
		Prop.MaxActionCount = 5;
		Prop.ActionCount = 5;
		CharactorPos.position = pos;
		gameObject.SetActive(true);

		if (new_instance)
		{
			_playerGameObject = Util.CharSpawner2(m_CharacterType, pos, Quaternion.identity);
		}
		else if (_playerGameObject == null)
		{
			Spawn(name, index, pos, ai_type, true, idleTime);
		}

		if (_playerGameObject != null)
		{
			_playerGameObject.transform.parent = CharactorMesh;
			_playerGameObject.name = name;
			_playerGameObject.SetActive(true);
			_playerGameObject.transform.position = pos;
			_playerGameObject.transform.localEulerAngles = Vector3.zero;
			characterBaseData = _playerGameObject.GetComponent<CharacterBaseData>();

			RoadUnit newWay;
			float newTf;
			// The segment and parameter under the spawn point become wayPoint and moveTM; when the
			// cast finds no segment they keep their earlier values.
			if (GetCurrentPos(out newWay, out newTf))
			{
				wayPoint = newWay;
				moveTM = newTf;
			}

			CharactorAnim = _playerGameObject.GetComponent<Animator>();

			// Hand attachment points are looked up and hidden when the model has a HandPos.
			if (_playerGameObject.GetComponent<HandPos>())
			{
				LeftHand = _playerGameObject.GetComponent<HandPos>().Lefthand;
				RightHand = _playerGameObject.GetComponent<HandPos>().RightHand;
				LeftHand.gameObject.SetActive(false);
				RightHand.gameObject.SetActive(false);
			}

			// SetAI adds and configures the AI, the anim event component is tied to this runner,
			// and the mesh collider becomes a reacting trigger.
			SetAI(m_CharacterType, ai_type);
			RMAnimEvent.CreateComponent(_playerGameObject, this);
			setAsReactor(true);
		}
	}

	/// <summary>
	/// Same steps as the index overload, but the new model comes from prefabName. The fallback for
	/// a missing model calls the index overload, so that model comes from the character type
	/// instead.
	/// </summary>
	public virtual void Spawn(string name, int index, string prefabName, Vector3 pos, AutoCotrol.AIType ai_type, bool new_instance, float idleTime = 0f)
	{
		Prop._Type = (eCharacterType)index;
		m_CharacterType = (eCharacters)index;
		Prop.MaxActionCount = 5;
		Prop.ActionCount = 5;
		CharactorPos.position = pos;
		gameObject.SetActive(true);

		if (new_instance)
		{
			_playerGameObject = Util.CharSpawner2(prefabName, pos, Quaternion.identity);
		}
		else if (_playerGameObject == null)
		{
			Spawn(name, index, pos, ai_type, true, idleTime);
		}

		if (_playerGameObject == null)
		{
			return;
		}

		Transform modelTransform = _playerGameObject.transform;
		modelTransform.parent = CharactorMesh;
		_playerGameObject.name = name;
		_playerGameObject.SetActive(true);
		modelTransform.position = pos;
		modelTransform.localEulerAngles = Vector3.zero;
		characterBaseData = _playerGameObject.GetComponent<CharacterBaseData>();

		RoadUnit currentWay;
		float currentTf;
		if (GetCurrentPos(out currentWay, out currentTf))
		{
			wayPoint = currentWay;
			moveTM = currentTf;
		}

		CharactorAnim = _playerGameObject.GetComponent<Animator>();

		if (_playerGameObject.GetComponent<HandPos>())
		{
			LeftHand = _playerGameObject.GetComponent<HandPos>().Lefthand;
			RightHand = _playerGameObject.GetComponent<HandPos>().RightHand;
			LeftHand.gameObject.SetActive(false);
			RightHand.gameObject.SetActive(false);
		}

		SetAI(m_CharacterType, ai_type);
		RMAnimEvent.CreateComponent(_playerGameObject, this);
		setAsReactor(true);
	}

	/// <summary>
	/// Both paths overwrite the character type. With load_model it only creates a model under
	/// CharactorMesh at zero local pose and returns it. Otherwise it resets charges, moves the
	/// runner and re-attaches the existing model, binding its Animator to animator; it returns null
	/// when there is no model.
	/// </summary>
	public GameObject SpawnCharacter(string name, int index, Vector3 pos, AutoCotrol.AIType ai_type, bool load_model)
	{
		Prop._Type = (eCharacterType)index;
		m_CharacterType = (eCharacters)index;

		if (load_model)
		{
			GameObject model = Util.CharSpawner2(m_CharacterType, pos, Quaternion.identity);
			model.transform.parent = CharactorMesh;
			model.transform.localPosition = Vector3.zero;
			model.transform.localEulerAngles = Vector3.zero;
			return model;
		}

		Prop.MaxActionCount = 5;
		Prop.ActionCount = 5;
		CharactorPos.position = pos;
		gameObject.SetActive(true);

		if (_playerGameObject != null)
		{
			CharactorAnim = _playerGameObject.GetComponent<Animator>();
			animator.anim = CharactorAnim;

			_playerGameObject.transform.parent = CharactorMesh;
			_playerGameObject.name = name;
			_playerGameObject.SetActive(true);
			_playerGameObject.transform.position = pos;
			_playerGameObject.transform.localEulerAngles = Vector3.zero;

			RoadUnit newWay;
			float newTf;
			if (GetCurrentPos(out newWay, out newTf))
			{
				wayPoint = newWay;
				moveTM = newTf;
			}

			if (_playerGameObject.GetComponent<HandPos>())
			{
				LeftHand = _playerGameObject.GetComponent<HandPos>().Lefthand;
				RightHand = _playerGameObject.GetComponent<HandPos>().RightHand;
				LeftHand.gameObject.SetActive(false);
				RightHand.gameObject.SetActive(false);
			}

			SetAI(m_CharacterType, ai_type);
			RMAnimEvent.CreateComponent(_playerGameObject, this);
			setAsReactor(true);
		}

		return _playerGameObject;
	}

	/// <summary>
	/// Prefab-name version of SpawnCharacter with the same two paths; with no existing model it
	/// returns null right after resetting charges and position.
	/// </summary>
	public GameObject SpawnCharacter(string name, int index, string prefabName, Vector3 pos, AutoCotrol.AIType ai_type, bool load_model)
	{
		Prop._Type = (eCharacterType)index;
		m_CharacterType = (eCharacters)index;

		if (load_model)
		{
			GameObject spawned = Util.CharSpawner2(prefabName, pos, Quaternion.identity);
			Transform spawnedTransform = spawned.transform;
			spawnedTransform.parent = CharactorMesh;
			spawnedTransform.localPosition = Vector3.zero;
			spawnedTransform.localEulerAngles = Vector3.zero;
			return spawned;
		}

		Prop.MaxActionCount = 5;
		Prop.ActionCount = 5;
		CharactorPos.position = pos;
		gameObject.SetActive(true);

		if (_playerGameObject == null)
		{
			return _playerGameObject;
		}

		CharactorAnim = _playerGameObject.GetComponent<Animator>();
		animator.anim = CharactorAnim;

		Transform modelTransform = _playerGameObject.transform;
		modelTransform.parent = CharactorMesh;
		_playerGameObject.name = name;
		_playerGameObject.SetActive(true);
		modelTransform.position = pos;
		modelTransform.localEulerAngles = Vector3.zero;

		RoadUnit currentWay;
		float currentTf;
		if (GetCurrentPos(out currentWay, out currentTf))
		{
			wayPoint = currentWay;
			moveTM = currentTf;
		}

		if (_playerGameObject.GetComponent<HandPos>())
		{
			LeftHand = _playerGameObject.GetComponent<HandPos>().Lefthand;
			RightHand = _playerGameObject.GetComponent<HandPos>().RightHand;
			LeftHand.gameObject.SetActive(false);
			RightHand.gameObject.SetActive(false);
		}

		SetAI(m_CharacterType, ai_type);
		RMAnimEvent.CreateComponent(_playerGameObject, this);
		setAsReactor(true);

		return _playerGameObject;
	}

	/// <summary>
	/// Adds the AI component for ai_type; an unlisted value leaves _AI as it was. Then it finds the
	/// character index: the raw type in the MAX method, otherwise the cha_idx of the costume whose
	/// costume_idx matches. That costume lookup needs a match in meta data.
	/// </summary>
	private void SetAI(eCharacters char_type, AutoCotrol.AIType ai_type)
	{
		switch (ai_type)
		{
		case AutoCotrol.AIType.Basic:
			_AI = AutoCotrol.CreateComponent(gameObject);
			break;
		case AutoCotrol.AIType.Dash:
			_AI = AutoControl_Dash.CreateComponent(gameObject);
			break;
		case AutoCotrol.AIType.Chase:
			_AI = AutoControl_Chaser.CreateComponent(gameObject, null);
			break;
		case AutoCotrol.AIType.Boss:
			_AI = AutoControl_Boss.CreateComponent(gameObject, null);
			break;
		case AutoCotrol.AIType.New:
			_AI = AI_Character.CreateComponent(gameObject);
			break;
		}

		string aiName = string.Empty;
		int characterIndex = -1;
		if (GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.MAX)
		{
			characterIndex = (int)char_type;
		}
		else
		{
			m_Costum = MetaData.instance.mMetaCharacterData.meta_costume_list.Find((GALBENO.PACKET.MTB_COSTUME_MST p) => p.costume_idx.Equals((int)char_type));
			characterIndex = m_Costum.cha_idx;
		}

		// Indices 0-20 fall into seven groups 7 apart, so 1, 8 and 15 load the same AI prefab
		// folder. 21 has its own folder, and any other index leaves aiName empty.
		switch (characterIndex)
		{
		case 0:
		case 7:
		case 14:
			aiName = "YooJaeSeok";
			break;
		case 1:
		case 8:
		case 15:
			aiName = "KimJongKuk";
			break;
		case 2:
		case 9:
		case 16:
			aiName = "LeeKwangSoo";
			break;
		case 3:
		case 10:
		case 17:
			aiName = "SongJiHyo";
			break;
		case 4:
		case 11:
		case 18:
			aiName = "Gary";
			break;
		case 5:
		case 12:
		case 19:
			aiName = "HaHa";
			break;
		case 6:
		case 13:
		case 20:
			aiName = "JiSeokJin";
			break;
		case 21:
			aiName = "Space";
			break;
		}

		// The player copies the AI_Character settings of the Training prefab. An NPC copies those
		// of the Level_N child of its own prefab, with N from 1 to 3 taken from the mission AI
		// setting or, for Unlimit, from the league; any other league result stays at level 1.
		int level = 1;
		if (this is PlayerController)
		{
			aiName = "Training";
			GameObject aiObj = Instantiate(Resources.Load("AI/" + aiName)) as GameObject;
			if (aiObj != null)
			{
				AI_Character aiCharacter = aiObj.GetComponent<AI_Character>();
				if (aiCharacter != null)
				{
					// The settings are copied onto this object, _AI.Set() is called, and the
					// temporary prefab instance is destroyed.
					MapUtil.CopyComponent(aiCharacter, gameObject);
					_AI.Set();
					DestroyObject(aiObj);
				}
			}
		}
		else
		{
			switch (GameConnector.Instance.GameInfo.AIType)
			{
			case eMissionAI.Easy:
				level = 1;
				break;
			case eMissionAI.Normal:
				level = 2;
				break;
			case eMissionAI.Hard:
				level = 3;
				break;
			case eMissionAI.Unlimit:
				eMissionAI aiLevel = CharacterUtil.GetAILevel(m_UserInfo.league);
				Debug.Log("player league = " + m_UserInfo.league.ToString());
				Debug.Log("ai level on mission mode = " + aiLevel.ToString());
				if (aiLevel == eMissionAI.Easy)
				{
					level = 1;
				}
				else if (aiLevel == eMissionAI.Normal)
				{
					level = 2;
				}
				else if (aiLevel == eMissionAI.Hard)
				{
					level = 3;
				}
				break;
			}

			GameObject aiObj = Instantiate(Resources.Load("AI/" + aiName)) as GameObject;
			AI_Character aiCharacter = aiObj.transform.FindChild("Level_" + level.ToString()).GetComponent<AI_Character>();
			MapUtil.CopyComponent(aiCharacter, gameObject);
			_AI.Set();
			DestroyObject(aiObj);
		}
	}

	public virtual void ChangeToOtherCharacter(ControllerType type)
	{
	}

	/// <summary>
	/// Waits one frame, then sets world and then local angles. The local angles are written last,
	/// so they decide the final rotation.
	/// </summary>
	public IEnumerator SetAngles(Vector3 angle, Vector3 angle2)
	{
		yield return null;

		if (_playerGameObject != null)
		{
			_playerGameObject.transform.eulerAngles = angle;
			_playerGameObject.transform.localEulerAngles = angle2;
		}
	}

	protected void FixedColliderPos()
	{
		FrontCollider.localPosition = FcPos;
		FrontCollider.localEulerAngles = FcRot;
		SideCollider.localPosition = ScPos;
		SideCollider.localEulerAngles = ScRot;
		Recognizer.transform.localPosition = RcPos;
		Recognizer.transform.localEulerAngles = RcRot;
	}

	/// <summary>
	/// The order matters: CheckSection and CheckLane cast down to below contactYGround, which
	/// CheckGround has just updated, and CheckSection copies that height when it finds no section.
	/// </summary>
	protected void CheckRoad()
	{
		CheckGround();
		CheckSection();
		CheckLane();
	}

	protected virtual void Update()
    {
		FixedColliderPos();

		CheckRoad();

        // Damage recovery: on each timer tick a negative speedDroped rises by
        // Speed_damage_update_amount and stops at 0. For example, -6 with an amount of 2 is back
        // to 0 after three ticks.
        if (_speedUpdater2 != null && _speedUpdater2.checkFireTime() && speedDroped < 0.0f)
        {
            speedDroped += GameConnector.Instance.mParameters.Speed_damage_update_amount;
            if (speedDroped > 0.0f)
            {
                speedDroped = 0.0f;
            }
        }

		// Each action clock keeps its ATTACKVALID bit set for Combat_Aim_* seconds after the
		// action. TurnMove and NewTurnMove reset the turn clock on every frame of a lane change,
		// so that window is counted from the end of the move.
		_turn_startTime += Time.deltaTime;
		if ( _turn_startTime > GameConnector.Instance.mParameters.Combat_Aim_Move )
		{
			_status &= ~RunPlayer.EStatus.ATTACKVALID_TURN;
		} else
        {
			_status |= RunPlayer.EStatus.ATTACKVALID_TURN;
        }

		_slide_startTime += Time.deltaTime;
		if ( _slide_startTime > GameConnector.Instance.mParameters.Combat_Aim_Slide )
		{
			_status &= ~RunPlayer.EStatus.ATTACKVALID_SLIDE;
		}
		else
        {
			_status |= RunPlayer.EStatus.ATTACKVALID_SLIDE;
        }

		_jump_startTime += Time.deltaTime;
		if ( _jump_startTime > GameConnector.Instance.mParameters.Combat_Aim_Jump )
		{
			_status &= ~RunPlayer.EStatus.ATTACKVALID_JUMP;
		} else
        {
			_status |= RunPlayer.EStatus.ATTACKVALID_JUMP;
        }

		// A pending hammer hit waits until the runner is on the ground and not sliding, then
		// starts the slowdown once.
		if (HammmerDamage && !bInAir && !bInSliding)
		{
			HammmerDamage = false;
			StartCoroutine(OnDamageSlowSpeed());
		}

        // Item timers count down while the game is not paused and reset their effects when they
        // run out.
        ProceeJumpHeightItem();
        ProcessMoveSpeedItem();
        ProcessGoldItem();
    }

	protected void RunMove()
	{
		if (wayPoint == null)
		{
			return;
		}

		// Forward motion is computed first. During a lane change the turn step uses the current
		// position instead, so FowardMove only supplies moveTM and facing while turnend is false.
		Vector3 newPos = FowardMove();

		if (turnStart)
		{
			newPos = TurnMove(newPos);
		}
		else
		{
			newPos = NewTurnMove(newPos);
		}

		// Height: in the air it follows the jump or dive arc; on a section it snaps to the
		// section; above the ground it snaps down when within 0.5 units and starts a dive for a
		// bigger drop. For example, at height 3 over ground at 1 the runner becomes airborne with
		// bDiveFlag set.
		if (bInAir)
		{
			if (bDiveFlag)
			{
				DiveHeight();
			}
			else
			{
				JumpHeight();
			}
		}
		else if (isSection)
		{
			currentHeight = contactYSection;
		}
		else if (currentHeight > contactYGround)
		{
			if (currentHeight - contactYGround > 0.5f)
			{
				float fallHeight = currentHeight - contactYGround;
				bDiveFlag = true;
				bInAir = true;
				divetime = fallHeight * 0.1f;
				animator.Jump();
			}
			else
			{
				currentHeight = contactYGround;
			}
		}
		else
		{
			currentHeight = contactYGround;
		}

		// The Road is the segment's grandparent. On entering a road that is neither the current
		// nor the previous one, the old road's full length is added to WayLength and
		// ChallengeWayLength. With isDistanceInit only 1 - PreMoveValue of it is added to the
		// challenge total, once: a 100-unit road with PreMoveValue 0.4 adds 60.
		Road road = wayPoint.transform.parent.parent.GetComponent<Road>();
		if (MyRoad != road && BackupRoad != road)
		{
			if (MyRoad != null)
			{
				BackupRoad = MyRoad;
				WayLength += MyRoad.GetRoadLength();
				if (isDistanceInit)
				{
					ChallengeWayLength += MyRoad.GetRoadLength() * (1f - PreMoveValue);
					isDistanceInit = false;
				}
				else
				{
					ChallengeWayLength += MyRoad.GetRoadLength();
				}
				isNewRoad = true;
			}
			MyRoad = road;
		}

		// Until the first road change, the challenge length subtracts PreMoveValue: road 100,
		// PreMoveValue 0.4 and moveTM 0.7 give 30. After a road change the full moveTM counts.
		if (moveTM < 1f)
		{
			RunningLength = WayLength + MyRoad.GetRoadLength() * moveTM;
			if (!isNewRoad)
			{
				ChallengeRunningLength = ChallengeWayLength + MyRoad.GetRoadLength() * (moveTM - PreMoveValue);
			}
			else
			{
				ChallengeRunningLength = ChallengeWayLength + MyRoad.GetRoadLength() * moveTM;
			}
		}

		CharactorPos.position = new Vector3(newPos.x, currentHeight, newPos.z);

		// Runners ahead of the local player, or less than 10 units behind, get the curved-world
		// bend around the main camera; runners further back keep their flat position.
		if (InGameManager.instance.Player.RunningLength - 10f <= RunningLength)
		{
			CharactorPos.position = VacuumShaders.CurvedWorld.CurvedWorld_Controller.TransformPoint(CharactorPos.position, (VacuumShaders.CurvedWorld.BEND_TYPE)2, VacuumShaders.CurvedWorld.CurvedWorld_Controller.get.GetBend(), VacuumShaders.CurvedWorld.CurvedWorld_Controller.get.GetBias(), Camera.main.transform.position);
		}

		// The final height is never below zero.
		if (CharactorPos.position.y < 0f)
		{
			CharactorPos.position = new Vector3(CharactorPos.position.x, 0f, CharactorPos.position.z);
		}
	}

	public void SetPreDistance()
	{
		PreMoveValue = moveTM;
	}

	protected Vector3 FowardMove()
	{
		// While stopped the position stays and moveTM does not move forward.
		if (bInStop)
		{
			return CharactorPos.position;
		}
		Vector3 newPos;
		int sign = 1;

		// Move advances moveTM by speed times smoothDeltaTime, and the runner turns to face the
		// segment tangent at the new parameter.
		newPos = wayPoint.Move(ref moveTM, ref sign, totalFowardMoveSpeed * Time.smoothDeltaTime );
		CharactorRot.forward = wayPoint.GetTangent(moveTM);

		// When Move reports sign -1, CheckNewWay casts ahead by the distance moved, measured
		// without height change. If it finds a new segment, that segment becomes current and
		// _currentBlock counts it; if not, the position from Move is kept.
		if (sign == -1)
		{	
			Vector3 checkPos;
			Vector3 yMove = CharactorPos.position;
			yMove.y = newPos.y;
			float checkDistance = Vector3.Distance(newPos, yMove);
			if (CheckNewWay(sign, checkDistance, out checkPos))
			{
				_currentBlock++;
				newPos = checkPos;
				sign = 1;
	
			}
		}

		return newPos;
	}

	/// <summary>
	/// Used only when turnStart is set. It moves straight toward turnMove at 1.5 times the sum of
	/// the speed terms, 1.8 in the air, ignoring _speedMultiplier. Within 0.01 units horizontally
	/// it snaps to turnMove, switches to turnWay and clears SHOULDERATTACK.
	/// </summary>
	protected Vector3 TurnMove(Vector3 newPos)
	{
		Vector3 MOVE = newPos;
		if (!turnend)
		{
			Vector3 targetPos = CharactorPos.position;
			if (bInAir)
			{
				MOVE = Vector3.MoveTowards(targetPos, turnMove, (Speed + speedAdded + speedDroped) * 1.8f * Time.smoothDeltaTime);
			} else
			{
				MOVE = Vector3.MoveTowards(targetPos, turnMove, (Speed + speedAdded + speedDroped) * 1.5f * Time.smoothDeltaTime);
			}

			Vector3 aa = new Vector3(MOVE.x, 0, MOVE.z);
			Vector3 bb = new Vector3(turnMove.x, 0, turnMove.z);
			_dist_turnMove = Vector3.Distance(aa, bb);
		
			_turn_startTime = 0;

			if (_dist_turnMove < 0.01f)
			{
				turnend = true;
				MOVE = turnMove;
				wayPoint = turnWay;
				moveTM = turnNewTM;
                _status &= ~RunPlayer.EStatus.SHOULDERATTACK;
				return MOVE;
			}
			return MOVE;
		}

		return MOVE;
	}

	/// <summary>
	/// Offset lane change. Each frame the runner moves forward by the full speed times
	/// _speedMultiplier (zero while stopped) and sideways by half the speed (0.8 in the air), taken
	/// out of NewturnMove. With Speed 20 on the ground and 0.02 s frames the sideways step is 0.2
	/// units, so the 2-unit offset shrinks by 0.2 a frame.
	/// </summary>
	private Vector3 NewTurnMove(Vector3 newPos)
	{
		Vector3 MOVE = newPos;
		float _sideMoveSpeed = (Speed + speedAdded + speedDroped) * _speedMultiplier * Time.smoothDeltaTime;
		float _frontMoveSpeed = (Speed + speedAdded + speedDroped) * 0.5f * Time.smoothDeltaTime;

		if (bInAir)
		{
			_frontMoveSpeed = (Speed + speedAdded + speedDroped) * 0.8f * Time.smoothDeltaTime;
		}
		if (bInStop)
		{
			_sideMoveSpeed = 0f;
		}

		if (!turnend)
		{
			Vector3 oldPos = NewturnMove;
			Vector3 newMove = CharactorRot.forward * _sideMoveSpeed + oldPos.normalized * _frontMoveSpeed;
			NewturnMove -= oldPos.normalized * _frontMoveSpeed;

			Vector3 aa = NewturnMove;
			Vector3 bb = oldPos;
			_dist_turnMove = Vector3.Distance(aa, bb);
		
			_turn_startTime = 0;
			// While the offset left is larger than this frame's step, the runner keeps stepping.
			// Otherwise it applies what is left, switches to turnWay, takes moveTM from the
			// nearest point and clears SHOULDERATTACK.
			if ( NewturnMove.magnitude > newMove.magnitude )
			{
				MOVE = CharactorPos.position + newMove;
				
			} else
			{
				turnend = true;
				wayPoint = turnWay;
				newMove = CharactorRot.forward * _sideMoveSpeed + NewturnMove;
				MOVE = CharactorPos.position + newMove;
				NewturnMove = Vector3.zero;
				moveTM = turnWay.GetNearestPoint(MOVE);
                _status &= ~RunPlayer.EStatus.SHOULDERATTACK;
			}
	
			return MOVE;
		}

		return MOVE;
	}

	// Slide
	protected bool Slide()
	{
        // Refused before the mission starts, while back-tumbling, or while already sliding.
        // Otherwise it opens the slide attack window, cancels a pending high jump, and lowers the
        // camera for half a second before the defaults come back.
        if (!InGameManager.instance._isMissioStart || (_status & RunPlayer.EStatus.BACKDUMBLED) != 0)
		{
			return false; 
		}

		if ( animator.isState(RunPlayerAnimation.slidingState) )
		{
			return false;
		}

		_slide_startTime = 0;
		bInJumpHigh = false;

        animator.Sliding();

		SoundPlayer.Instance.PlaySound("ingame_slide_effect_01", 1, transform.position);

		StartCoroutine(I_CamMove(2.0f, 11.0f));

        return true;
	}

	private void JumpHeight()
	{
		// With k = Speed/(Game_Jump_Dist+7), velocity falls by dt*k*jumpAcceleration and height
		// rises by velocity*dt*k/1.2*m_jumpHeightRange. The peak therefore depends on the push,
		// not on speed, but a faster runner lands sooner. Example: Speed 20 and Game_Jump_Dist 3
		// give k 2, so at dt 0.02 velocity drops by 2.8 per frame.
		upwardVelocity -= Time.smoothDeltaTime * (Speed / (GameConnector.Instance.mParameters.Game_Jump_Dist + 7)) * jumpAcceleration; 
		if (bInJumpHigh)
		{
			upwardVelocity = Mathf.Clamp( upwardVelocity, -hightJumpPush, hightJumpPush);
		} else
		{
			upwardVelocity = Mathf.Clamp( upwardVelocity, -jumpPush, jumpPush);
		}
		currentHeight += upwardVelocity * ( Time.smoothDeltaTime * (Speed / (GameConnector.Instance.mParameters.Game_Jump_Dist + 7))) / 1.2f * m_jumpHeightRange ;

        // When Speed is at or below Speed_Hammer_Slow outside Infinity mode, a second step at
        // Speed_normal is added on top, so a hammer-slowed runner's jump still moves on at about
        // normal pace.
        if (GameConnector.Instance.mParameters.Speed_Hammer_Slow >= Speed && GameConnector.Instance.mStageInfo.MethdType != eGAME_METHOD.INFINITY)
        {
            upwardVelocity -= Time.smoothDeltaTime * (GameConnector.Instance.mParameters.Speed_normal / (GameConnector.Instance.mParameters.Game_Jump_Dist + 7) ) * jumpAcceleration;

            currentHeight += upwardVelocity * (Time.smoothDeltaTime * (GameConnector.Instance.mParameters.Speed_normal / (GameConnector.Instance.mParameters.Game_Jump_Dist + 7)) ) / 1.2f * m_jumpHeightRange;
        }

		// Check Landing 
		if (isSection)
		{
			// Landing snaps to the section or ground height, cancels the high jump, clears bInAir
			// and ends the jump animation through onLanding.
			if (currentHeight < contactYSection)
			{
				onLanding();
				bInJumpHigh = false;
				currentHeight = contactYSection;
				bInAir = false;
				if (bDiveFlag) {
					return;
				}
			}
		} else
		{
			if (currentHeight < contactYGround)
			{
				onLanding();
				bInJumpHigh = false;
				currentHeight = contactYGround;
				bInAir = false;
				if (bDiveFlag) {
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Falling from a ledge: velocity drops by jumpAcceleration per second and stays between -15
	/// and 0, and height falls by twice the velocity, so the fastest fall is 30 units per second.
	/// Landing clears both bInAir and bDiveFlag.
	/// </summary>
	private void DiveHeight()
	{
		animator.JumpStep(Mathf.Lerp(0.5f, 1.0f, Time.smoothDeltaTime));
		upwardVelocity -= Time.smoothDeltaTime * jumpAcceleration; 

		upwardVelocity = Mathf.Clamp( upwardVelocity, -15f, 0f);

		currentHeight += upwardVelocity * Time.smoothDeltaTime / 0.5f;

		// Check Landing 
		if (isSection)
		{
			if (currentHeight <= contactYSection)
			{
				onLanding();
				currentHeight = contactYGround;
				bInAir = false;
				bDiveFlag = false;
			}
		} else
		{
			if (currentHeight <= contactYGround)
			{
				onLanding();
				currentHeight = contactYGround;
				bInAir = false;
				bDiveFlag = false;
			}
		}
	}

	/// <summary>
	/// A back jump lands with the back-jump variant of the end animation, then m_BackJump is
	/// cleared.
	/// </summary>
	private void onLanding()
	{
		if (m_BackJump)
		{
			animator.JumpEnd(true);
			m_BackJump = false;
		}
		else
		{
			animator.JumpEnd(false);
		}
	}

	/// <summary>
	/// Sets camera distance and height. With is_back, all camera values go back to their defaults
	/// after half a second.
	/// </summary>
	protected IEnumerator I_CamMove(float height, float dist, bool is_back = true)
	{
		CameraController.instance.distance = dist;
		CameraController.instance.height = height; 

		if ( is_back )
		{
			yield return new WaitForSeconds(0.5f);	
			
			setCameraParameters(0, 0, 0, 0);
		}
	}

	public void RunStop()
	{
		Speed = 0;
	}

	/// <summary>
	/// The blur maximum always follows the requested speed. Speed itself is only replaced while
	/// neither slow nor fast is active, and then speedAdded and speedDroped are zeroed too,
	/// cancelling any dash boost or damage drop.
	/// </summary>
	public void SetSpeed(float _speed)
	{
		if(_blurController != null)
		{
			_blurController.MaxVelocity = _speed;
		}

		if ((bInSlow == false && bInFast == false) )
		{
			Speed = _speed;
			SpeedAdded = 0;
			SpeedDroped = 0;
		}
	}

	/// <summary>
	/// Stops the dash animation and goes back to normal speed and run animation speed; the speed
	/// part is skipped while slow or fast is active.
	/// </summary>
	public void SetSpeedNormal()
	{
		animator.DashStop();
		SetSpeed(normalSpeed);
		animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
	}

	public void InputLeft(bool isMy = true)
	{
        // isMy false sets SHOULDERATTACK and true clears it. A finished lane change or the end of
        // SlowDown clears it as well.
        if (!isMy)
        {
            _status |= RunPlayer.EStatus.SHOULDERATTACK;
        }
        else
        {
            _status &= ~(RunPlayer.EStatus.SHOULDERATTACK);
        }

		// Outside the tutorial of the current method the move is refused when left control is off,
		// or while slipped, shoulder-attacked, back-tumbling or attacking, or before the mission
		// starts. In a tutorial those checks are skipped, and an NPC moves only once per
		// SetMoveOnTutorial(true), because m_MoveOnTutorial is cleared here.
		bool isAvailableFunction = false;
		switch (GameConnector.Instance.mStageInfo.MethdType)
		{
		case eGAME_METHOD.QUIZ:
		case eGAME_METHOD.CRASHGOURD:
		case eGAME_METHOD.BATTLE:
			if (!UserData.isMissionTutorial)
			{
				isAvailableFunction = true;
			}
			break;
		
		case eGAME_METHOD.INFINITY:
			if (!UserData.isInfinityTutorial)
			{
				isAvailableFunction = true;
			}
			break;
		
		default: 
			isAvailableFunction = true;
			break;
		}

		if (isAvailableFunction)
		{
            if (leftcontrol == false || (_status & RunPlayer.EStatus.SLIPPED) != 0 || (_status & RunPlayer.EStatus.SHOULDERATTACK) != 0 || (_status & RunPlayer.EStatus.BACKDUMBLED) != 0 || (_status & RunPlayer.EStatus.ATTACKING) != 0 || !InGameManager.instance._isMissioStart)
            {
                return;
            }
		}
		else
		{
			if (this is NPCController && m_MoveOnTutorial == false)
			{
				return;
			}
			m_MoveOnTutorial = false;
		}

        // Sound and animation play only when no lane change is running. A runner already in the
        // left lane stops here without moving.
        if (turnend)
        {
            SoundPlayer.Instance.PlaySound("ingame_line_effect_01", 1, transform.position);
            animator.Left();
        }

		if (m_MoveOnTutorial)
		{
			m_MoveOnTutorial = false;
		}

		// A lane change starts only when CheckMoveLane finds ground 1.5 units to the left; turnend
		// false then hands the lateral motion to RunMove's turn step.
		if (curLane != CurLane.Left)
        {
            if (LeftLaneCheck() == true)
            {
                turnend = false; 
            }
            else
            {
                return;
            }
        }
	}
	
	/// <summary>
	/// Mirror of InputLeft, using rightcontrol, RightLaneCheck and the right lane as the edge.
	/// </summary>
	public void InputRight(bool isMy = true)
	{
        if (!isMy)
        {
            _status |= RunPlayer.EStatus.SHOULDERATTACK;
        }
		else
        {
			_status &= ~(RunPlayer.EStatus.SHOULDERATTACK);
        }

		bool isAvailableFunction = false;
		switch (GameConnector.Instance.mStageInfo.MethdType)
		{
		case eGAME_METHOD.QUIZ:
		case eGAME_METHOD.CRASHGOURD:
		case eGAME_METHOD.BATTLE:
			if (!UserData.isMissionTutorial)
			{
				isAvailableFunction = true;
			}
			break;
		
		case eGAME_METHOD.INFINITY:
			if (!UserData.isInfinityTutorial)
			{
				isAvailableFunction = true;
			}
			break;
		
		default: 
			isAvailableFunction = true;
			break;
		}

		if (isAvailableFunction)
		{
            if (rightcontrol == false || (_status & RunPlayer.EStatus.SLIPPED) != 0 || (_status & RunPlayer.EStatus.SHOULDERATTACK) != 0 || (_status & RunPlayer.EStatus.BACKDUMBLED) != 0 || (_status & RunPlayer.EStatus.ATTACKING) != 0 || !InGameManager.instance._isMissioStart)
            {
                return;
            }
		}
		else
		{
			if (this is NPCController && m_MoveOnTutorial == false)
			{
				return;
			}
			m_MoveOnTutorial = false;
		}

        if (turnend)
        {
            SoundPlayer.Instance.PlaySound("ingame_line_effect_01", 1, transform.position);
            animator.Right();
        }

		if (m_MoveOnTutorial)
		{
			m_MoveOnTutorial = false;
		}

		if (curLane != CurLane.Right)
        {
            if (RightLaneCheck() == true)
            {
                turnend = false;
            }
            else
            {
                return;
            }
        }
	}

	// Air 
	public void InputJump()
    {
        // Works only from the ground: it sets upwardVelocity to jumpPush, or hightJumpPush when a
        // high jump is pending, opens the jump attack window and makes the runner airborne.
        // Pressing in the air does nothing.
        if (jumpcontrol == false || (_status & RunPlayer.EStatus.SLIPPED) != 0 || !InGameManager.instance._isMissioStart || (_status & RunPlayer.EStatus.BACKDUMBLED) != 0)
		{
			return;
		}

        if (bInAir == false)
        {
            if (bInJumpHigh)
            {
                SoundPlayer.Instance.PlaySound("ingame_jump_effect_03", 1, transform.position);
                upwardVelocity = hightJumpPush;
            }
            else
            {
                SoundPlayer.Instance.PlaySound("ingame_jump_effect_01", 1, transform.position);
                upwardVelocity = jumpPush;
            }

			_jump_startTime = 0;
            animator.Jump();
			bInAir = true;

		}
	}

    protected void InputBackJump()
    {
		// Refused for the same reasons as InputJump except BACKDUMBLED, which backDumble sets just
		// before calling this. In the mission tutorial those checks are skipped, NPCs never
		// back-jump, and the player may only at STEP_11, where the tutorial NPC dash starts and
		// the step advances.
		if (!jumpcontrol || (_status & RunPlayer.EStatus.SLIPPED) != 0 || !InGameManager.instance._isMissioStart)
        {
			if (!UserData.isMissionTutorial)
			{
				return;
			}	
		}

		if (UserData.isMissionTutorial)
		{
			if (this is NPCController)
			{
				return;
			}
			
			if (SingleObject<TutorialMgr>.instance.CurMissionTutorial != TutorialMgr.eMissionTutorialStep.STEP_11)
			{
				return;
			}
		}
        
        if (bInAir == false)
        {
            upwardVelocity = GameConnector.Instance.mParameters.Combat_BackDumbleHight;
			m_BackJump = true;
            animator.BackJump();
			if (UserData.isMissionTutorial)
			{
				if (SingleObject<TutorialMgr>.instance.CurMissionTutorial == TutorialMgr.eMissionTutorialStep.STEP_11)
				{
					InGameManager.instance.ProcessDashNPCOnTutorial();
					ProcessTutorial();
				}
			}
            if (characterBaseData == null)
            {
                characterBaseData = _playerGameObject.GetComponent<CharacterBaseData>();
            }
            characterBaseData.playEffect(108, this);
            bInAir = true;
        }
    }

	/// <summary>
	/// From the center it goes left, waits half a second and goes right, ending in the center; from
	/// a side lane it makes one move back toward the center. bMovingTransition stays set until the
	/// moves are issued.
	/// </summary>
	protected IEnumerator I_Left_Right()
	{
		bMovingTransition = true;
		if (curLane == CurLane.Center)
		{
			InputLeft();
			yield return new WaitForSeconds(0.5f);
			InputRight();
		}
		else
		if (curLane == CurLane.Left)
		{
			InputRight();
		}
		else
		{
			InputLeft();
		}

		bMovingTransition = false;
	}

	/// <summary>
	/// Mirror of I_Left_Right, going right first from the center.
	/// </summary>
	protected IEnumerator I_Right_Left()
	{
		bMovingTransition = true;
		if (curLane == CurLane.Center)
		{	
			InputRight();
			yield return new WaitForSeconds(0.5f);
			InputLeft();
		}
		else
		if (curLane == CurLane.Left)
		{
			InputRight();
		}
		else
		{
			InputLeft();
		}
		
		bMovingTransition = false;
	}

	/// <summary>
	/// Casts against the Ground layer, checkDistance ahead, from two units above the runner to two
	/// below the lowest ground seen. If the hit collider's parent has a RoadUnit, that segment
	/// becomes current at its nearest parameter, its point is returned and the map manager gets its
	/// Road. Otherwise newPos is the current position and the result is false.
	/// </summary>
	private bool CheckNewWay(int dir, float checkDistance, out Vector3 newPos)
	{
		RoadUnit roadInfo = null;
		float newTM = 0;
		
		Vector3 upPos = new Vector3(CharactorPos.position.x, CharactorPos.position.y + 2, CharactorPos.position.z) + CharactorRot.forward * checkDistance;
		Vector3 downPos = new Vector3(CharactorPos.position.x, -Mathf.Abs(contactYGround) - 2, CharactorPos.position.z) + CharactorRot.forward * checkDistance;

        if (checkDistance > 0.5f)
        {
            Debug.DebugBreak();
        }

		Debug.DrawLine(upPos, downPos, Color.blue);
		RaycastHit hit;
		if (Physics.Linecast(upPos, downPos, out hit, 1 << LayerMask.NameToLayer("Ground")))
		{
			roadInfo = hit.collider.transform.parent.GetComponent<RoadUnit>();
			if (roadInfo)
			{
                newTM = roadInfo.GetNearestPoint(hit.point);
                wayPoint = roadInfo;
                moveTM = newTM;
                newPos = wayPoint.Interpolate(moveTM);

				RMMapManager.instance.NextMapCheck(roadInfo.transform.parent.parent.GetComponent<Road>());

				return true;
			} else
			{
				newPos = CharactorPos.position;
				return false;
			}
		} else
		{
			newPos = CharactorPos.position;
			return false;
		}
		
	}

	/// <summary>
	/// Casts for Ground 1.5 units toward dir. If a segment is there, a second cast 5 units further
	/// ahead looks for the Noway layer. A Noway hit rejects the move unless a Section lies 5 units
	/// straight ahead and the runner is at least 1.5 units high. On success it returns the hit
	/// height and nearest parameter and stores the current lane in BackupLane.
	/// </summary>
	private bool CheckMoveLane(Vector3 dir, out RoadUnit newWay, out float newTM, out float height)
	{
		newWay = null;
		newTM = 0;
        height = 0;

        Vector3 forwardPos = CharactorRot.forward * 5;

		Vector3 upPos = new Vector3(CharactorPos.position.x, CharactorPos.position.y + 8, CharactorPos.position.z) + dir * 1.5f; 
		Vector3 downPos = new Vector3(CharactorPos.position.x, -Mathf.Abs(contactYGround) - 2, CharactorPos.position.z) + dir * 1.5f;

		RaycastHit hit;
        Debug.DrawLine(upPos, downPos, Color.blue);
        if (Physics.Linecast(upPos, downPos, out hit, 1 << LayerMask.NameToLayer("Ground")))
		{
			newWay = hit.collider.transform.parent.GetComponent<RoadUnit>();
			if (newWay)
			{
				upPos += forwardPos;
				downPos += forwardPos;

				RaycastHit noway;
				if (Physics.Linecast(upPos, downPos, out noway, 1 << LayerMask.NameToLayer("Noway")))
				{
					Vector3 upPosSection = new Vector3(CharactorPos.position.x, CharactorPos.position.y + 8, CharactorPos.position.z) + forwardPos;
					Vector3 downPosSection = new Vector3(CharactorPos.position.x, -Mathf.Abs(contactYGround) - 2, CharactorPos.position.z) + forwardPos;
					RaycastHit _section;
					if (!Physics.Linecast(upPosSection, downPosSection, out _section, 1 << LayerMask.NameToLayer("Section")) || CharactorPos.position.y < 1.5f)
					{
						return false;
					}
				}
				height = hit.point.y;
				newTM = newWay.GetNearestPoint(hit.point);
				BackupLane = curLane;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// turnNewTM adds a lead to the nearest parameter: Speed_turn_air in the air, otherwise
	/// Speed_turn_normal. Because CheckTurn returns false, the offset path is used, starting two
	/// units to the left.
	/// </summary>
	private bool LeftLaneCheck()
	{
		RoadUnit newWay = null;
		float newTM, height;
		if (CheckMoveLane(-CharactorRot.right, out newWay, out newTM, out height))
		{
            if (bInAir)
                turnNewTM = newTM + GameConnector.Instance.mParameters.Speed_turn_air;
            else
			    turnNewTM = newTM + GameConnector.Instance.mParameters.Speed_turn_normal;

			if (CheckTurn(newWay))
			{

				Vector3 NewNewPos = newWay.Interpolate(turnNewTM);
                turnMove = new Vector3(NewNewPos.x, height, NewNewPos.z); 

				turnStart = true;
				
			} else
			{
				NewturnMove = - (CharactorRot.right * 2);
				turnStart = false;
			}

            turnWay = newWay;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Mirror of LeftLaneCheck, starting two units to the right.
	/// </summary>
	private bool RightLaneCheck()
	{
		RoadUnit newWay = null;
		float newTM, height;
		if (CheckMoveLane(CharactorRot.right, out newWay, out newTM, out height))
		{
            if (bInAir)
                turnNewTM = newTM + GameConnector.Instance.mParameters.Speed_turn_air;
            else
                turnNewTM = newTM + GameConnector.Instance.mParameters.Speed_turn_normal;

			if (CheckTurn(newWay))
			{
				
				Vector3 NewNewPos = newWay.Interpolate(turnNewTM);
				turnMove = new Vector3(NewNewPos.x,height,NewNewPos.z); 
				
				turnStart = true;
				
			} else
			{
				NewturnMove = (CharactorRot.right * 2) ;
				turnStart = false;
			}
			
			turnWay = newWay;
			return true;
		}
		
		return false;
	}

	private bool CheckTurn (RoadUnit newWay)
	{
		return false;
    }

    /// <summary>
    /// Casts two units ahead, from two above the runner to below the last ground height;
    /// contactYGround keeps its old value when nothing is hit.
    /// </summary>
    private void CheckGround()
    {
        Vector3 upPos = new Vector3(CharactorPos.position.x, CharactorPos.position.y + 2, CharactorPos.position.z) + CharactorRot.forward * 2;
        Vector3 downPos = new Vector3(CharactorPos.position.x, -Mathf.Abs(contactYGround) - 2, CharactorPos.position.z) + CharactorRot.forward * 2;

        RaycastHit hit;

        if (Physics.Linecast(upPos, downPos, out hit, 1 << LayerMask.NameToLayer("Ground")))
        {
            contactYGround = hit.point.y;
        }
    }

    /// <summary>
    /// Same cast 1.5 units ahead on the Section layer; with no hit the section height becomes the
    /// ground height and isSection is cleared.
    /// </summary>
    private void CheckSection()
    {
        Vector3 upPos = new Vector3(CharactorPos.position.x, CharactorPos.position.y + 2, CharactorPos.position.z) + CharactorRot.forward * 1.5f;
        Vector3 downPos = new Vector3(CharactorPos.position.x, -Mathf.Abs(contactYGround) - 2, CharactorPos.position.z) + CharactorRot.forward * 1.5f;

        RaycastHit hit;

        if (Physics.Linecast(upPos, downPos, out hit, 1 << LayerMask.NameToLayer("Section")))
        {
            contactYSection = hit.point.y;
            isSection = true;
        }
        else
        {
            contactYSection = contactYGround;
            isSection = false;
        }
    }

    /// <summary>
    /// The lane is read from the tag of the ground collider two units ahead (Center, Left or
    /// Right); an empty or other tag leaves curLane as it is.
    /// </summary>
    private void CheckLane()
    {
		Vector3 upPos = new Vector3(CharactorPos.position.x, CharactorPos.position.y + 2, CharactorPos.position.z) + CharactorRot.forward * 2;
		Vector3 downPos = new Vector3(CharactorPos.position.x, -Mathf.Abs(contactYGround) - 2, CharactorPos.position.z) + CharactorRot.forward * 2;

        RaycastHit hit;

		if (Physics.Linecast(upPos, downPos, out hit, 1 << LayerMask.NameToLayer("Ground")))
		{
			string colTag = hit.collider.tag;

            if(string.IsNullOrEmpty(colTag)) 
            {
                return;
            }

			if (colTag.Equals("Center"))
			{
                curLane = CurLane.Center;
			}

			if (colTag.Equals("Right"))
			{
				curLane = CurLane.Right;
			}

			if (colTag.Equals("Left"))
			{
				curLane = CurLane.Left;
			}
		} 
    }

	/// <summary>
	/// Casts straight down from one unit above to ten below the runner. It returns true only when
	/// the hit collider's parent has a RoadUnit, with newTf the nearest parameter on it.
	/// </summary>
	public bool GetCurrentPos(out RoadUnit newWay, out float newTf)
	{
		newWay = null;
		newTf = 0;
		
		RaycastHit posCheck;
		Vector3 upPos = new Vector3(CharactorPos.position.x, CharactorPos.position.y + 1, CharactorPos.position.z);
		Vector3 downPos = new Vector3(CharactorPos.position.x, CharactorPos.position.y + -10, CharactorPos.position.z);
		if (Physics.Linecast(upPos, downPos, out posCheck, 1 << LayerMask.NameToLayer("Ground")))
		{
			newWay = posCheck.collider.transform.parent.GetComponent<RoadUnit>();
			if (newWay)
			{
				newTf = newWay.GetNearestPoint(posCheck.point);
				return true;
			} else
			{
				return false;
			}	
		} else
		{
			return false;
		}
	}

	/// <summary>
	/// Moves the runner and, when ground is found under the new point, makes that segment current.
	/// </summary>
	public void setPosition(Vector3 v_pos)
	{
		CharactorPos.position = v_pos;
		
		float newTf;
		RoadUnit newWay;
		if (GetCurrentPos(out newWay, out newTf))
		{
			wayPoint = newWay;
			moveTM = newTf;
		}
	}

	/// <summary>
	/// An argument left at 0 uses its Cam_default_* value, so zero itself can't be set. Damping and
	/// angle offsets always go back to defaults, and the curved-world camera's field of view is
	/// kept equal to the main camera's.
	/// </summary>
	public void setCameraParameters(float dist = 0f, float height = 0f, float width = 0f, float fov = 0f)
	{
		CameraController cc = CameraController.instance;

		var GParameters = GameConnector.Instance.mParameters;

		if (dist == 0)
		{
			cc.distance = GParameters.Cam_default_distance;
		} else
		{
			cc.distance = dist;
		}

		if (height == 0)
		{
			cc.height = GParameters.Cam_default_height;
		} else
		{
			cc.height = height;
		}


		if (width == 0)
		{
			cc.width = GParameters.Cam_default_width;
		} else
		{
			cc.width = width;
		}


		if (fov == 0)
		{
			Camera.main.fieldOfView = GParameters.Cam_default_fov;
		} else
		{
			Camera.main.fieldOfView = fov;
		}

        if (Camera.main.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_EagleEye>())
        {
            Camera.main.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_EagleEye>().fieldOfView = Camera.main.fieldOfView;
        }

        cc.damping = GParameters.Cam_default_damp;

        cc.angle_offset_x = GParameters.Cam_default_angle_offset_x;
        cc.angle_offset_y = GParameters.Cam_default_angle_offset_y;
        cc.angle_offset_z = GParameters.Cam_default_angle_offset_z;


	}

	public virtual void onTargetDie(RunPlayer target)
	{
		if(_AI != null)
		{
			_AI.onTargetDie(target);
		}
	}

	/// <summary>
	/// As an obstacle the mesh collider becomes a trigger with radius 1 and gets one NPC
	/// DamageCollider. Otherwise it becomes solid with radius 0.5 and the DamageCollider is
	/// removed. The radius only changes when the collider is a capsule.
	/// </summary>
	public void setAsObstacle(bool isObstacle)
	{
		Collider _mesh_col = CharactorMesh.GetComponent<Collider>();
		CapsuleCollider cap_col = _mesh_col as CapsuleCollider;
		DamageCollider damageCollider = CharactorMesh.gameObject.GetComponent<DamageCollider>();
		float radius = 1;
		if (isObstacle)
		{
			radius = 1;
			_mesh_col.isTrigger = true;
			if ( damageCollider == null)
			{
				DamageCollider ob = CharactorMesh.gameObject.AddComponent<DamageCollider>();
				ob.obsType = ObstaclesType.NPC;
			}
		} else
		{
			radius = 0.5f;
			_mesh_col.isTrigger = false;
			if ( damageCollider != null)
			{
				DestroyImmediate(damageCollider); 
			}
		}

		if (cap_col != null)
		{
			cap_col.radius = radius; 
		}
	}

	/// <summary>
	/// Same switch as setAsObstacle, with a ReactCollider owned by this runner instead of a
	/// DamageCollider.
	/// </summary>
	public void setAsReactor(bool isReactor)
	{
		Collider _mesh_col = CharactorMesh.GetComponent<Collider>();
		CapsuleCollider cap_col = _mesh_col as CapsuleCollider;
		ReactCollider reactCollider = CharactorMesh.gameObject.GetComponent<ReactCollider>();
		float radius = 1;
		if (isReactor)
		{
			radius = 1;
			_mesh_col.isTrigger = true;
			if ( reactCollider == null)
			{
				ReactCollider re = CharactorMesh.gameObject.AddComponent<ReactCollider>();
				re.obsType = ObstaclesType.NPC;
				re._owner = this;
			}
		} else
		{
			radius = 0.5f;
			_mesh_col.isTrigger = false;
			if ( reactCollider != null)
			{
				DestroyImmediate(reactCollider); 
			}
		}
		
		if (cap_col != null)
		{
			cap_col.radius = radius; 
		}
	}

	protected void onBump(GameObject other)
    {
		// Nothing happens when either runner is stunned or invulnerable, or when the other
		// object's grandparent has no RunPlayer.
		if (bStun || GodMode)
        {
			return;
        }

		RunPlayer player = other.transform.parent.parent.GetComponent<RunPlayer>();
		if(player == null)
		{
			return;
		}
		if (player.bStun || player.GodMode)
		{
			return;
        } 

		// In the mission tutorial only the runner tagged Player pushes, and it always knocks the
		// other runner.
		if (UserData.isMissionTutorial)
		{
			if (this.CompareTag("Player"))
			{
				CollisionMove(this, player);
			}
			return;
		}

        // The second argument to CollisionMove is the one knocked. In the same lane, a runner
        // ahead that has finished turning knocks this one. Otherwise, in either lane case, a
        // runner in the middle of a lane change knocks one that is not, and a tie is a coin flip.
        if (player.curLane == curLane && !player._isDie)
		{
			if (this.isActiveAndEnabled)
			{
				if (player.RunningLength > RunningLength && player.turnend)
				{
					player.BackupLane = player.curLane;
					CollisionMove(player, this);
				} else if (!turnend && player.turnend)
				{
					CollisionMove(this, player);
				} else if (turnend && !player.turnend)
				{
					CollisionMove(player, this);
				}
				else
				{
					if ( Random.Range (0, 2) == 0)
					{
						CollisionMove(this, player);
					} else
					{
						CollisionMove(player, this);
					}
				}
			}
		} else
		{
			if (this.isActiveAndEnabled && !player._isDie)
			{
				if (!turnend && player.turnend)
				{
					CollisionMove(this, player);
				} else if (turnend && !player.turnend)
				{
					CollisionMove(player, this);
				}
				else
				{
					if ( Random.Range (0, 2) == 0)
					{
						CollisionMove(this, player);
					} else
					{
						CollisionMove(player, this);
					}
				}
			}
		}
	}

	/// <summary>
	/// other plays the damage animation and is pushed one lane away from player's BackupLane; if it
	/// is already at that edge, the slow lasts 0.1 s longer instead. Example: other in Center with
	/// player's BackupLane Right leads to other.InputLeft. In the same lane there is no push.
	/// </summary>
	private void CollisionMove(RunPlayer player, RunPlayer other)
    {
		float slowTime = GameConnector.Instance.mParameters.Combat_SlowdownTime;
		other.animator.Damage2();

		if (other.curLane < player.BackupLane)
		{
            if (other.curLane == CurLane.Left)
            {
                slowTime += 0.1f;
            }
            else
            {
				other.InputLeft();
            }
		}
		else
		if (other.curLane > player.BackupLane)
		{
            if (other.curLane == CurLane.Right)
            {
				slowTime += 0.1f;
			}
            else
            {
				other.InputRight(); 
			}
		}
        
		// Both runners' dashes end. A StrongerShoulderAttack passive on player stores an extra
		// slow percentage that other's next SlowDown uses.
		player.onFinishDash();

		other.onFinishDash();

		if (other.CompareTag("Player"))
        {
            CameraController.instance.setCameraShakeImpulseValue(1);
        }

        SoundPlayer.Instance.PlaySound("ingame_crash_effect_01", 1, transform.position);

        if (characterBaseData == null)
        {
            characterBaseData = _playerGameObject.GetComponent<CharacterBaseData>();
        }
        characterBaseData.playEffect(104, this);

        float value = player.GetPassiveSkillValue(PassiveSkill.StrongerShoulderAttack);
        if (value > 0f)
        {
            other.SetSlowAmountByPassiveSkill(value);
        }

		StartCoroutine(other.SlowDown(slowTime));
	}

	/// <summary>
	/// speedAdded becomes -normalSpeed*(1-Combat_SlowdownSpeed); with 20 and 0.6 that is -8.
	/// distance is the gap from the previous speedAdded, so a boost of 7 gives 15.
	/// ResistShoulderAttack gives back value% of it, and a pending m_SlowAmountByPassiveSkill takes
	/// that % more, once.
	/// </summary>
	public IEnumerator SlowDown(float slowdownTime, bool isStunned = true)
    {
        if (isStunned)
        {
            bStun = true;
            _status |= RunPlayer.EStatus.STUNNED;
        }

		float prevSpeed = speedAdded;
		speedAdded = -normalSpeed * (1-GameConnector.Instance.mParameters.Combat_SlowdownSpeed);
		float distance = prevSpeed - speedAdded;
		float value = GetPassiveSkillValue(PassiveSkill.ResistShoulderAttack);
		if (value > 0f)
		{
			speedAdded += distance / 100f * value;
		}
        if (m_SlowAmountByPassiveSkill > 0f)
        {
            speedAdded -= distance / 100f * m_SlowAmountByPassiveSkill;
            m_SlowAmountByPassiveSkill = 0f;
        }
		// After the wait speedAdded goes back to 0 and SHOULDERATTACK and STUNNED clear; bStun is
		// only cleared when this call set it.
		yield return new WaitForSeconds(slowdownTime);
		speedAdded = 0f;
        _status &= ~RunPlayer.EStatus.SHOULDERATTACK;
		_status &= ~(RunPlayer.EStatus.STUNNED);
        if (isStunned)
        {
			bStun = false;
		}
		yield return null;
	}

	/// <summary>
	/// True when other is anywhere in the forward half-space, exactly sideways included, since a
	/// dot product of 0 counts.
	/// </summary>
	public bool IsFront(RunPlayer other)
    {
		Vector3 vDir = (other.CharactorPos.position - CharactorPos.transform.position).normalized;
		float result = Vector3.Dot(vDir, CharactorRot.forward);
		if ( result < 0 )
			return false;
		
		return true;
	}

	public bool IsFront(GameObject other)
	{
		Vector3 vDir = (other.transform.position - CharactorPos.transform.position).normalized;
		float result = Vector3.Dot(vDir, CharactorRot.forward);
		if ( result < 0 )
			return false;
		
		return true;
	}

	/// <summary>
	/// True when the horizontal angle to other is below angle and the height difference is below
	/// maxHeight.
	/// </summary>
	public bool IsInSight(GameObject other, float angle, float maxHeight)
	{
		Vector3 orgPos = other.transform.position - CharactorPos.transform.position;
		float realY = orgPos.y; 
		orgPos.y = 0;
		if (Mathf.Abs(Vector3.Angle(orgPos, CharactorRot.forward)) < angle)
		{
			if (Mathf.Abs(realY) < maxHeight)
			{
				return true;
			}

			return false; 
		}

		return false;
	}
    
	public void setupStatus(CharacterInfoConnector status)
	{
		Prop.Info = status;
	}
	
	
	/// <summary>
	/// Waits startTime and then for any camera cinematic to finish, then starts running at normal
	/// speed, resets the model rotation and puts the camera back to defaults.
	/// </summary>
	public IEnumerator GameStart(float startTime)
    {
		yield return new WaitForSeconds(startTime);

        while (CameraCinematic.Instance.isPlayingCamera())
        {
            yield return null;
        }

        bRunning = true;
		animator.Run(); 
        SetSpeed(normalSpeed);

		_playerGameObject.transform.rotation = Quaternion.identity;

		setCameraParameters(0, 0, 0, 0);
    }

	public void playCinematic(string pathName)
	{
		if (_cinematic)
		{
			_cinematic.Play(pathName, true, gameObject, true, false);
		}
	}

	public bool isPlayingCinematic()
	{
		bool isPlaying = false; 
		if (_cinematic)
		{
			isPlaying = _cinematic.Active;
		}
		return isPlaying;
	}
	
    public bool IsBanana()
    {
        return m_banana;
    }

    public bool IsHammer()
    {
        return m_hammer;
    }

	public IEnumerator OnSlowAndRotate()
	{
        // Looks for the first child named Player, or NPC when the root has an Animator. If one is
        // found, SLIPPED stays set for one second of smoothDeltaTime before the run animation
        // speed comes back. Either way normal speed returns, SLIPPED clears and the banana flag
        // resets.
        Transform transChild = null;
        Transform[] trans = gameObject.GetComponentsInChildren<Transform>();

        foreach (var item in trans)
        {
            if (item.name.Equals("Player"))
            {
                transChild = item;
                break;
            }
            else if (item.name.Equals("NPC") && gameObject.GetComponent<Animator>())
            {
                transChild = item;
                break;
            }
        }

		if (transChild != null)
		{
			float curTime = 0f;
            _status |= RunPlayer.EStatus.SLIPPED;
			while (true)
			{
				if (transChild == null)
				{
                    break;
				}

				curTime += Time.smoothDeltaTime;
				if (curTime >= 1f)
				{
					animator.SetAniSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
					break;
				}

				yield return null;
			}
		}

        SetSpeed(normalSpeed);
		_status &= ~RunPlayer.EStatus.SLIPPED;

        m_banana = false;
	}

	/// <summary>
	/// Hammer hit: ResistHammer shortens Time_Hammer_Slow by its percentage, and a pending
	/// addictive hammer lengthens it by m_AddictiveHammerValue percent, once. Example: 4 s with
	/// resist 25 gives 3 s, and addictive 50 makes it 4.5 s. Both speed changes go through
	/// SetSpeed, so they are skipped while slow or fast is active.
	/// </summary>
	public IEnumerator OnDamageSlowSpeed()
    {
        m_hammer = true;
		
		animator.Damage();

        CameraController.instance.setCameraShakeImpulseValue(1);

        SoundPlayer.Instance.PlaySound("ingame_crash_effect_01", 1, transform.position);

        if (characterBaseData == null)
        {
            characterBaseData = _playerGameObject.GetComponent<CharacterBaseData>();
        }
        characterBaseData.playEffect(104, this);

        float time = GameConnector.Instance.mParameters.Time_Hammer_Slow;
        float value = GetPassiveSkillValue(PassiveSkill.ResistHammer);
        if (value > 0f)
        {
            time -= time / 100f * value;
        }
        if (m_AddictiveHammer)
        {
            m_AddictiveHammer = false;
            time += time / 100f * m_AddictiveHammerValue;
        }
        SetSpeed(GameConnector.Instance.mParameters.Speed_Hammer_Slow);
        animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Hammer_Slow);
		yield return new WaitForSeconds(time);

		SetSpeed(normalSpeed);
		animator.setSpeed(GameConnector.Instance.mParameters.AniSpeed_Run);
        m_hammer = false;
	}

	protected virtual void onAttacked(float damage) { }
	
	/// <summary>
	/// speedDroped becomes -Speed_damage, and DecreaseCollisionSpeedDown gives back its percentage
	/// of the drop from the previous value. Example: previous 0, Speed_damage 10 and value 30 give
	/// -10 + 3 = -7; Update then brings it back to 0.
	/// </summary>
	protected virtual void onDamage(float fDamage)
	{
		float prevSpeed = speedDroped;
		speedDroped = -1 * GameConnector.Instance.mParameters.Speed_damage;
		float distance = prevSpeed - speedDroped;
		float speedValue = GetPassiveSkillValue(PassiveSkill.DecreaseCollisionSpeedDown);
		if (speedValue != 0f)
		{
			speedDroped += distance / 100f * speedValue;
		}
	}
	
	public virtual void PlayAttack(RunPlayer target, float attackVal)
	{
	}

	public List<int> GetIndexList()
	{
		return m_lstCharacterIndex;
	}

	public int GetIndexFromList(int index)
	{
		return m_lstCharacterIndex[index];
	}

	public void DeleteIndexFromList(int index)
	{
		m_lstCharacterIndex.RemoveAt(index);
	}

	/// <summary>
	/// A plate step of 0 or less changes nothing. Otherwise the step is capped at InGameManager's
	/// maximum, and every child named name with a MeshRenderer gets texture step - 1 from the
	/// active deck entry's costume textures.
	/// </summary>
	public void SetNameColor()
	{
		if (PlateStep <= 0)
		{
			return;
		}
		int step = PlateStep;
		if (step > InGameManager.instance.GetMaxPlateStep())
		{
			step = InGameManager.instance.GetMaxPlateStep();
		}

		Transform[] trans = gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < trans.Length; i++)
		{
			if (trans[i].name.Equals("name"))
			{
				MeshRenderer meshRenderer = trans[i].gameObject.GetComponent<MeshRenderer>();
				if (meshRenderer != null)
				{
                    if (m_UserInfo != null)
                    {
                        PacketDeck deckInfo = null;
                        if (m_CurCharacterOffset >= 0 && m_CurCharacterOffset < m_UserInfo.deck_list.Count)
                        {
                            deckInfo = m_UserInfo.deck_list[m_CurCharacterOffset];
                        }

                        if (deckInfo != null && InGameManager.instance.m_lstNameTexture.ContainsKey(deckInfo.costume_id))
                        {
                            List<Texture2D> lstNameTexture = InGameManager.instance.m_lstNameTexture[m_UserInfo.deck_list[m_CurCharacterOffset].costume_id];
                            if (lstNameTexture != null)
                            {
                                meshRenderer.material.mainTexture = lstNameTexture[step - 1];
                            }
                        }
                    }
				}
			}
		}
	}

	public void SetCharacterType(eCharacters type)
	{
		m_CharacterType = type;
		if (GameConnector.Instance.mStageInfo.MethdType != eGAME_METHOD.MAX)
		{
			m_Costum = MetaData.instance.mMetaCharacterData.meta_costume_list.Find((GALBENO.PACKET.MTB_COSTUME_MST p) => p.costume_idx.Equals((int)m_CharacterType));
		}
	}

	public eCharacters GetCharacterType()
    {
		return m_CharacterType;
	}

	/// <summary>
	/// Holds the runner with bInStop while the new model slides in from the right. length = 3 -
	/// (lane+1) gives 3 lanes of 4 units from Left, 2 from Center and 1 from Right, closed at
	/// length*5 units per second, so the slide takes about 0.8 s from any lane.
	/// </summary>
	protected IEnumerator StartNewCharacter(Vector3 pos, Vector3 angle)
	{
		bInStop = true;
		Vector3 dir;
        dir = Vector3.right;
		int length = 3 - ((int)curLane + 1);
		float size = length * 4;
		GameObject newCharacter = _playerGameObject;
		newCharacter.transform.localPosition = dir * size;

        newCharacter.GetComponent<Animator>().Play(RunPlayerAnimation.leftState);

		while (true)
		{
            yield return null;
			float speed = Time.smoothDeltaTime * (length * 5);
			
			size -= speed;
			if (size < 0)
			{
				newCharacter.transform.localPosition = Vector3.zero;
				break;
			}

			newCharacter.transform.localPosition = dir * size;
		}

		bInStop = false;
	}

	public int GetQuizAnswer()
	{
		return m_QuizAnswer;
	}

	/// <summary>
	/// Takes the first queued question as the current question and answer and removes it; for the
	/// player it also shows the localized text. The queue must not be empty.
	/// </summary>
	public void CreateQuizMissionQuestion()
	{
		m_CurQuizMission = m_lstQuizMission[0];
		m_QuizAnswer = m_CurQuizMission.answer;
		if (this is PlayerController)
		{
			LocalString result = ClientMetaData.Instance.MTB_LOCAL_STRING_DATA.bsonList.Find((LocalString p) => p.string_key.Equals(m_CurQuizMission.question));
			SingleObject<InGameUIMgr>.instance.Quiz.SetQuestionText(result.string_value);
			Debug.Log(m_QuizAnswer);
		}
		m_lstQuizMission.RemoveAt(0);
	}

	/// <summary>
	/// Each question is answered once: clearing m_CurQuizMission makes a second call return early.
	/// A correct answer raises the record's count, capped at Game_Quiz_Max_Count. The first time
	/// any record reaches the maximum, m_FinishQuizMode is set and the rank check runs when a
	/// player controller exists. A wrong answer by the player counts achievements.
	/// </summary>
	public void ProcessQuiz(GameObject obj, int answer)
	{
		if (m_CurQuizMission == null)
		{
			return;
		}
		
		m_CurQuizMission = null;
		CharacterRecord record = InGameManager.instance.FindCharacterRecord(obj);
		bool isCorrect = CompareQuizAnswer(answer);
		if (isCorrect)
		{
			if (record != null)
			{
				++record.m_MissionCount;
				if (record.m_MissionCount > GameConnector.Instance.mParameters.Game_Quiz_Max_Count)
				{
					record.m_MissionCount = GameConnector.Instance.mParameters.Game_Quiz_Max_Count;
				}

				if (record.m_ControllerType == ControllerType.Player)
				{
					SingleObject<InGameUIMgr>.instance.Quiz.ProcessAnswer(m_QuizAnswer, true);
				}

				int curRecordIndex = InGameManager.instance.FindCharacterRecordIndex(obj);
				if (curRecordIndex != int.MaxValue)
				{
					SingleObject<InGameUIMgr>.instance.UpdateMissionModeInfo(InGameManager.instance.m_CharacterRecord[curRecordIndex]);
				}
                if (IsAnswerCountToMax(obj) == true && InGameManager.instance.m_FinishQuizMode == false)
                {
                    InGameManager.instance.m_FinishQuizMode = true;
                    if (record.m_ControllerType == ControllerType.Player)
                    {
						PlayerController playerController = obj.GetComponent<PlayerController>();
                        if (playerController != null)
                        {
                            InGameManager.instance.CheckMissionRank();
                        }
                    }
                    else
                    {
                        GameObject playerObj = InGameManager.instance.GetPlayerObjectFromList();
                        if (playerObj != null)
                        {
							PlayerController playerController = playerObj.GetComponent<PlayerController>();
                            if (playerController != null)
                            {
                                InGameManager.instance.CheckMissionRank();
                            }
                        }
                    }
                }
			}
		}
		else
		{
			if (record != null && record.m_ControllerType == ControllerType.Player)
			{
				AchievementProcess.Instance.CountAchievement(AchievementType.QuizeModeX, 1);
				AchievementProcess.Instance.CountAchievement(AchievementType.QuizeModeX300, 1);
				if (m_Costum.cha_idx == 4)
				{
					AchievementProcess.Instance.CountAchievement(AchievementType.QuizeModeX_Gary, 1);
				}
				SingleObject<InGameUIMgr>.instance.Quiz.ProcessAnswer(m_QuizAnswer, false);
			}
		}
	}

	public bool CompareQuizAnswer(int answer)
	{
		if (m_QuizAnswer == answer)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the record for obj has reached Game_Quiz_Max_Count; false when there is no record.
	/// </summary>
	public bool IsAnswerCountToMax(GameObject obj)
	{
		CharacterRecord record = InGameManager.instance.FindCharacterRecord(obj);
		if (record != null)
		{
			if (record.m_MissionCount >= GameConnector.Instance.mParameters.Game_Quiz_Max_Count)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Wrong-answer half of ProcessQuiz, for when no answer was given; it too runs only while a
	/// question is current.
	/// </summary>
	public void ProcessWrongAnswer(GameObject obj)
	{
		if (m_CurQuizMission == null)
		{
			return;
		}

		m_CurQuizMission = null;
		CharacterRecord record = InGameManager.instance.FindCharacterRecord(obj);
		if (record != null && record.m_ControllerType == ControllerType.Player)
		{
			AchievementProcess.Instance.CountAchievement(AchievementType.QuizeModeX, 1);
			AchievementProcess.Instance.CountAchievement(AchievementType.QuizeModeX300, 1);
			if (m_Costum.cha_idx == 4)
			{
				AchievementProcess.Instance.CountAchievement(AchievementType.QuizeModeX_Gary, 1);
			}
			SingleObject<InGameUIMgr>.instance.Quiz.ProcessAnswer(m_QuizAnswer, false);
		}

	}

	public void InitQuizMissionInfo()
	{
		m_CurQuizMission = null;
		if (this is PlayerController)
		{
			SingleObject<InGameUIMgr>.instance.Quiz.HideQuestion();
		}
	}
        
    IEnumerator GodModeTimer()
    {
        yield return new WaitForSeconds(GodModeTime);       
        GodMode = false;
        yield break;
    }
    
    /// <summary>
    /// GodMode makes onBump ignore this runner for GodModeTime seconds, and the model's first
    /// skinned mesh blinks 10 times meanwhile.
    /// </summary>
    public void startGODMode()
    {
        GodMode = true;
        StartCoroutine(GodModeTimer());

		if (CharactorAnim.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().gameObject)
		StartCoroutine(DoBlinks(0.0f, 10, GodModeTime / 25, CharactorAnim.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().gameObject, false));
    }

    /// <summary>
    /// Toggles the renderer numBlinks*2 times, so it ends as it started. It does nothing when the
    /// renderer is disabled at the start.
    /// </summary>
    IEnumerator DoBlinks(float delayedTime, int numBlinks, float seconds, GameObject target, bool destroy)
    {
        yield return new WaitForSeconds(delayedTime);

        if (target && target.GetComponent<SkinnedMeshRenderer>() && target.GetComponent<SkinnedMeshRenderer>().enabled)
        {
            for (int i = 0; i < (numBlinks * 2); i++)
            {
                if (target != null)
                {
                    target.GetComponent<SkinnedMeshRenderer>().enabled = !target.GetComponent<SkinnedMeshRenderer>().enabled;
                    yield return new WaitForSeconds(seconds);
                }                
            }
        }
        yield break;
    }

	/// <summary>
	/// In the infinity tutorial it resumes the game and hides the swipe prompt. In the mission
	/// tutorial it also resets timeScale to 1, advances CurMissionTutorial by one step and hides
	/// the tutorial effects.
	/// </summary>
	public void ProcessTutorial()
	{
		if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
		{
			if (UserData.isInfinityTutorial)
			{
				InGameManager.instance.PauseGame(false);
                InGameManager.instance.m_TutorialState = TutorialState.None;	
				SingleObject<InGameUIMgr>.instance.Tutorial.OffSwipe();
			}
		}
		else
		{
			if (UserData.isMissionTutorial)
			{
				Time.timeScale = 1f;
				InGameManager.instance.PauseGame(false);
				
				SingleObject<TutorialMgr>.instance.CurMissionTutorial++;
				SingleObject<InGameUIMgr>.instance.Tutorial.OffSwipe();
				SingleObject<InGameUIMgr>.instance.Tutorial.DisableTutorialObj();
				SingleObject<InGameUIMgr>.instance.Tutorial.BackJumpEffect.SetActive(false);
				SingleObject<InGameUIMgr>.instance.Tutorial.DashEffect.SetActive(false);
				SingleObject<InGameUIMgr>.instance.Tutorial.AttackEffect.SetActive(false);
				SingleObject<InGameUIMgr>.instance.Tutorial.ItemEffect.SetActive(false);
			}
		}
	}

    public float GetNormalSpeed()
    {
        return normalSpeed;
    }

    /// <summary>
    /// Adds one to this runner's mission count and refreshes the mission UI; without a record
    /// nothing happens.
    /// </summary>
    public void UpdateMissionCount()
    {
        CharacterRecord record = null;
		record = InGameManager.instance.FindCharacterRecord(gameObject);
        if (record != null)
        {
            ++record.m_MissionCount;
            SingleObject<InGameUIMgr>.instance.UpdateMissionModeInfo(record);
        }
    }

    public void UpdateMissionCountOnBattle()
    {
        if (GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.BATTLE)
        {
            UpdateMissionCount();
        }
    }

    /// <summary>
    /// True once this runner's record reaches Game_Gourd_Max_Count.
    /// </summary>
    public bool IsAllGourdCrashed()
    {
        CharacterRecord record = InGameManager.instance.FindCharacterRecord(gameObject);
        if (record != null)
        {
            if (record.m_MissionCount >= GameConnector.Instance.mParameters.Game_Gourd_Max_Count)
            {
                return true;
            }
        }

        return false;
    }

    public void UpdateKillCount()
    {
        CharacterRecord record = null;
		record = InGameManager.instance.FindCharacterRecord(gameObject);
        if (record != null)
        {
            ++record.m_KillCount;
        }
    }

    public void SetAttacker(RunPlayer attacker)
    {
        m_Attacker = attacker;
    }

    public RunPlayer GetAttacker()
    {
        return m_Attacker;
    }

    public bool IsAttackState()
    {
        bool isTurnEnd = false;
        if (animator.isState(RunPlayerAnimation.leftState) == false ||
            animator.isState(RunPlayerAnimation.leftEndState) == false ||
            animator.isState(RunPlayerAnimation.rightState) == false ||
            animator.isState(RunPlayerAnimation.rightEndState) == false)
        {
            if (turnend)
            {
                isTurnEnd = true;
            }
        }

        if (animator.isState(RunPlayerAnimation.runState) == false &&
            animator.isState(RunPlayerAnimation.runidle1State) == false &&
            animator.isState(RunPlayerAnimation.runidle2State) == false && isTurnEnd == false)
        {
            return false;
        }
        return true;
    }

	/// <summary>
	/// Only the active deck entry's passives are searched; the result is null when the list is
	/// empty or the skill is not there.
	/// </summary>
	public PassiveSkillInfo GetPassiveSkill(PassiveSkill skill)
	{
		if (m_lstPassiveSkillInfo.Count > 0)
		{
			List<PassiveSkillInfo> lstPassiveSkill = m_lstPassiveSkillInfo[0];
			for (int i = 0; i < lstPassiveSkill.Count; i++)
			{
				if (lstPassiveSkill[i].m_SkillID == (int)skill)
				{
					return lstPassiveSkill[i];
				}
			}
		}
		return null;
	}

	public List<MTB_SKILL_LVDATA> GetPassiveSkillListInfo(PassiveSkill skill)
	{
		List<MTB_SKILL_LVDATA> lstInfo = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.FindAll(delegate(MTB_SKILL_LVDATA p) { return p.skill_idx.Equals((int)skill); });
		return lstInfo;
	}

	/// <summary>
	/// Level data for a skill id and level, or null when there is no match.
	/// </summary>
	public MTB_SKILL_LVDATA GetPassiveSkillInfo(int index, int level)
	{
		List<MTB_SKILL_LVDATA> lstInfo = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.FindAll(delegate(MTB_SKILL_LVDATA p) { return p.skill_idx.Equals(index); });
		MTB_SKILL_LVDATA info = null;
		if (lstInfo != null)
		{
			info = lstInfo.Find(delegate(MTB_SKILL_LVDATA p) { return p.skill_level.Equals(level); });
		}
		return info;
	}

	/// <summary>
	/// Returns 0 in either tutorial and when the skill is missing, disabled or has no level data.
	/// NPCs get skill_stat_0 unchanged. For the player both branches come to skill_stat_0 times the
	/// stat effect factor: 10 becomes 8 at 0.8 and 12 at 1.2. Any other runner type gets 0.
	/// </summary>
	public float GetPassiveSkillValue(PassiveSkill skillIndex)
	{
		if (InGameManager.instance.IsMissionMode() && UserData.isMissionTutorial)
		{
			return 0f;
		}

		if (GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.INFINITY && UserData.isInfinityTutorial)
		{
			return 0f;
		}

		PassiveSkillInfo info = GetPassiveSkill(skillIndex);
		if (info != null)
		{
			if (info.m_State != eSKILL_STATUS_TYPE.DISABLE)
			{
				MTB_SKILL_LVDATA data = GetPassiveSkillInfo(info.m_SkillID, info.m_SkillLevel);
				if (data != null)
				{
                    if (this is NPCController)
                    {
                        return (float)data.skill_stat_0;
                    }
                    else
                    {
                        if (this is PlayerController)
						{
							float value = (float)data.skill_stat_0;
							if ((float)CharacterUtil.GetStatEffectValue() <= 1f)
							{	
								value -= value * (1f - (float)CharacterUtil.GetStatEffectValue());
							}
							else
							{
								value += value * ((float)CharacterUtil.GetStatEffectValue() - 1f);
							}
							return value;
						}
                    }
				}
			}
		}
		return 0f;
	}

    public void SetSlowAmountByPassiveSkill(float value)
    {
        m_SlowAmountByPassiveSkill = value;
    }

    public float GetSlowAmountByPassiveSkill()
    {
        return m_SlowAmountByPassiveSkill;
    }

	public void SetCritical(bool value)
	{
		m_Critical = value;
	}

	public void SetAddictiveHammer(bool value)
	{
		m_AddictiveHammer = value;
	}

	public void SetAddictiveHammerValue(float value)
	{
		m_AddictiveHammerValue = value;
	}

	public bool GetRessurectionOnMissionMode()
	{
		return m_ResurrectionOnMissionMode;
	}

	public bool GetRessurectionOnInifinityMode()
	{
		return m_ResurrectionOnInfinityMode;
	}

	/// <summary>
	/// One chance per run. The passive value is a percentage, rolled as 1..100 &lt;= value, so 30
	/// revives on rolls 1-30. Success resets the plate step to 1, updates the name color, clears
	/// _isDie and starts running. Without the passive the chance is given up; a failed roll keeps
	/// it for a later death.
	/// </summary>
	public bool ProcessResurrectionOnMissionMode()
	{
		if (m_ResurrectionOnMissionMode)
		{
			float value = GetPassiveSkillValue(PassiveSkill.AutoResurrectionOnMissionMode);
			if (value > 0f)
			{
				int random = UnityEngine.Random.Range(1, 101);
				if (random <= (int)value)
				{
					PlateStep = 1;

					if (this is PlayerController)
					{
						if (m_CurCharacterOffset == 0)
						{
							InGameManager.instance.ProcessNameGradeInstanceItem();
						}
					}
					SetNameColor();
					m_ResurrectionOnMissionMode = false;
					_isDie = false;
					animator.Run();
					return true;
				}
			}
			else
			{
				m_ResurrectionOnMissionMode = false;
			}
		}
		return false;
	}

	/// <summary>
	/// Infinity-mode copy of the mission resurrection, using its own flag and passive.
	/// </summary>
	public bool ProcessResurrectionOnInfinityMode()
	{
		if (m_ResurrectionOnInfinityMode)
		{
			float value = GetPassiveSkillValue(PassiveSkill.AutoResurrectionOnInfinityMode);
			if (value > 0f)
			{
				int random = UnityEngine.Random.Range(1, 101);
				if (random <= (int)value)
				{
					PlateStep = 1;

					if (this is PlayerController)
					{
						if (m_CurCharacterOffset == 0)
						{
							InGameManager.instance.ProcessNameGradeInstanceItem();
						}
					}
					SetNameColor();
					m_ResurrectionOnInfinityMode = false;
					_isDie = false;
					animator.Run();
					return true;
				}
			}
			else
			{
				m_ResurrectionOnInfinityMode = false;
			}
		}
		return false;
	}

    /// <summary>
    /// Passes deck entry index to the player's or the NPC's action counter, whichever this runner
    /// uses; index must be inside the deck.
    /// </summary>
    public void SetActionInfo(int index)
    {
        if (this is PlayerController)
        {
            if (PlayerAction != null && m_UserInfo != null)
            {
                PlayerAction.SetActionInfo(m_UserInfo.deck_list[index]);
            }
        }
        else
        {
            if (Action != null && m_UserInfo != null)
            {
                Action.SetActionInfo(m_UserInfo.deck_list[index]);
            }
        }
	}

	/// <summary>
	/// Drops the first entry of all three deck lists together; each must hold at least one entry.
	/// </summary>
	public void RemoveDeckInfo()
	{
        RMDebug.Log("Remove Deck Info");
		m_StarGrade.RemoveAt(0);
		m_NamePlateGrade.RemoveAt(0);
		m_lstPassiveSkillInfo.RemoveAt(0);
	}

	public int GetLeague()
	{
		if (m_UserInfo != null)
		{
			return (int)m_UserInfo.league;
		}
		return -1;
	}

	/// <summary>
	/// Preloads a hidden model of the first deck entry's costume; like MakeCharacterList it
	/// overwrites the character type.
	/// </summary>
	public void MakeCharacterClone()
    {
        SCharacter scharacter;
        scharacter.Index = m_UserInfo.deck_list[0].costume_id;
        scharacter.Model = SpawnCharacter("Character", m_UserInfo.deck_list[0].costume_id, Vector3.zero, AutoCotrol.AIType.Basic, true);
        scharacter.Model.SetActive(false);
		m_SCharacterQueue.Enqueue(scharacter);
	}

	public void SetNPCIndex(int index)
	{
		m_NPCIndex = index;
	}

	public int GetNPCIndex()
	{
		return m_NPCIndex;
	}
	
	public bool IsBackJump()
	{
		return m_BackJump;
	}

    /// <summary>
    /// The alarm coroutine is started by name so it can be stopped by name: a new alarm restarts
    /// the one-second timer instead of letting an older one hide it early.
    /// </summary>
    public void ShowPassiveSkillAlarm(int index)
    {
        if (ClientMetaData.Instance.MTB_LOCAL_STRING_DATA.bsonList != null)
        {
            LocalString localString = ClientMetaData.Instance.MTB_LOCAL_STRING_DATA.bsonList.Find((LocalString p) => p.string_key.Equals(index));
            if (localString != null)
            {
                StopCoroutine("PostProcessPassiveSkillAlarm");
                m_PassiveAlarm.SetActive(true);
                m_PassiveAlarmText.text = localString.string_value;
                StartCoroutine("PostProcessPassiveSkillAlarm");
            }
        }
    }

    IEnumerator PostProcessPassiveSkillAlarm()
    {
        yield return new WaitForSeconds(1.0f);
        m_PassiveAlarmText.text = string.Empty;
        m_PassiveAlarm.SetActive(false);
        yield break;
    }

	public int GetCharacterOffset()
	{
		return m_CurCharacterOffset;
	}

	public void ToggleAutoPlay()
	{
		AutoPlay = !AutoPlay;
	}

	public bool GetAutoPlay()
	{
		return AutoPlay;
	}

    private void ProceeJumpHeightItem()
    {
        // While the game is not paused, jump-boost time adds up smoothDeltaTime until
        // Game_Jumping_Lifetime, and then the height multiplier goes back to 1.
        if (m_increaseJumpHeight && InGameManager.instance.IsGamePaused() == false)
        {
            m_jumpHeightTime += Time.smoothDeltaTime;
            if (m_jumpHeightTime >= GameConnector.Instance.mParameters.Game_Jumping_Lifetime)
            {
                m_increaseJumpHeight = false;
                m_jumpHeightTime = 0f;
                m_jumpHeightRange = 1f;
            }
        }
    }

    private void ProcessMoveSpeedItem()
    {
        // Same countdown for the slow item against Game_Slow_Lifetime, after which base speed is
        // no longer divided.
        if (m_decreaseMoveSpeed && InGameManager.instance.IsGamePaused() == false)
        {
            m_moveSpeedTime += Time.smoothDeltaTime;
            if (m_moveSpeedTime >= GameConnector.Instance.mParameters.Game_Slow_Lifetime)
            {
                m_decreaseMoveSpeed = false;
                m_moveSpeedTime = 0f;
                m_moveSpeedRange = 1f;
            }
        }
    }

    private void ProcessGoldItem()
    {
        // Same countdown for the gold item against Game_Gold_Lifetime, after which InGameManager
        // resets the gold amount.
        if (m_increaseGold && InGameManager.instance.IsGamePaused() == false)
        {
            m_goldTime += Time.smoothDeltaTime;
            if (m_goldTime >= GameConnector.Instance.mParameters.Game_Gold_Lifetime)
            {
                m_increaseGold = false;
                m_goldTime = 0f;
                InGameManager.instance.ResetGoldAmount();
            }
        }
    }
}
