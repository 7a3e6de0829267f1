/*
 * Drives an automatic runner by rolling percentage chances against opponents found by their
 * distance along the track. Update first passes a chain of gates (death, auto play, pause, mission
 * start, movement and animation states) and picks the current race leader. It then tries the
 * mission, obstacle, lock-on, target and around stages in that order, stopping at the first that
 * returns true. Each stage looks for the nearest opponents ahead and behind within its own range,
 * and per-stage timers limit how often its actions fire. Actions such as Chase, LineMove, Attack
 * and BackJump each roll their own percentage before sending input to PC.
 */
using System;
using UnityEngine;

public class AI_Character : AutoCotrol
{
    private AI_STATE m_State;

    public float m_MissionCheckTime;
    public float m_ObstacleCheckTime;

    public float m_FrontAiLockOnLineMovePercent;
    public float m_FrontAiLockOnChasePercent;

	/// <summary>
	/// Accumulators for TimeCheck; each rises by frame time and goes back to 0 when its matching
	/// interval elapses.
	/// </summary>
	private float m_CHECK_ObstacleCheckTime = 0f;
    private float m_CHECK_MissionCheckTime = 0f;

    private float m_FRONT_CHECK_AiAroundCheckTime = 0f;
    private float m_BACK_CHECK_AiAroundCheckTime = 0f;
    private float m_SIDE_CHECK_AiAroundCheckTime = 0f;

	private float m_FRONT_CHECK_AiTargetCheckTime = 0f;
	private float m_BACK_CHECK_AiTargetCheckTime = 0f;
	private float m_SIDE_CHECK_AiTargetCheckTime = 0f;

    private float m_FRONT_CHECK_AiLockOnCheckTime = 0f;
    private float m_BACK_CHECK_AiLockOnCheckTime = 0f;
    private float m_SIDE_CHECK_AiLockOnCheckTime = 0f;

	public Character m_Character = new Character();

    public float m_MissionSenseRange = 100.0f;
    public float m_MissionSuccessPercent = 100f;

    public float m_ObstacleSenseRange = 8.0f;
    public float m_ObstacleDodgePercent = 100;

    public float m_FrontAiLockOnCheckTime = 0.1f;
    public float m_BackAiLockOnCheckTime = 1.0f;
    public float m_SideAiLockOnCheckTime = 1.0f;
    public float m_AiLockOnSenseRange = 4;
    public float m_FrontAiLockOnAttackPercent = 100;
    
    public float m_BackAiLockOnLineMovePercent = 50;
    public float m_BackAiLockOnBackJumpPercent = 50;
    public float m_BackAiLockOnJumpPercent = 30;

    public float m_SideAiLockOnShoulderPercent = 50;
    public float m_SideAiLockOnBackJumpPercent = 10;
    
    public float m_FrontAiTargetCheckTime = 1.0f;
    public float m_BackAiTargetCheckTime = 1.0f;
    public float m_SideAiTargetCheckTime = 1.0f;
    public float m_AiTargetSenseRange = 10.0f;
    public float m_FrontAiTargetLineMovePercent = 30;
    public float m_FrontAiTargetChasePercent = 30;
    public float m_FrontAiTargetItemUsePercent = 100;

    public float m_BackAiTargetLineMovePercent = 50;
    public float m_BackAiTargetChasePercent = 30;
    public float m_BackAiTargetItemUsePercent = 50;

    public float m_FrontAiAroundCheckTime = 1.0f;
    public float m_BackAiAroundCheckTime = 1.0f;
    public float m_SideAiAroundCheckTime = 1.0f;
    public float m_AiAroundSenseRange = 30.0f;
    public float m_FrontAiAroundChasePercent = 50;
    public float m_FrontAiAroundItemUsePercent = 100;
    public float m_BackAiAroundItemUsePercent = 50;

    /// <summary>
    /// Set each frame to the race leader when that leader is a PlayerController, else null;
    /// FindCloseCharcter then narrows every stage's targets to that player.
    /// </summary>
    private RunPlayer m_FindPlayer = null;


    /// <summary>
    /// Returns the component already on owner or adds one, so repeated calls never stack
    /// duplicates.
    /// </summary>
    public static AI_Character CreateComponent(GameObject owner)
    {
        AI_Character ml = owner.GetComponent<AI_Character>();

        if (ml == null)
        {
            ml = owner.AddComponent<AI_Character>();
        }

        return ml;
    }

