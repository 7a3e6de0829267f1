using UnityEngine;
using System;
using System.Collections.Generic;
using GALBENO.PACKET;

/// <summary>
/// The player's data as the server last sent it (NetProtoGame's callbacks fill it), and what the
/// screens keep of the player between scenes. Lives for the whole run of the program.
/// </summary>
public class UserData
{
	private static UserData _instance = null;
	public static UserData instance
	{
		get
		{
			if (_instance == null)
				_instance = new UserData();
			return _instance;
		}
	}

	// Tutorial and mode flags that outlive the scenes.
	public static bool isMissionTutorial = false;
	public static bool isInfinityTutorial = false;
	public static bool isInfinityHellMode = false;
	public static bool m_DisableBackButton = false;
	public static bool isNotFirstTutorial = false;
	public static bool isSettingTutorial = false;

	public AppDataUser UserInfo;                // GetUserData
	public AppDataLogin UserLeagueRanking;      // Login: league, rankings, practice reward
	public string auth_token = string.Empty;

	// Server clock minus local clock, set from GetUserData's server_time.
	public TimeSpan ErrorTime = TimeSpan.Zero;

	// Rank changes of the last result (old rank minus new rank, so a rise is positive).
	public int LeagueRankingVariation;
	public int DistanceRankingVariation;
	public int HellRankingVariation;

	// Rivals of the mission run, from MissionStart.
	public List<MissionUser> NPCList = new List<MissionUser>();

	// Shop: the product being bought and the reserve codes of the store purchase.
	public int BoughtItem;
	public string ReserveInAppCode = string.Empty;
	public string ReserveNameTagInAppCode = string.Empty;

	// Run items: bought in the shop for the next run, and chosen for a mission or endless run.
	public List<int> ShopBuyItemList = new List<int>();
	public List<int> MissionUseItemList = new List<int>();
	public List<int> RunUseItemList = new List<int>();

	// The last early reward: the costume it gave and whether it came back as a grade-up or a refund.
	public int EarlyRewardCharacterIdx;
	public bool isRefund;
	public bool isRewardGradeUp;
	public eMONEY_TYPE RefundType = eMONEY_TYPE.GOLD;
	public int RefundValue;

	// Trainer league: the level now (1..3, 3 outside the trainer league), the level whose training
	// reward was claimed last, a rise not yet shown, and a training reward still to claim.
	public eTRAINER_LEVEL TrainerLevel = eTRAINER_LEVEL.T_LEVEL1;
	public int SignTrainerLevel;
	public bool isTrainerLevelChange;
	public bool isTrainerRewardRetry;

	/// <summary>
	/// The account id that Register (or PlatformSelect) stored.
	/// </summary>
	public string get_userid()
	{
		return EncryptedPlayerPrefs.GetString("user_id");
	}

	/// <summary>
	/// The server's time now: the local clock moved by the offset taken at the last GetUserData.
	/// </summary>
	public DateTime GetNowTime()
	{
		return DateTime.Now + ErrorTime;
	}

	/// <summary>
	/// Sets TrainerLevel from the league points against the system table's training steps
	/// (below trainning_lv1: level 1, below trainning_lv2: level 2, else 3); outside the trainer
	/// league the training is over (level 3).
	/// </summary>
	public void SetTrainerGrade()
	{
		eTRAINER_LEVEL level = eTRAINER_LEVEL.T_LEVEL3;

		if (UserLeagueRanking.league.league_type.Equals(eLEAGUE_TYPE.TRAINER))
		{
			MTB_GAME_MGR mgr = MetaData.instance.mMetaSystemData.meta_game_mgr;
			long point = UserLeagueRanking.league.league_point;

			if (point < mgr.trainning_lv1)
				level = eTRAINER_LEVEL.T_LEVEL1;
			else if (point < mgr.trainning_lv2)
				level = eTRAINER_LEVEL.T_LEVEL2;
		}

		TrainerLevel = level;
	}

