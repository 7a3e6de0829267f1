/*
 * Each frame, while the game is running and the attached runner has AutoPlay on, the component
 * casts three line probes ahead of the runner (centre, left and right) against the "Prab" layer
 * and stores the newest obstacle each one hit. ControlLogic then turns those stored hits into one
 * ControlDirection in aiInput. It reads the centre hit first, drops all flags if the runner is in
 * the air or sliding, and then lets the left and right hits overwrite the earlier choice.
 * CheckQuiz and BakTypeCheck use AiQuizAnswer as a percentage roll, and BakTypeCheck shares
 * m_BakType with ControlLogic across the side checks.
 */
using UnityEngine;
using RunMushRoom;
using MushRoomTable;

// Auto 플레이 컨트롤
public class AutoCotrol : MonoBehaviour
{
	/// <summary>
	/// The runner this component steers. Start looks for an NPCController first and falls back to a
	/// PlayerController. If neither is found, PC stays null and Update does nothing.
	/// </summary>
	protected RunPlayer PC = null;

	Road currentRoad = null;
    
    /// <summary>
    /// When AiDodgeCheck is set, the next obstacle that ControlLogic reads and that is not BAK
    /// clears it. If AiDodgeValue is also true, that obstacle is skipped and ControlLogic returns
    /// early.
    /// </summary>
    protected bool AiDodgeCheck = false;
    protected bool AiDodgeValue = false;

    /// <summary>
    /// A percentage from 0 to 100 used by CheckQuiz and BakTypeCheck against Random.Range(0f,
    /// 100f). At its default of 0, the roll is never below it: CheckQuiz always takes its second
    /// branch and BakTypeCheck never reacts.
    /// </summary>
    protected float AiQuizAnswer;

    public enum AIType
    {
        Basic,  // 기본.
        Dash,   // 아이템 획득위주.
        Chase,  // 1등.
        Boss,
        New,
        Max,
    };

	/// <summary>
	/// The length of the forward probes. The centre re-probe uses three times this length, so 24
	/// units at the default of 8.
	/// </summary>
	protected float frontCheck = 8.0f;		// 전방 체크.
    protected float backCheck = 10.0f;	// 후방 체크.

    /// <summary>
    /// The height above the runner's ground contact (contactYGround) at which every probe is cast.
    /// </summary>
    protected float frontlayHeight = 1.5f;
	/// <summary>
	/// Probe end points, rebuilt on each CheckFront. The left and right probes start 2 units to
	/// each side of the runner along its right axis.
	/// </summary>
	protected Vector3 startCenter = Vector3.zero;
	protected Vector3 endCenter = Vector3.zero;

	protected Vector3 startLeft = Vector3.zero;
	protected Vector3 endLeft = Vector3.zero;

	protected Vector3 startRight = Vector3.zero;
	protected Vector3 endRight = Vector3.zero;

	// frontinfo.
	protected RaycastHit frontCenter;
	/// <summary>
	/// The last hit of each probe, kept across frames. CheckFront compares the new collider with
	/// the stored one, so the same obstacle does not raise its flag again frame after frame.
	/// </summary>
	protected RaycastHit frontLeft;
	protected RaycastHit frontRight;

	// att pc info.
	protected RaycastHit frontCenterPC;
	protected RaycastHit frontLeftPC;
	protected RaycastHit frontRightPC;
	
	// flages.
	protected bool bfrontCenterObs = false;
	/// <summary>
	/// These flags are raised by CheckFront when a probe hits a new collider. ControlLogic clears
	/// them as it consumes them, so each stored hit drives at most one decision.
	/// </summary>
	protected bool bfrontLeftObs = false;
	protected bool bfrontRightObs = false;

	protected bool bfrontCenterPC = false;
    protected bool bfrontLeftPC = false;
    protected bool bfrontRightPC = false;

    // 진행 방향.
    [HideInInspector]
	public ControlDirection aiInput;