    protected override void Update()
    {
        if (PC._isDie)
            return;

        if(PC.AutoPlay == false)
			return;
        
		// These gates return before DamageTime is decremented, so the damage cooldown does not run
		// down while paused, before the mission starts, in god mode or during the mission
		// tutorial.
		if (InGameManager.instance.IsGamePaused() || !InGameManager.instance._isMissioStart || PC.GodMode || UserData.isMissionTutorial)
            return;

		// DamageTime counts down by smoothed frame time and is clamped at 0; Attack refuses to
		// fire while it is above 0.
		PC.DamageTime -= Time.smoothDeltaTime;
		if (PC.DamageTime < 0)
			PC.DamageTime = 0;

        // No decisions are taken while stopped, boxed, airborne, sliding or mid attack, dash or
        // back jump, and base.Update is skipped for that frame too, since it runs only inside
        // ObstcleUpdate.
        if(PC.InStop || PC.InBox)
            return;

		if( PC.bInAir ||
            PC.bInSliding )
			return;

        if (PC.animator.isState(RunPlayerAnimation.attackState))
            return;

		if (PC.animator.isState(RunPlayerAnimation.dashState))
			return;

		if (PC.animator.isState(RunPlayerAnimation.backjumpState))
			return;

        // Picks the player with the greatest RunningLength; on a tie the earlier entry in
        // m_Players is kept. With an empty list closePlayer stays null and m_FindPlayer becomes
        // null.
        RunPlayer closePlayer = null;

        foreach (RunPlayer tmp in InGameManager.instance.m_Players)
        {
            if (closePlayer)
            {
                if (closePlayer.RunningLength < tmp.RunningLength)
                {
                    closePlayer = tmp;
                }

            }
            else
            {
                closePlayer = tmp;
            }
        }

        // The as cast yields null unless the leader is a PlayerController, so m_FindPlayer is only
        // set when that kind of player leads.
        if(closePlayer as PlayerController)
        {
            m_FindPlayer = closePlayer;
        }
        else
        {
            m_FindPlayer = null;
        }

        // Stages run in priority order; a true result skips the rest and also freezes the later
        // stages' timers for this frame, because TimeCheck only advances when it is called.
        if (MissionUpdate())
            return;

		if (ObstcleUpdate())
			return;

        if (LockonUpdate())
            return;

        if (TargetUpdate())
            return;

        if (AroundUpdate())
            return;
        
    }

	private bool ObstcleUpdate()
	{
		frontCheck = m_ObstacleSenseRange;

		// The dodge roll happens once: after AiDodgeCheck becomes true, later frames keep the
		// stored AiDodgeValue. A successful roll of m_ObstacleDodgePercent stores false and a
		// failed roll stores true.
		if (AiDodgeCheck == false)
		{
			AiDodgeCheck = true;

			if (Random(m_ObstacleDodgePercent))
			{
				AiDodgeValue = false;
			}
			else
			{
				AiDodgeValue = true;
			}
		}

		// base.Update runs only through this call; when it leaves m_CheckLinecast true, this stage
		// reports true and the lock-on, target and around stages are skipped this frame.
		base.Update();

		if (m_CheckLinecast)
		{
			return true;
		}

		return false;
	}

    private bool MissionUpdate()
    {
		// Only copies the success percent into AiQuizAnswer; returning false means the obstacle
		// stage always runs next.
		AiQuizAnswer = m_MissionSuccessPercent;
		
		return false;
    }

    /// <summary>
    /// Widest-range stage, reacting to opponents within m_AiAroundSenseRange. It always returns
    /// false, and each side acts only on frames where its own timer has just elapsed.
    /// </summary>
    private bool AroundUpdate()
    {
        bool front1 = TimeCheck(ref m_FRONT_CHECK_AiAroundCheckTime, m_FrontAiAroundCheckTime);
        bool back1 = TimeCheck(ref m_BACK_CHECK_AiAroundCheckTime, m_BackAiAroundCheckTime);
        
        RunPlayer closePlayerFront = null;
        RunPlayer closePlayerBack = null;
        
        FindCloseCharcter(ref closePlayerFront, ref closePlayerBack, m_AiAroundSenseRange);
        
        if (closePlayerFront || closePlayerBack)
        {
            if (front1)
            {
                // closePlayerFront may be null when only an opponent behind was found;
                // AroundEnermyFont returns early in that case.
                AroundEnermyFont(closePlayerFront);
            }
            
            if (back1)
            {
                AroundEnermyBack(closePlayerBack);
            }
        }

        return false;
    }

