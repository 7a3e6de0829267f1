namespace GALBENO.PACKET
{
	// All of these travel to and from the server as ints.

	public enum eMONEY_TYPE
	{
		GOLD = 0,
		RCASH = 1,
		CASH = 2,
	}

	/// <summary>
	/// AchievementMgr.SetIcon switches on these values as ints 0..6.
	/// </summary>
	public enum eITEM_MAIN_CATE
	{
		NONE = -1,
		GOLD = 0,
		RCASH = 1,
		RSHOES = 2,
		LPOINT = 3,
		ITEM_COSTUME_HEAD = 4,
		ITEM_COSTUME_UPPER_BODY = 5,
		ITEM_COSTUME_LOWER_BODY = 6,
	}

	public enum eITEM_SUB_CATE
	{
		SUPPLIES = 0,
	}

	/// <summary>
	/// Indexes meta_league_list, so TRAINER..GOLD are rows 0..4.
	/// NEW is the league of a new player, the same as TRAINER (InGameManager.IsAutoPossible).
	/// </summary>
	public enum eLEAGUE_TYPE
	{
		TRAINER = 0,
		ROOKIE = 1,
		BRONZE = 2,
		SILVER = 3,
		GOLD = 4,
		NEW = 0,
	}

	public enum eGAME_MODE
	{
		NONE = 0,
		HELL_MODE = 1,
	}

	/// <summary>
	/// Sent as mission_id and matched with mission_idx. Quiz obstacles (DamageCollider) test the
	/// method against 0, so QUIZ is 0. MAX means not set.
	/// </summary>
	public enum eGAME_METHOD
	{
		QUIZ = 0,
		CRASHGOURD = 1,
		BATTLE = 2,
		INFINITY = 3,
		NORMAL = 4,
		ITEM = 5,
		FIND = 6,
		SPEED = 7,
		TEAM = 8,
		MAX = 9,
	}

	/// <summary>
	/// Shown as "level / 3".
	/// </summary>
	public enum eTRAINER_LEVEL
	{
		T_LEVEL1 = 1,
		T_LEVEL2 = 2,
		T_LEVEL3 = 3,
	}

	public enum eSKILL_STATUS_TYPE
	{
		ABLE = 0,
		LEVEL_UP = 1,
		DISABLE = 2,
		FINISH = 3,
	}

	public enum eSKILL_TARGET_TYPE
	{
		CHARACTER = 0,
	}

	public enum eCHARACTER_STATUS_TYPE
	{
	}

	public enum eRANK_TYPE
	{
		LEAGUE = 0,
		GOLD = 1,
		KILL = 2,
		DIE = 3,
		DISTANCE = 4,
		HELL = 5,
		MISSION = 6,
	}

	/// <summary>
	/// Same values as PlatformType.
	/// </summary>
	public enum ePLATFORM_TYPE
	{
		NONE = 0,
		GOOGLE = 1,
	}

	/// <summary>
	/// Same values as the push key's platform_type.
	/// </summary>
	public enum eOS_TYPE
	{
		ANDROID = 0,
		IOS = 1,
	}

	/// <summary>
	/// s_reward_idx of the early reward rows; the order of PacketUserReward's flags.
	/// A type above NONE_TYPE is a trainer step: TRAINING_k is k + 3.
	/// </summary>
	public enum eEARLY_REWARD
	{
		RUN_TUTO = 0,
		RUN_PLAY = 1,
		BATTLE_TUTO = 2,
		BATTLE_PLAY = 3,
		NONE_TYPE = 3,
		TRAINING_1 = 4,
		TRAINING_2 = 5,
		TRAINING_3 = 6,
	}

	public enum eEARLY_REWARD_TYPE
	{
		STAR = 0,
		NAMETAG = 1,
		SKILL = 2,
		CHARACTER = 3,
		ITEM = 4,
	}

	public enum eMAIL_TYPE
	{
	}

	public enum eMAIL_REWARD_TYPE
	{
		NOTICE = 0,
		ADMIN_GIFT = 1,
		GOLD_RANK = 2,
		KILL_RANK = 3,
		DIE_RANK = 4,
		DISTANCE_RANK = 5,
		MISSION_RANK = 6,
		HELL_RANK = 7,
		GOLD_RANK_END = 8,
		KILL_RANK_END = 9,
		DIE_RANK_END = 10,
		DISTANCE_RANK_END = 11,
		MISSION_RANK_END = 12,
		HELL_RANK_END = 13,
		MISSION_NPC = 14,
		LEAGUE_MID = 15,
		LEAGUE = 16,
		DEMOTION_LEAGUE = 17,
	}

	public enum eACHIEVEMENT_TYPE
	{
		DAYLY = 0,
		LEGEND = 1,
	}

	/// <summary>
	/// achievement_state of an achievement row.
	/// </summary>
	public enum eACHIEVEMENT_VIEW_TYPE
	{
		DELETED = 1,
	}

	public enum eITEM_STORE_TYPE
	{
	}

	public enum eLEVEL_TYPE
	{
	}

	public enum eLUCKY_TYPE
	{
	}

	public enum eMENU_TYPE
	{
	}

	public enum eUSE_ROUTE
	{
		NONE = 0,
		MISSION_ITEM_BUY = 1,
		UNLIMIT_ITEM_BUY = 2,
	}

	public enum eSKILL_CATEGORY_TYPE
	{
	}

	public enum eSKILL_MONEY_TYPE
	{
	}

	public enum eSINARIO_MODE_TYPE
	{
	}

	public enum eSINARIO_MISSION_TYPE
	{
	}

	public enum eLEAGUE_PROMOTION_TYPE
	{
		NONE = 0,
		PROMOTION = 1,
	}

	public enum eFRIEND_LIST_TYPE
	{
	}

	public enum eACT_DAILY_RESET_TYPE
	{
	}

	/// <summary>
	/// Draw result codes, as ResponseUserReward notes them.
	/// </summary>
	public enum eGACHA_COSTUME_STATE
	{
		NEW = 80002,
		GRADE_UP = 80003,
		REFUND = 80005,
	}

	/// <summary>
	/// The same draw result for store costumes (AddCostumeInfo), so the same values.
	/// </summary>
	public enum GachaCostumeState
	{
		New = 80002,
		GradeUp = 80003,
		Refund = 80005,
	}

	/// <summary>
	/// Landmark mark state of a theme.
	/// </summary>
	public enum eRAND_MARK_STATE
	{
	}

	public enum eLABEL_TYPE
	{
	}
}