	public enum ControlDirection
	{
		Null = 0,
		Slide = 1,
		Jump = 2,
		Right = 3,
		Left = 4,
		Dash = 5,
	}

    /// <summary>
    /// Returns the AutoCotrol already on the owner, or adds one if there is none. Calling this
    /// repeatedly never stacks components.
    /// </summary>
    public static AutoCotrol CreateComponent(GameObject owner)
    {
        AutoCotrol pAutoCotrol = owner.GetComponent<AutoCotrol>();
        if (pAutoCotrol == null)
        {
            pAutoCotrol = owner.AddComponent<AutoCotrol>();
        }

        return pAutoCotrol;
    }

	/// <summary>
	/// An NPCController takes priority. If both components exist, the PlayerController is ignored.
	/// </summary>
	void Start()
    {
        PC = GetComponent<NPCController>();
        if (PC == null)
        {
            PC = GetComponent<PlayerController>();
        }
    }

    /// <summary>
    /// Reruns the controller lookup from Start, for use after the runner's controller component
    /// changes.
    /// </summary>
    public void Set()
    {
        Start();
    }

    /// <summary>
    /// Set to true by CheckFront when any probe hit this frame, including the longer centre
    /// re-probe.
    /// </summary>
    protected bool m_CheckLinecast;
    /// <summary>
    /// Does nothing while paused or before the game starts. CheckFront must run before
    /// ControlLogic, because the logic reads the flags and hits that the probe stores.
    /// </summary>
    protected virtual void Update()
	{
        if (InGameManager.instance.IsGamePaused() || (!InGameManager.instance.bGameStart) )
        {
            return;
        }

		if (PC != null && PC.AutoPlay == true)
		{
			this.CheckFront();
            ControlLogic();			
		}
	}
    private Road GetRoad()
    {
        return PC.wayPoint.MyRoad;
    }

    /// <summary>
    /// All probes run parallel to the runner's facing at the same height. With frontCheck 8, the
    /// centre probe spans from the runner to 8 units ahead, and the side probes do the same 2 units
    /// left and right.
    /// </summary>
    protected  virtual void CheckFront()
	{
        m_CheckLinecast = false;
		if(PC == null)
			return;

		// AI의 전방 선 체크.
		startCenter = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z);
		endCenter = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + PC.CharactorRot.forward * frontCheck;

		startRight = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + PC.CharactorRot.right * 2;
		endRight = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + PC.CharactorRot.right * 2.0f + PC.CharactorRot.forward * frontCheck;

		startLeft = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + -PC.CharactorRot.right * 2;
		endLeft = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + -PC.CharactorRot.right * 2.0f + PC.CharactorRot.forward * frontCheck;

		Debug.DrawLine(startCenter, endCenter, Color.red);

        bool bObstacleLayCenter, bObstacleLayLeft, bObstacleLayRight;
        RaycastHit lc, rc, lf;
        // The mask holds a single bit, for the layer named "Prab", so objects on any other layer
        // are invisible to the probes.
        bObstacleLayCenter = Physics.Linecast(startCenter, endCenter, out lc, 1 << LayerMask.NameToLayer("Prab"));
        bObstacleLayLeft = Physics.Linecast(startLeft, endLeft, out lf, 1 << LayerMask.NameToLayer("Prab"));
        bObstacleLayRight = Physics.Linecast(startRight, endRight, out rc, 1 << LayerMask.NameToLayer("Prab"));

        // A flag and its stored hit change only when a probe hits a different collider than the
        // one stored. A miss leaves both as they were.
        if (bObstacleLayCenter)
        {
            if (lc.collider != frontCenter.collider)
            {
                bfrontCenterObs = bObstacleLayCenter;
                frontCenter = lc;
            }
        }

        if (bObstacleLayLeft)
        {
            if (lf.collider != frontLeft.collider)
            {
                bfrontLeftObs = bObstacleLayLeft;
                frontLeft = lf;
            }
        }

        if (bObstacleLayRight)
        {
            if (rc.collider != frontRight.collider)
            {
                bfrontRightObs = bObstacleLayRight;
                frontRight = rc;
            }
        }