    private void AroundEnermyFont(RunPlayer p)
    {
        if (p == null)
            return;

        Chase(p, m_FrontAiAroundChasePercent);
        UseItem(m_FrontAiAroundItemUsePercent);
    }

    private void AroundEnermyBack(RunPlayer p)
    {
        if (p == null)
            return;

        UseItem(m_BackAiAroundItemUsePercent);
    }

	/// <summary>
	/// Unlike AroundUpdate, this returns true whenever any opponent is within m_AiTargetSenseRange,
	/// even on frames where neither timer fired, which keeps AroundUpdate from running.
	/// </summary>
	private bool TargetUpdate()
	{
        bool front1 = TimeCheck(ref m_FRONT_CHECK_AiTargetCheckTime, m_FrontAiTargetCheckTime);
        bool back1 = TimeCheck(ref m_BACK_CHECK_AiTargetCheckTime, m_BackAiTargetCheckTime);
        
        RunPlayer closePlayerFront = null;
        RunPlayer closePlayerBack = null;
        
        FindCloseCharcter(ref closePlayerFront, ref closePlayerBack, m_AiTargetSenseRange);
        
        if (closePlayerFront || closePlayerBack)
        {
            if (front1)
            {
                TargetEnermyFont(closePlayerFront);
            }
            
            if (back1)
            {
                TargetEnermyBack(closePlayerBack);
            }

            return true;
        }

        return false;
	}
	
	private void TargetEnermyFont(RunPlayer p)
	{
		if (p == null)
			return;
		
		LineMove(p, m_FrontAiTargetLineMovePercent);
		Chase(p, m_FrontAiTargetChasePercent);
        UseItem(m_FrontAiTargetItemUsePercent);
	}
	
	private void TargetEnermyBack(RunPlayer p)
	{
		if (p == null)
			return;

        // The opponent behind triggers a lane change only while it shares PC's lane.
        if (PC.curLane == p.curLane)
        {
            LineMove(p, m_BackAiTargetLineMovePercent);
        }

		Chase(p, m_BackAiTargetChasePercent);
        UseItem(m_BackAiTargetItemUsePercent);
	}
	
    /// <summary>
    /// Returns true only when an opponent ahead or behind shares PC's lane, whether or not its
    /// timer fired. Side reactions to opponents in another lane never block later stages. All three
    /// timers advance on every call.
    /// </summary>
    private bool LockonUpdate()
    {
        bool front1 = TimeCheck(ref m_FRONT_CHECK_AiLockOnCheckTime, m_FrontAiLockOnCheckTime);
        bool back1 = TimeCheck(ref m_BACK_CHECK_AiLockOnCheckTime, m_BackAiLockOnCheckTime);
        bool side1 = TimeCheck(ref m_SIDE_CHECK_AiLockOnCheckTime, m_SideAiLockOnCheckTime);

        RunPlayer closePlayerFront = null;
        RunPlayer closePlayerBack = null;

        FindCloseCharcter(ref closePlayerFront, ref closePlayerBack, m_AiLockOnSenseRange);
        
        if (closePlayerFront || closePlayerBack)
        {
            bool bLockON = false;

            if (closePlayerFront)
            {

                if (PC.curLane == closePlayerFront.curLane)
                {

                    if (front1)
                    {
                        LockOnEnermyFont(closePlayerFront);
                    }

                    bLockON = true;
                }

                // Example: PC at 100.0 and an opponent at 101.5 differ by 1.5, which is under 2,
                // so if their lanes differ and the side timer fired, a shoulder move toward that
                // lane is tried.
                if (Math.Abs(PC.RunningLength - closePlayerFront.RunningLength) < 2.0f && side1)
                {
                    if (PC.curLane != closePlayerFront.curLane)
                    {
                        LockOnEnermySide(closePlayerFront);
                    }
                }
            }
            
            if (closePlayerBack)
            {
                if (PC.curLane == closePlayerBack.curLane)
                {
                    if (back1)
                    {
                        LockOnEnermyBack(closePlayerBack);
                    }

                    bLockON = true;
                }

                if (Math.Abs(PC.RunningLength - closePlayerBack.RunningLength) < 2.0f && side1)
                {
                    if (PC.curLane != closePlayerBack.curLane)
                    {
                        LockOnEnermySide(closePlayerBack);
                    }
                }

            }

            if(bLockON)
                return true;
        }
        
        return false;

    }

