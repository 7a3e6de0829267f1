using UnityEngine;
using System.Collections.Generic;
using GALBENO.PACKET;

/// <summary>
/// The settings a run is started with: the lobby screens fill them before a run (mode, theme,
/// deck, items, mission, runners), the run reads them, and the tuning values of the run sit in
/// mParameters. Lives for the whole run of the program.
/// </summary>
public class GameConnector
{
	private static GameConnector _instance = null;
	public static GameConnector Instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameConnector();
			return _instance;
		}
	}

	public GameParameters mParameters = new GameParameters();
	public GameInfoConnector GameInfo = new GameInfoConnector();
	public StageInfoConnector mStageInfo = new StageInfoConnector();
	public AddStageInfoConnector mAddStageInfo = new AddStageInfoConnector();
	public CharacterInfoConnector mCharacterInfo = new CharacterInfoConnector();
	public MissionRunUserInfoConnector MissionRunUserInfo = new MissionRunUserInfoConnector();
	public PVPInfoConnector mPVPInfo = new PVPInfoConnector();
	public UserInfoConnector mUserInfo = new UserInfoConnector();
}

/// <summary>
/// What the lobby chose: the mode, the theme, the deck (costume ids, first one runs), the items,
/// the mission and the endless challenge.
/// </summary>
public class GameInfoConnector
{
	public eGameType GameType = eGameType.Max;
	public eTheme ThemeType = eTheme.AirPort;
	public List<int> CharacterType = new List<int>();
	public List<int> UseItemList = new List<int>();
	public int MissionDataIdx;
	// Rivals' AI: Unlimit takes the level from the rival's league (CharacterUtil.GetAILevel).
	public eMissionAI AIType = eMissionAI.Unlimit;
	// The shoes' effect on the run (CharacterUtil.GetStatEffectValue), 1 = none.
	public double RShoesEffect = 1.0d;
	public InfinityChallenge ChallengeInfo = null;
}

/// <summary>
/// The endless run's current challenge.
/// </summary>
public class InfinityChallenge
{
	public int ChallengeIdx;
	public eChallenge ChallengeType;
	public int ClearValue;
}

/// <summary>
/// The stage of a mission run. MethdType stays MAX (unset, the test run) until a mission sets it;
/// boss_id and Chaser_idx stay -1 and the sub-missions null when the stage has none.
/// </summary>
public class StageInfoConnector
{
	public eGAME_METHOD MethdType = eGAME_METHOD.MAX;
	public int Stage;
	public int EnemyLevel;
	public int NPCStarLevel;
	public int boss_id = -1;
	public int boss_cnt;
	public int Chaser_idx = -1;
	public SubMissionInfo SubMission1;
	public SubMissionInfo SubMission2;
}

/// <summary>
/// A stage's sub-mission: ValueX is the character that its trigger brings onto the track.
/// </summary>
public class SubMissionInfo
{
	public int ValueX;
}

/// <summary>
/// The find mission's extras: the objects to catch or collect and the item the map shows.
/// </summary>
public class AddStageInfoConnector
{
	public List<TartgetObj> TargetObject = new List<TartgetObj>();
	public int FindItemCount;
	public ChangeObjectInfo FindChangeObject = new ChangeObjectInfo();
}

public class TartgetObj
{
	// The character to catch (-1: none) and the in-game item (MTB_INGAME_ITEM idx) that stands for it.
	public int TargetIdx = -1;
	public int CompositionIdx;
}

public class ChangeObjectInfo
{
	// MTB_INGAME_ITEM idx whose 3D resource is laid over the find mission's map.
	public int ChangeObj;
}

/// <summary>
/// The three runners of a mission run: the player and the two rivals the server chose.
/// </summary>
public class MissionRunUserInfoConnector
{
	public MissionUser User = new MissionUser();
	public MissionUser NPC1;
	public MissionUser NPC2;
}

/// <summary>
/// The relay mission's teams.
/// </summary>
public class PVPInfoConnector
{
	public List<CharacterInfoConnector> MyCharList = new List<CharacterInfoConnector>();
	public List<CharacterInfoConnector> EnemyCharList = new List<CharacterInfoConnector>();
}

/// <summary>
/// The in-game items a run can pick up, each with its duration (valueX, seconds) and strength
/// (valueY, a ratio).
/// </summary>
public class UserInfoConnector
{
	public List<InGameItem> Items = new List<InGameItem>()
	{
		new InGameItem(eInGameItemType.PowerPotion, 10f, 0.2f),
	};
}

public class InGameItem
{
	public eInGameItemType ItemType;
	public float valueX;
	public float valueY;

	public InGameItem(eInGameItemType type, float x, float y)
	{
		ItemType = type;
		valueX = x;
		valueY = y;
	}
}