        // When the centre probe misses, it is cast again three times as far (24 units at default).
        // This longer result only feeds m_CheckLinecast; it does not touch frontCenter or
        // bfrontCenterObs.
        if (!bObstacleLayCenter)
        {
            float temp_frontcheck = frontCheck * 3;

		    startCenter = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z);
		    endCenter = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + PC.CharactorRot.forward * temp_frontcheck;

		    startRight = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + PC.CharactorRot.right * 2;
		    endRight = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + PC.CharactorRot.right * 2.0f + PC.CharactorRot.forward * temp_frontcheck;

		    startLeft = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + -PC.CharactorRot.right * 2;
		    endLeft = new Vector3(PC.CharactorPos.position.x, (PC.contactYGround + frontlayHeight), PC.CharactorPos.position.z) + -PC.CharactorRot.right * 2.0f + PC.CharactorRot.forward * temp_frontcheck;

            bObstacleLayCenter = Physics.Linecast(startCenter, endCenter, out lc, 1 << LayerMask.NameToLayer("Prab"));
        }

        if (bObstacleLayCenter || bObstacleLayLeft || bObstacleLayRight)
        {
            m_CheckLinecast = true;
        }
	}

    /// <summary>
    /// left_or_right is true for the left side. Returns true when that side's stored hit is one of
    /// the obstacle types listed below or, when it has no ObstacleTypeCheck, carries an
    /// RMItem_Item. ControlLogic uses this to decide whether a flagged side lane may still be
    /// entered. It returns false when the side flag is down or the collider is gone.
    /// </summary>
    private bool CheckDodge(bool left_or_right)
    {
        ObstacleTypeCheck obs = null;
        if (left_or_right)
        {
            if (bfrontLeftObs && frontLeft.collider != null)
            {
                obs = frontLeft.collider.GetComponent<ObstacleTypeCheck>();
            }
        }
        else 
        {
            if (bfrontRightObs && frontRight.collider != null)
            {
                obs = frontRight.collider.GetComponent<ObstacleTypeCheck>();
            }
        }

        // Only the listed types count. Any other obstacle type makes the side count as blocked.
        if (obs != null)
        {
            switch (obs.type)
            {
                case ObstaclesType.AUpSection:
                case ObstaclesType.AJumpSection:
                case ObstaclesType.AJumpDefeat:
                case ObstaclesType.ASlidingDefeat:
                case ObstaclesType.AMoveDefeat:
                case ObstaclesType.OnFast:
                case ObstaclesType.OnJumpHIgh:

                case ObstaclesType.AHurdle:
                case ObstaclesType.ARimbo:
                case ObstaclesType.ALong:
                case ObstaclesType.AHurdleMove:
                case ObstaclesType.AHurdleActionL:
                case ObstaclesType.AHurdleActionR:
                    return true;
                default:
                    break;
            }
        }
        else
        {
            if (left_or_right)
            {
                if (bfrontLeftObs && frontLeft.collider != null)
                {
                    RMItem_Item item = frontLeft.collider.GetComponent<RMItem_Item>();
                    if (item != null)
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (bfrontRightObs && frontRight.collider != null)
                {
                    RMItem_Item item = frontRight.collider.GetComponent<RMItem_Item>();
                    if (item != null)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// jump_or_silding is true for an AJumpDefeat gate and false for ASlidingDefeat. Example with
    /// AiQuizAnswer 70: a roll of 42 takes the first branch, so for a jump gate with quiz answer 1
    /// the choice is Jump; a roll of 85 takes the second branch and gives Slide instead.
    /// </summary>
    void CheckQuiz(bool jump_or_silding)
    {
        float rand_value = UnityEngine.Random.Range(0f, 100f);
        if (rand_value < AiQuizAnswer)
        {
            if (PC.GetQuizAnswer() == 1)
            {
                if (jump_or_silding)
                {
                    aiInput = ControlDirection.Jump;
                }
                else
                {
                    aiInput = ControlDirection.Slide;
                }
            }
            else
            {
                if (jump_or_silding)
                {
                    aiInput = ControlDirection.Slide;
                }
                else
                {
                    aiInput = ControlDirection.Jump;
                }
            }
        }
        else
        {
            if (PC.GetQuizAnswer() == 1)
            {
                if (jump_or_silding)
                {
                    aiInput = ControlDirection.Slide;
                }
                else
                {
                    aiInput = ControlDirection.Jump;
                }
            }
            else
            {
                if (jump_or_silding)
                {
                    aiInput = ControlDirection.Jump;
                }
                else
                {
                    aiInput = ControlDirection.Slide;
                }
            }
        }        
    }


    
    /// <summary>
    /// The stages run in order: centre hit, then the air/slide guard, then the left hit, then the
    /// right hit. Later stages can overwrite aiInput set by earlier ones. Nothing is decided until
    /// PC.turnend is true.
    /// </summary>
    protected virtual void ControlLogic()
	{
		aiInput = ControlDirection.Null;

        if (PC.turnend == false)
            return;

        if (bfrontCenterObs)
		{
			// The flag is cleared before the hit is read, so this obstacle is handled once even if
			// it stays in view.
			bfrontCenterObs = false;
            if (frontCenter.collider != null)
            {
                ObstacleTypeCheck obs = frontCenter.collider.GetComponent<ObstacleTypeCheck>();
                if (obs != null)
                {
                    // A pending dodge check is spent on the first obstacle that is not BAK. When
                    // AiDodgeValue is set, the method returns with aiInput still Null.
                    if (AiDodgeCheck)
                    {
                        if (obs.type != ObstaclesType.BAK)
                        {
                            AiDodgeCheck = false;

                            if (AiDodgeValue)
                            {
                                return;
                            }
                        }
                    }

                    switch (obs.type)
                    {
                        // For blocking obstacles the runner changes lane. With both sides clear, a
                        // coin flip picks the preferred direction, and it falls back to the other
                        // direction when already in that lane. Example: in the Left lane with a
                        // roll of 0, Left is refused, so Right is chosen.
                        case ObstaclesType.ABarricade:
                        case ObstaclesType.ABarricadeMove:
                        case ObstaclesType.AOverroadSection:
                        case ObstaclesType.OnSlow:
                        case ObstaclesType.NPC:
                            {
                                if (! bfrontRightObs && ! bfrontLeftObs)
                                {
                                    int rand_value = UnityEngine.Random.Range(0, 2);                                    
                                    if (rand_value == 0 )
                                    {           
                                        if (PC.curLane != RunPlayer.CurLane.Left)
                                        {
                                            aiInput = ControlDirection.Left;
                                        }
                                        else if (PC.curLane != RunPlayer.CurLane.Right)
                                        {
                                            aiInput = ControlDirection.Right;
                                        }
                                    }
                                    else
                                    {
                                        if (PC.curLane != RunPlayer.CurLane.Right)
                                        {
                                            aiInput = ControlDirection.Right;
                                        }
                                        else if (PC.curLane != RunPlayer.CurLane.Left)
                                        {
                                            aiInput = ControlDirection.Left;
                                        }
                                    }
                                }
                                else if (bfrontLeftObs && ! bfrontRightObs)
                                {
                                    if (PC.curLane != RunPlayer.CurLane.Right)
                                    {
                                        aiInput = ControlDirection.Right;
                                    }
                                    else
                                    {
                                        if (CheckDodge(true))
                                        {
                                            aiInput = ControlDirection.Left;
                                        }
                                    }

                                }
                                else if (! bfrontLeftObs && bfrontRightObs)
                                {
                                    if (PC.curLane != RunPlayer.CurLane.Left)
                                    {
                                        aiInput = ControlDirection.Left;
                                    }
                                    else
                                    {
                                        if (CheckDodge(false))
                                        {
                                            aiInput = ControlDirection.Right;
                                        }
                                    }

                                }
                                else if (bfrontLeftObs && bfrontRightObs)
                                {
                                    if (CheckDodge(true))
                                    {
                                        aiInput = ControlDirection.Left;
                                    }
                                    else if (CheckDodge(false))
                                    {
                                        aiInput = ControlDirection.Right;
                                    }
                                }
                                else
                                {
                                    aiInput = ControlDirection.Null;
                                }
                            }
                            break;
                        // Hurdles and action barricades are jumped, while rimbo and long obstacles
                        // are slid under.
                        case ObstaclesType.AHurdleMove:
                        case ObstaclesType.AHurdle:
                        case ObstaclesType.AHurdleActionL:
                        case ObstaclesType.AHurdleActionR:
                            aiInput = ControlDirection.Jump;
                            break;
                        case ObstaclesType.ARimbo:
                            aiInput = ControlDirection.Slide;
                            break;
                        case ObstaclesType.ABarricadeActionL:
                        case ObstaclesType.ABarricadeActionR:
                            aiInput = ControlDirection.Jump;
                            break;
                        case ObstaclesType.ALong:
                            aiInput = ControlDirection.Slide;
                            break;
                        // Quiz gates let CheckQuiz pick the action. The side flags are then
                        // dropped and the method returns, so no side hit can override the answer.
                        case ObstaclesType.AJumpDefeat:
                            CheckQuiz(true);
                            bfrontLeftObs = false;
                            bfrontRightObs = false;
                            return;
                        case ObstaclesType.ASlidingDefeat:
                            CheckQuiz(false);
                            bfrontLeftObs = false;
                            bfrontRightObs = false;
                            return;
                        case ObstaclesType.AJumpSection:
                            aiInput = ControlDirection.Jump;
                            break;
                        // AUpSection and OnJumpHIgh leave aiInput as it is but still fall through
                        // to the side checks. OnFast instead clears the side flags and returns.
                        case ObstaclesType.AUpSection:
                            aiInput = ControlDirection.Null;
                            break;
                        case ObstaclesType.OnFast:
                            aiInput = ControlDirection.Null;
                            bfrontLeftObs = false;
                            bfrontRightObs = false;
                            return;
                        case ObstaclesType.OnJumpHIgh:
                            break;
                        case ObstaclesType.AMoveDefeat:
                            aiInput = ControlDirection.Jump;
                            break;
                        // A stair always sends the runner toward the Right lane.
                        case ObstaclesType.Stair:
                            if (PC.curLane != RunPlayer.CurLane.Right)
                            {
                                aiInput = ControlDirection.Right;
                            }
                            break;
                        // An active item box with an RMItem_Item on its parent makes the runner
                        // hold its lane. The side flags are cleared so no side hit moves it off
                        // the item. This path needs the obstacle to have a parent transform.
                        case ObstaclesType.ITEM_BOX:
                            if (obs.transform.parent.gameObject.activeSelf)
                            {
                                RMItem_Item item = obs.transform.parent.GetComponent<RMItem_Item>();
                                if (item != null)
                                {
                                    bfrontLeftObs = false;
                                    bfrontRightObs = false;
                                    return;
                                }
                            }
                            break;
                        // A BAK hit makes the runner slide and records its type in m_BakType. If
                        // CheckItemDamage returns true, the record is cleared and the method
                        // returns. Otherwise the record stays, so BakTypeCheck ignores side BAK
                        // hits of the same or lower type during this call.
                        case ObstaclesType.BAK:
                            if (obs.transform.parent.gameObject.activeSelf)
                            {
                                m_BakType = obs.transform.parent.GetComponent<RMItem_AttackGourd>().m_Type;
                                aiInput = ControlDirection.Slide;
                                if (obs.transform.parent.GetComponent<RMItem_AttackGourd>().CheckItemDamage())
                                {
                                    m_BakType = RMItem_AttackGourd.BAK_TYPE.None;

                                    bfrontLeftObs = false;
                                    bfrontRightObs = false;

                                    return;
                                }
                            }
                            break;
                        default:
                            aiInput = ControlDirection.Null;
                            break;
                    }
                }
            }
		}

		// While airborne or sliding, all flags are dropped and the side checks are skipped. The
		// centre choice made above still stands, and obstacles seen during this time are not
		// flagged again unless a different collider is hit.
		if (PC.bInAir == true || PC.bInSliding == true)
		{
			bfrontCenterObs = false;
			bfrontLeftObs = false;
			bfrontRightObs = false;
			return;
		}

		// Quiz gates, OnFast and active item boxes seen by the left probe pull the runner into the
		// Left lane, while OnSlow pushes it Right.
		if (bfrontLeftObs)
		{
			bfrontLeftObs = false;
            if (frontLeft.collider != null)
            {
                ObstacleTypeCheck obs = frontLeft.collider.GetComponent<ObstacleTypeCheck>();
                if (obs != null)
                {
                    // This is the same dodge gate as for the centre, but it also clears the
                    // remembered BAK type before returning.
                    if (AiDodgeCheck)
                    {
                        if (obs.type != ObstaclesType.BAK)
                        {
                            AiDodgeCheck = false;

                            if (AiDodgeValue)
                            {
                                m_BakType = RMItem_AttackGourd.BAK_TYPE.None;
                                return;
                            }
                        }
                    }

                    switch (obs.type)
                    {
                        case ObstaclesType.AJumpDefeat:
                        case ObstaclesType.ASlidingDefeat:
                            if (PC.curLane != RunPlayer.CurLane.Left)
                            {
                                aiInput = ControlDirection.Left;
                            }
                            break;
                        case ObstaclesType.OnFast:
                            if (PC.curLane != RunPlayer.CurLane.Left)
                            {
                                aiInput = ControlDirection.Left;
                            }
                            break;
                        case ObstaclesType.OnSlow:
                            if (PC.curLane != RunPlayer.CurLane.Right)
                            {
                                aiInput = ControlDirection.Right;
                            }
                            break;
                        case ObstaclesType.ITEM_BOX:
                            if (obs.transform.parent.gameObject.activeSelf)
                            {
                                RMItem_Item item = obs.transform.parent.GetComponent<RMItem_Item>();
                                if (item != null)
                                {
                                    if (PC.curLane != RunPlayer.CurLane.Left)
                                    {
                                        aiInput = ControlDirection.Left;
                                    }
                                }
                            }
                            break;
                        // BakTypeCheck runs only for an active parent, but CheckItemDamage is
                        // called in both cases. That call requires an RMItem_AttackGourd on the
                        // parent.
                        case ObstaclesType.BAK:
                            if (obs.transform.parent.gameObject.activeSelf)
                            {
                                BakTypeCheck(obs.transform.parent.GetComponent<RMItem_AttackGourd>().m_Type, true);
                            }

                            if (obs.transform.parent.GetComponent<RMItem_AttackGourd>().CheckItemDamage())
                            {
                                m_BakType = RMItem_AttackGourd.BAK_TYPE.None;

                                bfrontLeftObs = false;
                                bfrontRightObs = false;

                                return;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            			
		}

		// The right probe runs last, so its choices overwrite any from the left probe.
		if (bfrontRightObs)
		{			
			bfrontRightObs = false;
            // Unity's bool conversion for the collider is false both when it is null and when it
            // has been destroyed.
            if (frontRight.collider)
            {
                ObstacleTypeCheck obs = frontRight.collider.GetComponent<ObstacleTypeCheck>();
                if (obs != null)
                {
                    // If an earlier stage already chose an action and this hit is not BAK, a coin
                    // flip decides whether to keep that action (roll 0 returns) or let the right
                    // hit decide.
                    if ((obs.type != ObstaclesType.BAK) && (aiInput != ControlDirection.Null))
                    {
                        int rand_value = UnityEngine.Random.Range(0, 2);
                        if (rand_value == 0)
                        {
                            m_BakType = RMItem_AttackGourd.BAK_TYPE.None;
                            return;
                        }
                    }

                    if (AiDodgeCheck)
                    {
                        if (obs.type != ObstaclesType.BAK)
                        {
                            AiDodgeCheck = false;

                            if (AiDodgeValue)
                            {
                                m_BakType = RMItem_AttackGourd.BAK_TYPE.None;
                                return;
                            }
                        }
                    }
                    
                    switch (obs.type)
                    {
                        // These cases mirror the left-side ones: quiz gates and OnFast pull the
                        // runner Right, and OnSlow pushes it Left.
                        case ObstaclesType.AJumpDefeat:
                        case ObstaclesType.ASlidingDefeat:
                            if (PC.curLane != RunPlayer.CurLane.Right)
                            {
                                aiInput = ControlDirection.Right;
                            }
                            break;
                        case ObstaclesType.OnFast:
                            if (PC.curLane != RunPlayer.CurLane.Right)
                            {
                                aiInput = ControlDirection.Right;
                            }
                            break;
                        case ObstaclesType.OnSlow:
                            if (PC.curLane != RunPlayer.CurLane.Left)
                            {
                                aiInput = ControlDirection.Left;
                            }
                            break;
                        // On the right, the runner moves Right whenever the item box's parent is
                        // active.
                        case ObstaclesType.ITEM_BOX:
                            
                            if (obs.transform.parent.gameObject.activeSelf)
                            {
                                RMItem_Item item = obs.transform.parent.GetComponent<RMItem_Item>();
                                if (PC.curLane != RunPlayer.CurLane.Right)
                                {
                                    aiInput = ControlDirection.Right;
                                }
                            }                            
                            break;
                        case ObstaclesType.BAK:
                            if (obs.transform.parent.gameObject.activeSelf)
                            {
                                BakTypeCheck(obs.transform.parent.GetComponent<RMItem_AttackGourd>().m_Type, false);
                            }

                            if (obs.transform.parent.GetComponent<RMItem_AttackGourd>().CheckItemDamage())
                            {
                                m_BakType = RMItem_AttackGourd.BAK_TYPE.None;

                                bfrontLeftObs = false;
                                bfrontRightObs = false;

                                return;
                            }
                            break;
                        default:                            
                            break;
                    }
                }
            }		
		}
        // Clears the BAK type remembered during this call on the path that runs to the end.
        m_BakType = RMItem_AttackGourd.BAK_TYPE.None;
    }

    /// <summary>
    /// An empty hook that subclasses can override to react when a target runner dies.
    /// </summary>
    public virtual void onTargetDie(RunPlayer target)
	{
	}

    /// <summary>
    /// The highest BAK type already reacted to. BakTypeCheck compares types by their enum order.
    /// </summary>
    private RMItem_AttackGourd.BAK_TYPE m_BakType = RMItem_AttackGourd.BAK_TYPE.None;

    /// <summary>
    /// Skips types at or below m_BakType. Otherwise it reacts with a chance of AiQuizAnswer percent
    /// by steering toward the given side, where true means left. Example with AiQuizAnswer 30: a
    /// roll of 12 reacts and records the type, while a roll of 55 returns without recording it.
    /// </summary>
    private void BakTypeCheck(RMItem_AttackGourd.BAK_TYPE type, bool left_or_right)
    {
        if (m_BakType >= type)
        {
            return;
        }

        float rand_value = UnityEngine.Random.Range(0f, 100f);
        if (rand_value >= AiQuizAnswer)
        {
            return;
        }

        if (left_or_right)
        {
            if (PC.curLane != RunPlayer.CurLane.Left)
            {
                aiInput = ControlDirection.Left;
            }
        }
        else
        {
            if (PC.curLane != RunPlayer.CurLane.Right)
            {
                aiInput = ControlDirection.Right;
            }
        }

        // The type is recorded even when the runner was already in the target lane and aiInput was
        // left unchanged.
        m_BakType = type;
    }
}