	/// <summary>
	/// Claims the first training reward that is due and not yet taken: training k is cleared when
	/// the level has passed k (training 3 when the player has left the trainer league).
	/// isTrainerRewardRetry stays set while another one waits, so the reward popup's close claims it.
	/// </summary>
	public void TrainnerRewardCheck()
	{
		PacketUserReward reward = UserInfo.user.user_reward;
		List<eEARLY_REWARD> due = new List<eEARLY_REWARD>();

		if (!reward.training_1 && TrainerLevel >= eTRAINER_LEVEL.T_LEVEL2)
			due.Add(eEARLY_REWARD.TRAINING_1);
		if (!reward.training_2 && TrainerLevel >= eTRAINER_LEVEL.T_LEVEL3)
			due.Add(eEARLY_REWARD.TRAINING_2);
		if (!reward.training_3 && !UserLeagueRanking.league.league_type.Equals(eLEAGUE_TYPE.TRAINER))
			due.Add(eEARLY_REWARD.TRAINING_3);

		isTrainerRewardRetry = due.Count > 1;

		if (due.Count > 0)
			TrainerRewardProcess(due[0]);
	}

	public void Trainer1Process()
	{
		TrainerRewardProcess(eEARLY_REWARD.TRAINING_1);
	}

	public void Trainer2Process()
	{
		TrainerRewardProcess(eEARLY_REWARD.TRAINING_2);
	}

	public void Trainer3Process()
	{
		TrainerRewardProcess(eEARLY_REWARD.TRAINING_3);
	}

	/// <summary>
	/// Asks the server for one training reward, marks it taken, and opens the reward window with
	/// the trainer level-up popup over it, in the run or in the lobby scenes.
	/// </summary>
	private void TrainerRewardProcess(eEARLY_REWARD type)
	{
		LoadingCircle.instance.Show();
		SingleObject<SceneMgr>.instance.isEarlyRewardReq = true;

		NetManager.Instance.netproto.EarlyRewardReq(type, () =>
		{
			PacketUserReward reward = UserInfo.user.user_reward;
			if (type.Equals(eEARLY_REWARD.TRAINING_1))
				reward.training_1 = true;
			else if (type.Equals(eEARLY_REWARD.TRAINING_2))
				reward.training_2 = true;
			else
				reward.training_3 = true;

			if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.InGame))
			{
				SingleObject<InGameUIMgr>.instance.OpenEarlyRewardWindow(type);
				SingleObject<InGameUIMgr>.instance.ShowTrainerLevelUp();
			}
			else
			{
				SingleObject<SceneMgr>.instance.OpenEarlyRewardWindow(type);
				SingleObject<SceneMgr>.instance.ShowTrainerLevelUp();
			}
		});
	}

	/// <summary>
	/// True when a skill of an owned character or costume has finished levelling up (by status,
	/// or by its level-up time having passed) and waits to be completed.
	/// </summary>
	public bool CostumeSkillUpCheck()
	{
		foreach (PacketCharacter character in UserInfo.user.character_list)
		{
			if (SkillUpDone(character.skill_list))
				return true;

			if (character.costume_list == null)
				continue;

			foreach (PacketCostume costume in character.costume_list)
			{
				if (SkillUpDone(costume.skill_list))
					return true;
			}
		}
		return false;
	}

	private bool SkillUpDone(List<PacketSkill> skills)
	{
		if (skills == null)
			return false;

		foreach (PacketSkill skill in skills)
		{
			if (skill.skill_id == -1)
				continue;

			if (skill.status.Equals(eSKILL_STATUS_TYPE.FINISH))
				return true;

			if (skill.status.Equals(eSKILL_STATUS_TYPE.LEVEL_UP))
			{
				MTB_SKILL_LVDATA lvdata = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(skill.skill_id) && p.skill_level.Equals(skill.lv));
				if (lvdata != null && (GetNowTime() - skill.mark_date).TotalSeconds > lvdata.skill_lv_up_time)
					return true;
			}
		}
		return false;
	}
}
