/*
 * Keeps one run's tallies in private fields behind public properties. Most setters only store the
 * value. The close-evade, Pass_Rimbo, Pass_Defeating and Skill_Active_Count setters, and
 * SetItemCount, also call InGameManager.instance right away to report the new total. A setter
 * receives the whole new value, not a delta, so an increment such as Jumps++ is a read followed by
 * a write. Because the reporting setters run on every assignment, including a reset to 0,
 * InGameManager.instance must exist before any of them is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-run counters; several setters report the new total straight to the mission checks, so counts
/// must be changed through the properties. Only the counts that a mission kind of
/// InGameManager.checkMission_sub stands for are reported (gongs 4, jumps 6, slides 7, skills 9,
/// items 13); golds, crashes and breaks have no mission kind there (11 is back-jumps, 12 speed, 8
/// hits, 5 passes, 3 distance).
/// </summary>
public class RMGameRecord
{
	private		int			_Golds;
	private		int			_BigGolds;
	private		int			_Jumps;
	private		int			_Slidings;

	private		int			_Movements_left;
	private		int			_Movements_right;

	private		int			_Crashes;

	private		int			_Evade;
	private		int			_CloseEvade;
	private		int			_CloseEvadeSlide;
	private		int			_CloseEvadeJump;

	private		int			_Pass_Rimbo;
	private		int			_Pass_Huddle;
	private		int			_Pass_Defeating;
	
	private		int			_Break_Defeating;

	private		int			_Npc_KillCount;         // 적 쓰러진 마리수
	private		int			_Skill_Active_Count;
	private		float		_Total_Race_Length;    // 전체적으로 달린 거리

    /// <summary>
    /// Maps an item id to how many times SetItemCount was called with it; an id that was never
    /// counted has no key.
    /// </summary>
    private Dictionary<int, int> _ItemCount = new Dictionary<int, int>();

	#region Property
	public int Golds
	{
		get { return this._Golds;}
		set { this._Golds = value; }
	}

	public int BigGolds
	{
		get { return this._BigGolds;}
		set { this._BigGolds = value; }
	}
	public int Jumps
	{
		get { return this._Jumps;}
		set { this._Jumps = value;}
	}
	
	public int Slidings
	{
		get { return this._Slidings;}
		set { this._Slidings = value;}
	}

	public int Movements_left
	{
		get { return this._Movements_left;}
		set { this._Movements_left = value;}
	}
	
	public int Movements_right
	{
		get { return this._Movements_right;}
		set { this._Movements_right = value;}
	}

	public int Evade
	{
		get { return this._Evade;}
		set { this._Evade = value;}
	}
	
	public int CloseEvade
	{
		get { return this._CloseEvade;}
		set { 
			this._CloseEvade = value;
            // Runs on every assignment, with a fixed argument of 0, whatever the new value is.
            InGameManager.instance.checkSituation(0);
	    }
	}

	public int CloseEvadeSlide
	{
		get { return this._CloseEvadeSlide;}
		set { 
			this._CloseEvadeSlide = value;
            // Reports the slide close-evade total as MissionType7 before the situation check, so
            // that check runs after the mission has seen the new count.
            InGameManager.instance.checkMission(eMissionType.MissionType7, _CloseEvadeSlide);
         	InGameManager.instance.checkSituation(0);
		}
	}
	
	public int CloseEvadeJump
	{
		get { return this._CloseEvadeJump;}
		set { 
			this._CloseEvadeJump = value;
			// Same order as CloseEvadeSlide, but the jump close-evade total goes to MissionType6.
			InGameManager.instance.checkMission(eMissionType.MissionType6, _CloseEvadeJump);
            InGameManager.instance.checkSituation(0);
	    }
	}

	public int Crashes
	{
		get { return this._Crashes;}
		set { this._Crashes = value; }
	}

	public int Pass_Rimbo
	{
		get { return this._Pass_Rimbo;}
		set { 
			this._Pass_Rimbo = value;
			// Sends only this property's own total as MissionType4.
			InGameManager.instance.checkMission(eMissionType.MissionType4, _Pass_Rimbo);
		}
	}
	
	public int Pass_Huddle
	{
		get { return this._Pass_Huddle;}
		set { this._Pass_Huddle = value;}
	}

	public int Pass_Defeating
	{
		get { return this._Pass_Defeating;}
		set { 
			this._Pass_Defeating = value;
		    // Also reports MissionType4, but passes only this property's own total. The two pass
		    // counters are never summed here, so each call carries whichever of the two counts was
		    // just set.
		    InGameManager.instance.checkMission(eMissionType.MissionType4, _Pass_Defeating);
		}
}

	public int Break_Defeating
	{
		get { return this._Break_Defeating;}
		set { this._Break_Defeating = value; }
	}

	public float Total_Race_Length
	{
		get { return this._Total_Race_Length;}
		set { this._Total_Race_Length = value;}
	}

	public int Npc_KillCount
	{
		get { return this._Npc_KillCount;}
		set { this._Npc_KillCount = value;}
	}

	public int Skill_Active_Count
	{
		get { return this._Skill_Active_Count;}
		set { 
			this._Skill_Active_Count = value;
			// Reports the new activation total as MissionType9.
			InGameManager.instance.checkMission(eMissionType.MissionType9, _Skill_Active_Count);
		}
	}

    /// <summary>
    /// Counts one more pickup of item id. The first call for an id adds it with 1, and later calls
    /// raise it (id 5 twice gives 2). It then passes both the id and its new count to the
    /// three-argument checkMission as MissionType13.
    /// </summary>
    public void SetItemCount(int id)
    {
		if(_ItemCount.ContainsKey(id))
		{
			_ItemCount[id]++;
		}
		else
		{
			_ItemCount.Add(id, 1);
		}
		
	    InGameManager.instance.checkMission(eMissionType.MissionType13, id, _ItemCount[id]);
	}
	#endregion
}