/// <summary>
/// Tuning of a run: speeds (units per second), times (seconds), ranges (units), animation speeds
/// (1 = normal), AI update rates (per second) and counts. The camera defaults are taken from the
/// run's camera when the player is made.
/// </summary>
public class GameParameters
{
	// Speeds
	public float Speed_normal = 25f;
	public float Speed_normal_npc = 25f;
	public float Speed_fast = 35f;
	public float Speed_NPC_fast = 32f;
	public float Speed_slow = 15f;
	public float Speed_dash = 45f;
	public float Time_dash = 3f;
	public float Speed_damage = 8f;
	public float Speed_damage_update_interval = 0.5f;
	public float Speed_damage_update_amount = 1f;
	public float SpeedUpdaterTime = 0.1f;
	public float Speed_turn_normal = 0.25f;
	public float Speed_turn_air = 0.3f;
	public float Speed_Hammer_Slow = 10f;
	public float Time_Hammer_Slow = 2f;

	// Animation speeds
	public float AniSpeed_Run = 1f;
	public float AniSpeed_Fast = 1.3f;
	public float AniSpeed_Slow = 0.7f;
	public float AniSpeed_DashBoots = 1.5f;
	public float AniSpeed_EndLine = 1f;
	public float AniSpeed_TimeOut = 0.5f;
	public float AniSpeed_Hammer_Slow = 0.5f;

	// Combat
	public float Combat_SensingRange = 20f;
	public float Combat_LockRange = 15f;
	public float Combat_TargetRange = 30f;
	public float Combat_NamePlate_Step = 3f;
	public float Combat_Attack_After_Lockon = 0.5f;
	public float Combat_SlowdownTime = 1f;
	public float Combat_SlowdownSpeed = 0.5f;
	public float Combat_SlowdownDubleTime = 1.5f;
	public float Combat_SlowdownBackDumbleFireTime = 0.3f;
	public float Combat_BackDumbleSize = 1.5f;
	public float Combat_BackDumbleHight = 8f;
	public float Combat_Aim_Move = 0.3f;
	public float Combat_Aim_Slide = 0.3f;
	public float Combat_Aim_Jump = 0.3f;
	public float Common_Recharge = 5f;

	// AI: checks per second, and seconds between actions
	public float AI_Update_FPS = 10f;
	public float AI_Update_Front_FPS = 5f;
	public float AI_Update_Back_FPS = 5f;
	public float AI_Update_Ugro_FPS = 5f;
	public float AI_Update_Action_Front = 1f;
	public float AI_Update_Action_Back = 1f;
	public float AI_Update_Action_Targeted = 1.5f;
	public float AI_Update_Action_Locked = 1.5f;
	public float AI_Update_Action_Follow = 2f;

	// Game
	public float Etc_Curve = 0f;
	public float Game_Jump_Dist = 8f;
	public float Game_Sliding_Dist = 8f;
	public float Game_Magnet_Range = 10f;
	public float Game_Magnet_Lifetime = 10f;
	public float Game_Jumping_Range = 1.5f;
	public float Game_Jumping_Lifetime = 10f;
	public float Game_Slow_Range = 0.7f;
	public float Game_Slow_Lifetime = 10f;
	public float Game_Gold_Range = 2f;
	public float Game_Gold_Lifetime = 10f;
	public int Game_Quiz_Max_Count = 5;
	public int Game_Gourd_Max_Count = 10;
	public int Game_Battle_Limit_Time = 90;
	public int Game_Loading_FeverMap_Cycle = 5;

	// Hit pauses: the time scale and the three step lengths (seconds)
	public float freeze_attacked_timescale = 0.2f;
	public float freeze_attacked_step_1 = 0.05f;
	public float freeze_attacked_step_2 = 0.1f;
	public float freeze_attacked_step_3 = 0.05f;
	public float freeze_attack_nameplate_timescale = 0.2f;
	public float freeze_attack_nameplate_step_1 = 0.05f;
	public float freeze_attack_nameplate_step_2 = 0.1f;
	public float freeze_attack_nameplate_step_3 = 0.05f;
	public float freeze_attack_die_timescale = 0.1f;
	public float freeze_attack_die_step_1 = 0.05f;
	public float freeze_attack_die_step_2 = 0.2f;
	public float freeze_attack_die_step_3 = 0.05f;

	// Camera defaults
	public float Cam_default_distance;
	public float Cam_default_width;
	public float Cam_default_height;
	public float Cam_default_fov;
	public float Cam_default_damp;
	public float Cam_default_angle_offset_x;
	public float Cam_default_angle_offset_y;
	public float Cam_default_angle_offset_z;
}