    private void LockOnEnermyFont(RunPlayer p)
    {
        if (p == null)
            return;
        
        // Attack, LineMove and Chase each roll independently, so several of them may act in one
        // tick.
        Attack(p, m_FrontAiLockOnAttackPercent);
        LineMove(p, m_FrontAiLockOnLineMovePercent);
        Chase(p, m_FrontAiLockOnChasePercent);
    }
    
    private void LockOnEnermyBack(RunPlayer p)
    {
        if (p == null)
            return;
        
        LineMove(p, m_BackAiLockOnLineMovePercent);
        BackJump(p, m_BackAiLockOnBackJumpPercent);
		Jump(m_BackAiLockOnJumpPercent);
    }

    private void LockOnEnermySide(RunPlayer p)
    {
        if (p == null)
            return;

        ShoulderAttack(p, m_SideAiLockOnShoulderPercent);
        BackJump(p, m_SideAiLockOnBackJumpPercent);
    }

    #region [Method]
    /// <summary>
    /// Adds smoothed frame time and reports true once the total reaches max, then restarts from 0,
    /// dropping any overshoot. With max 1.0 and 0.4 s frames the total goes 0.4, 0.8, 1.2, returns
    /// true and resets. A max of 0 or less fires on every call.
    /// </summary>
    private bool TimeCheck(ref float time, float max)
    {
        time += Time.smoothDeltaTime;

        if (time < max)
            return false;
   
        time = 0;

        return true;
    }

    /// <summary>
    /// Float roll in the range 0 to 100: per 30 passes about 30% of the time, per 0 or less never
    /// passes, and per above 100 always passes.
    /// </summary>
    private bool Random(float per)
    {
        if (UnityEngine.Random.Range(0, 100.0f) < per)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The integer overload of Range excludes its upper bound, so it yields 0 or 1 and this returns
    /// true half of the time.
    /// </summary>
    private bool Random()
    {
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only when p has at least one action left; dash and back tumble are gated on this.
    /// </summary>
    private bool UseAction(RunPlayer p)
    {
        if (p.Prop.ActionCount <= 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Among other players whose RunningLength differs from PC's by at most range, keeps the
    /// nearest ahead in find_font and the nearest behind in find_back. A player at exactly PC's
    /// length counts as behind. The refs are only written when a closer player is found, so callers
    /// pass them in as null. Example: PC at 50 with range 10 and players at 55, 58 and 45 gives 55
    /// ahead and 45 behind; a player at 61 is skipped.
    /// </summary>
    private void FindCloseCharcter(ref RunPlayer find_font , ref RunPlayer find_back ,float range)
    {
        float min_range_font = 099999.0f;
        float min_range_back = 099999.0f;
        
        foreach (RunPlayer player in InGameManager.instance.m_Players)
        {
            if (player == PC)
                continue;

            float range1 = player.RunningLength - PC.RunningLength;
            
            if ( Math.Abs(range1) > range )
                continue;

            if (PC.RunningLength < player.RunningLength)
            {
                if (range1 < min_range_font)
                {
                    min_range_font = range1;
                    find_font = player;
                }
            }
            else
            {
                if (-range1 < min_range_back)
                {
                    min_range_back = -range1;
                    find_back = player;
                }
            }

            // While a PlayerController leads, any opponent within 2 units in the same lane, with
            // both finished turning, triggers a full-chance LineMove, which is still subject to
            // LineMove's coin flip.
            if (m_FindPlayer && Math.Abs(range1) < 2.0f && PC.curLane == player.curLane && PC.turnend && player.turnend )
            {
                LineMove(player, 100);
            }
        }

        // While a PlayerController leads, the only front target kept is that player and back
        // targets are dropped, so every stage reacts only to the leader ahead.
        if (m_FindPlayer)
        {

            if (find_font != m_FindPlayer)
            {
                find_font = null;
            }

            find_back = null;

            return;
        }

    }

    private void Chase(RunPlayer p,float per)
    {
        // A PlayerController on auto play skips chasing unless the game allows auto play at
        // trainer level 1.
        if(PC as PlayerController && PC.GetAutoPlay() && !InGameManager.instance.IsAutoPossible(GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL1))
        {
            return;
        }

        if (PC.IsBanana() || PC.IsHammer())
            return;

        if (Random(per) == false)
            return;

        if (PC.animator.isState(RunPlayerAnimation.dashState))
            return;

        // Half the time, when the lanes differ, PC steps one lane toward p. Otherwise it dashes if
        // an action is left and m_CheckLinecast is false, and that branch also covers the
        // same-lane case.
        if (Random() && PC.curLane != p.curLane)
        {
            if (PC.curLane < p.curLane)
            {
                PC.InputRight(true);
            }
            else
            {
                PC.InputLeft(true);
            }
            
        }
        else
        {
            if (UseAction(PC) && m_CheckLinecast == false)
            {
                PC.startDash();
            }

        }
    }
    
    private void LineMove(RunPlayer p,float per)
    {
        if (Random(per) == false)
            return;

        if (PC.IsBanana() || PC.IsHammer())
            return;

        // Only sidesteps when sharing p's lane, and then only on a coin flip after the per roll.
        // From the Right lane it goes left and from the Left lane it goes right. In any other lane
        // the two lanes are equal here, so the last comparison is false and the input is left.
        if (Random() && PC.curLane == p.curLane)
        {
            if(PC.curLane == RunPlayer.CurLane.Right)
            {
                PC.InputLeft(true);
            }
            else if(PC.curLane == RunPlayer.CurLane.Left)
            {
                PC.InputRight(true);
            }
            else if (PC.curLane > p.curLane)
            {
                PC.InputRight(true);
            }
            else
            {
                PC.InputLeft(true);
                
            }
        }
    }
    
    private void UseItem(float per)
    {
        if (Random(per) == false)
            return;

        // Only NPCController characters use items; for any other character the roll is spent with
        // no effect.
        if(PC as NPCController)
        {
            (PC as NPCController).OnUseItem();
        }
    }
    
    private void BackJump(RunPlayer p,float per)
    {
        if(PC as PlayerController && PC.GetAutoPlay() && !InGameManager.instance.IsAutoPossible(GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL1))
        {
            return;
        }

        if (PC.IsBanana() || PC.IsHammer())
            return;

        if (Random(per) == false)
            return;

        if (PC.animator.isState(RunPlayerAnimation.backjumpState))
            return;

        // With an action left, the back tumble coroutine runs on this component; without one, a
        // full-chance LineMove relative to p is tried instead.
        if (UseAction(PC))
        {
            StartCoroutine(PC.backDumble());
        }
        else
        {
            LineMove(p, 100);
        }
    }
    
	private void Jump(float per)
    {
        // Skipped when the inherited linecast flag is set, before any roll is made.
        if (m_CheckLinecast)
            return;

		if (Random(per) == false)
			return;

	
        if (PC.IsBanana() || PC.IsHammer())
            return;

		PC.InputJump();
    }

    private void Attack(RunPlayer p, float per)
    {
        // PlayerController characters never attack through this path.
        if (PC as PlayerController)
            return;

        if (PC.IsBanana() || PC.IsHammer())
            return;

        if (Random(per) == false)
            return;

        if (PC.DamageTime > 0)
            return;

        if (PC.IsAttackState() == false)
            return;

        // AttackTarget is assigned before the check, so it stays set to p even when the attack
        // animation is skipped because p is already in its damage state.
        PC.AttackTarget = p;

        if (PC.AttackTarget.animator.isState(RunPlayerAnimation.damageState) == false)
            PC.animator.Attack();
    }
    
    private void ShoulderAttack(RunPlayer p, float per)
    {
        if (Random(per) == false)
            return;

        if (PC.IsBanana() || PC.IsHammer())
            return;

        // Moves one lane toward p; LockOnEnermySide only reaches here for an opponent in another
        // lane.
        if (PC.curLane != p.curLane)
        {
            if (PC.curLane < p.curLane)
            {
                PC.InputRight(true);
            }
            else
            {
                PC.InputLeft(true);
            }
        }
    }
    #endregion [Method]

}
