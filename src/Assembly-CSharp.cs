/// <summary>
/// Declares the shared vocabulary other scripts exchange: enums for scenes, themes, characters,
/// obstacles, triggers, items, skills and network requests; two message structs that carry a typed
/// kind, an untyped payload and an id; delegate signatures for events and network responses; and
/// the IDispatcher contract for adding, removing and firing listeners. Nothing here holds state or
/// logic, and the meaning lives in the numeric values. Renumbering or reordering members changes
/// what any int cast or stored value maps to. CityModel's Null = 0 is what an unset CityModel
/// holds.
/// </summary>
public enum CityModel
{
	Null = 0,
	L96 = 1,
	L144a = 2,
	L144b = 3,
	R48 = 4,
	R96a = 5,
	R96b = 6,
	R144 = 7
}

/// <summary>
/// Max equals the count of real buttons (5), so it fits as an array size or loop bound over NameTag
/// through Exit.
/// </summary>
public enum ClickButtonType
{
	NameTag = 0,
	StarGrade = 1,
	Ranking = 2,
	Retry = 3,
	Exit = 4,
	Max = 5
}

/// <summary>
/// In a default instance colType is Side, message and colObject are null, and type is 0, which
/// names no ObstaclesType member because that enum starts at 6000.
/// </summary>
public struct ColliderMessage
{
	public ColliderType colType;

	public object message;

	public int _id;

	public ObstaclesType type;

	public UnityEngine.GameObject colObject;
}

/// <summary>
/// Slow, Fast and OverSection come as begin/end pairs on consecutive values (OnSlow 4, OnSlowEnd
/// 5), while OnSlowAndRotate is appended at 14 with no end partner.
/// </summary>
public enum ColliderType
{
	Side = 0,
	Damage = 1,
	HighJump = 2,
	JumpUp = 3,
	OnSlow = 4,
	OnSlowEnd = 5,
	OnFast = 6,
	OnFastEnd = 7,
	OnOverSection = 8,
	OnOverSectinEnd = 9,
	Trigger = 10,
	Contact = 11,
	Ignore = 12,
	Stop = 13,
	OnSlowAndRotate = 14
}

public enum ControllerType
{
	Player = 0,
	NPC = 1
}

/// <summary>
/// Listener shape for events that carry data as a CEvent; EventHandlerFunction is the no-argument
/// shape, and IDispatcher accepts either one.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);

public enum ERROR_TYPE
{
	NO_SELECT = 0,
	HTTP_ERROR = 1,
	API_ERROR = 2
}

public delegate void EventHandlerFunction();

/// <summary>
/// Two parallel runs of twelve: G1..G12 hold 0..11 and BG1..BG12 hold 12..23, so each BGn equals Gn
/// + 12, for example BG5 = G5 (4) + 12 = 16.
/// </summary>
public enum GoldType
{
	G1 = 0,
	G2 = 1,
	G3 = 2,
	G4 = 3,
	G5 = 4,
	G6 = 5,
	G7 = 6,
	G8 = 7,
	G9 = 8,
	G10 = 9,
	G11 = 10,
	G12 = 11,
	BG1 = 12,
	BG2 = 13,
	BG3 = 14,
	BG4 = 15,
	BG5 = 16,
	BG6 = 17,
	BG7 = 18,
	BG8 = 19,
	BG9 = 20,
	BG10 = 21,
	BG11 = 22,
	BG12 = 23
}

/// <summary>
/// Every member except NO_INITIALIZE equals the standard HTTP status code of the same meaning, so
/// an integer status casts straight across; a status not listed, such as 403, casts to an unnamed
/// value, and 0 is what an unset field holds.
/// </summary>
public enum HTTP_ERROR_CODE
{
	NO_INITIALIZE = 0,
	OK = 200,
	REQUEST_INVALID = 400,
	AUTH_INCORRECT = 401,
	DATA_NOT_FOUND = 404,
	CONFLICT = 409,
	UNKNOWN_ERROR = 500
}

/// <summary>
/// Listeners are keyed either by string name or by int id, and each key form has a no-argument and
/// a CEvent-argument variant, giving four add and four remove overloads; dispatchEvent and dispatch
/// each offer the same four key and data combinations.
/// </summary>
public interface IDispatcher
{
	void addEventListener(string eventName, EventHandlerFunction handler);

	void addEventListener(int eventID, EventHandlerFunction handler);

	void addEventListener(string eventName, DataEventHandlerFunction handler);

	void addEventListener(int eventID, DataEventHandlerFunction handler);

	void removeEventListener(string eventName, EventHandlerFunction handler);

	void removeEventListener(int eventID, EventHandlerFunction handler);

	void removeEventListener(string eventName, DataEventHandlerFunction handler);

	void removeEventListener(int eventID, DataEventHandlerFunction handler);

	void dispatchEvent(int eventID);

	void dispatchEvent(int eventID, object data);

	void dispatchEvent(string eventName);

	void dispatchEvent(string eventName, object data);

	void dispatch(int eventID);

	void dispatch(int eventID, object data);

	void dispatch(string eventName);

	void dispatch(string eventName, object data);

	void clearEvents();
}

public enum InstanceItem
{
	IncreaseNameGrade = 0,
	IncreaseRechargeActionCountSpeed = 1,
	IncreaseActionCount = 2,
	IncreaseCritical = 3,
	IncreaseGetGold = 4,
	IncreaseMagnetTime = 5,
	IncreaseStartDistance = 6
}

public enum InstanceState
{
	Zero = 0,
	NonSelect = 1,
	Select = 2
}

public enum InterpolationType
{
	Linear = 0,
	Spherical = 1
}

public enum MapType
{
	NONE = 0,
	AIRPORT = 1,
	CITY = 2,
	AMUSEPARK = 3,
	STATION = 4,
	RUNWAY = 5,
	TRACK = 6
}

public enum MissionType
{
	Quiz = 0,
	CrashGround = 1,
	Battle = 2,
	Hunting = 3,
	Triathlon = 4,
	Delivery = 5,
	Survival = 6
}

/// <summary>
/// Values run consecutively from None = 0, and Max = 41 is one past the last real request
/// (AdsReward = 40), so it counts every request kind including None.
/// </summary>
public enum NetWorkRequest
{
	None = 0,
	VersionCheck = 1,
	Register = 2,
	SetPushKey = 3,
	Login = 4,
	GetUserData = 5,
	SetDeck = 6,
	CostumeBuy = 7,
	NameTagGradeUp = 8,
	CostumeGradeUp = 9,
	SkillLvUp = 10,
	SkillLvUpCommit = 11,
	SkillLvUpComplete = 12,
	UnlimitStart = 13,
	UnlimitResult = 14,
	MissionStart = 15,
	MissionResult = 16,
	UnlimitRevival = 17,
	ReserveInApp = 18,
	ReserveInAppNametag = 19,
	BuyItemOnStore = 20,
	DailyReward = 21,
	Rank = 22,
	League = 23,
	PlatformLogin = 24,
	PlatformSelect = 25,
	MailList = 26,
	MailReward = 27,
	MailAllReward = 28,
	AchievementList = 29,
	AchievementComplete = 30,
	AchievementGoogleComplete = 31,
	AchievementReward = 32,
	AchievementAllReward = 33,
	EarlyReward = 34,
	LoadingBug = 35,
	BugReport = 36,
	GamePause = 37,
	Tutorial = 38,
	MetaUnlimit = 39,
	AdsReward = 40,
	Max = 41
}

public enum ObstacleType
{
	JN = 0,
	JM = 1,
	JA = 2,
	JD = 3,
	SN = 4,
	SD = 5,
	BN = 6,
	BM = 7,
	LN = 8,
	MD = 9,
	FA = 10,
	SL = 11,
	JU = 12,
	HN = 13,
	HJ = 14
}

/// <summary>
/// Values run contiguously from 6000 to 6032, so subtracting 6000 gives a zero-based index: ALong
/// is 6003 - 6000 = 3.
/// </summary>
public enum ObstaclesType
{
	AHurdle = 6000,
	ARimbo = 6001,
	ABarricade = 6002,
	ALong = 6003,
	AHurdleMove = 6004,
	ABarricadeMove = 6005,
	ABarricadeMoveL2 = 6006,
	ABarricadeMoveR2 = 6007,
	AHurdleActionL = 6008,
	AHurdleActionR = 6009,
	AHurdleActionLG = 6010,
	AHurdleActionRG = 6011,
	ABarricadeActionL = 6012,
	ABarricadeActionR = 6013,
	ABarricadeActionLG = 6014,
	ABarricadeActionRG = 6015,
	AUpSection = 6016,
	AOverroadSection = 6017,
	AJumpSection = 6018,
	AJumpDefeat = 6019,
	ASlidingDefeat = 6020,
	AMoveDefeat = 6021,
	IGNORE_1 = 6022,
	IGNORE_2 = 6023,
	IGNORE_3 = 6024,
	IGNORE_4 = 6025,
	OnFast = 6026,
	OnSlow = 6027,
	OnJumpHIgh = 6028,
	Stair = 6029,
	NPC = 6030,
	ITEM_BOX = 6031,
	BAK = 6032
}

/// <summary>
/// Receives a transaction id string and a raw byte payload; turning the bytes into anything usable
/// is left to the handler.
/// </summary>
public delegate void OnResponseDelegete(string trans_id, byte[] sidByte);

public enum PassiveSkill
{
	IncreaseChallengeReward = 0,
	IncreaseGainGold = 1,
	IncreaseGainRCash = 2,
	IncreaseGainLeaguePoint = 3,
	IncreaseGainMissionRankOne = 4,
	AvoidProp = 5,
	HighEfficientRShoes = 6,
	IncreaseChaseSpeed = 7,
	IncreaseChaseTime = 8,
	increaseSpeedPanel = 9,
	DecreaseCollisionSpeedDown = 10,
	AutoResurrectionOnInfinityMode = 11,
	AutoResurrectionOnMissionMode = 12,
	FastRechargeActionCount = 13,
	Critical = 14,
	AvoidAttack = 15,
	ResistShoulderAttack = 16,
	StrongerShoulderAttack = 17,
	IncreaseMagnetTime = 18,
	IncreaseShieldTime = 19,
	ResistHammer = 20,
	StrongerHammer = 21,
	StrongerRocketArm = 22,
	ResistThunder = 23,
	IncreaseApplyThunder = 24,
	IncreaseSpawnHammer = 25,
	IncreaseSpawnThunder = 26,
	IncreaseSpawnShutter = 27,
	IncreaseSpawnShield = 28,
	IncreaseSpawnRocketArm = 29
}

public enum PlatformType
{
	None = 0,
	Google = 1,
	Facebook = 2,
	Max = 3
}

/// <summary>
/// Receives a string (objToJson), the untyped response object, a success callback typed by T and an
/// error callback typed by NetError; the implementation decides which callback to invoke.
/// </summary>
public delegate void ResponseHandler<T>(string objToJson, object response, Callback<T> successCallback, Callback<NetError> errorCallback);

public enum RoadStyle
{
	Null = 0,
	Road48Meter = 1,
	Road96Meter = 2,
	Road144Meter = 3,
	Road240Meter = 4,
	Road288Meter = 5,
	Road384Meter = 6,
	TwoFloor = 7,
	LeftTurn = 8,
	RightTurn = 9,
	YTurn = 10,
	FreeEnter = 11,
	FreeHallWay = 12,
	FreeOuter = 13
}

public enum RoadStyle_Old
{
	Null = 0,
	ShortRoad = 1,
	LongRoad = 2,
	TwoFloor = 3,
	LeftTurn = 4,
	RightTurn = 5,
	YTurn = 6,
	FreeEnter = 7,
	FreeHallWay = 8,
	FreeOuter = 9,
	c96meter = 10,
	c144meter = 11,
	c240meter = 12,
	c288meter = 13,
	c384meter = 14,
	cLeftTurn = 15,
	cRightTurn = 16,
	cYturn = 17,
	cFreeEnter = 18,
	cFreeHall = 19,
	cFreeOuter = 20
}

public enum ShopItemType
{
	None = 0,
	Cash = 1,
	Costume = 2
}

public enum SoundDuckingSetting
{
	DoNotDuck = 0,
	OnlyDuckSFX = 1,
	OnlyDuckMusic = 2,
	DuckAll = 3
}

public enum SoundPocketType
{
	Additive = 0,
	Subtractive = 1
}

public enum Sphericaldirect
{
	Left = 0,
	Right = 1
}

public struct TriggerMessage
{
	public TriggersType triType;

	public object message;

	public int _id;

	public TriggerMessageType mesType;
}

public enum TriggerMessageType
{
	In = 0,
	Out = 1
}

public enum TriggerType
{
	Start = 0,
	Goal = 1,
	Forked = 2,
	ForkedLeft = 3,
	ForkedRight = 4,
	AppearAI = 5
}

/// <summary>
/// Values run 0 to 53 with no gaps, and the NPC groups line up: each NPC spawn trigger is its NPC
/// trigger plus 27, for example NPC2Trigger 8 + 27 = 35 = NPC2SpawnTrigger.
/// </summary>
public enum TriggersType
{
	StartTrigger = 0,
	GoleTrigger = 1,
	BossTrigger = 2,
	MissionCharactor1 = 3,
	/// <summary>
	/// Null is 52, not 0, so default(TriggersType) is StartTrigger.
	/// </summary>
	MissionCharactor2 = 4,
	NPCRandomTrigger = 5,
	NPC0Trigger = 6,
	NPC1Trigger = 7,
	NPC2Trigger = 8,
	NPC3Trigger = 9,
	NPC4Trigger = 10,
	NPC5Trigger = 11,
	NPC6Trigger = 12,
	RunAway5303 = 13,
	RunAway5304 = 14,
	RunAway5399 = 15,
	RunAway5400 = 16,
	RunAway5401 = 17,
	RunAway5402 = 18,
	RunAway5403 = 19,
	RunAway5404 = 20,
	RunAway5405 = 21,
	RunAway5406 = 22,
	Item_Clock = 23,
	Item_HelingPotion = 24,
	Item_Magnet = 25,
	Item_PowerPotion = 26,
	Item_NomalRandom = 27,
	Item_DashBoots = 28,
	Item_WaterBomb = 29,
	Item_Oilcan = 30,
	Item_SpeedRandom = 31,
	NPCRandomSpawnTrigger = 32,
	NPC0SpawnTrigger = 33,
	NPC1SpawnTrigger = 34,
	NPC2SpawnTrigger = 35,
	NPC3SpawnTrigger = 36,
	NPC4SpawnTrigger = 37,
	NPC5SpawnTrigger = 38,
	NPC6SpawnTrigger = 39,
	Mission1Spawn = 40,
	Mission2Spawn = 41,
	YTurnTrigger = 42,
	StairControlTrigger = 43,
	StairDiveTrigger = 44,
	HallCenterTrigger = 45,
	HallControlTrigger = 46,
	FreeOuterTrigger = 47,
	TurnLeftTrigger = 48,
	Custom = 49,
	NPC_SelectTrigger = 50,
	NPC_SelectSpawnTrigger = 51,
	/// <summary>
	/// A check for "no trigger" has to compare against this member, because 0 is a real trigger
	/// value.
	/// </summary>
	Null = 52,
	NoritokenTrigger = 53
}

public enum TutorialState
{
	None = 0,
	MoveToLeft = 1,
	MoveToRight = 2,
	MoveToUp = 3,
	MoveToDown = 4
}

public enum eAlignment
{
	Current = 0,
	TopLeft = 1,
	TopCenter = 2,
	TopRight = 3,
	LeftCenter = 4,
	Center = 5,
	RightCenter = 6,
	BottomLeft = 7,
	BottomCenter = 8,
	BottomRight = 9
}

public enum eChallenge
{
	Meter = 0,
	Time = 1,
	Gold = 2,
	Boots = 3,
	RCash = 4,
	Magnet = 5,
	Max = 6
}

public enum eCharacter
{
	KimJongKuk_Original = 0,
	LeeKwangSoo_Original = 1,
	SongJiHyo_Original = 2,
	KimJongKuk_Singer = 3,
	LeeKwangSoo_Betrayer = 4,
	SongJiHyo_Miss = 5
}

/// <summary>
/// Seven roster entries repeat per tier in the same order, with Original as tier 0, so value = tier
/// * 7 + position: the fourth entry (position 3) in tier 2 is 2 * 7 + 3 = 17, and Max = 4 * 7 = 28
/// counts all four tiers.
/// </summary>
public enum eCharacterType
{
	YooJaeSeok_Original = 0,
	KimJongKuk_Original = 1,
	LeeKwangSoo_Original = 2,
	SongJiHyo_Original = 3,
	Gary_Original = 4,
	HaHa_Original = 5,
	JiSeokJin_Original = 6,
	YooJaeSeok_1 = 7,
	KimJongKuk_1 = 8,
	LeeKwangSoo_1 = 9,
	SongJiHyo_1 = 10,
	Gary_1 = 11,
	HaHa_1 = 12,
	JiSeokJin_1 = 13,
	YooJaeSeok_2 = 14,
	KimJongKuk_2 = 15,
	LeeKwangSoo_2 = 16,
	SongJiHyo_2 = 17,
	Gary_2 = 18,
	HaHa_2 = 19,
	JiSeokJin_2 = 20,
	YooJaeSeok_3 = 21,
	KimJongKuk_3 = 22,
	LeeKwangSoo_3 = 23,
	SongJiHyo_3 = 24,
	Gary_3 = 25,
	HaHa_3 = 26,
	JiSeokJin_3 = 27,
	Max = 28
}

public enum eCharacters
{
	You01 = 0,
	Kim01 = 1,
	Lee01 = 2,
	Song01 = 3,
	Kang02 = 4,
	Haha02 = 5,
	Ji03 = 6,
	You02 = 7,
	Kim03 = 8,
	Lee04 = 9,
	Song02 = 10,
	Kang01 = 11,
	Haha03 = 12,
	Ji04 = 13,
	You03 = 14,
	Kim02 = 15,
	Lee03 = 16,
	Song03 = 17,
	Kang03 = 18,
	Haha04 = 19,
	Ji02 = 20,
	Space = 21,
	Max = 22
}

public enum eEaseType
{
	InQuad = 0,
	OutQuad = 1,
	InOutQuad = 2,
	InCubic = 3,
	OutCubic = 4,
	InOutCubic = 5,
	InQuart = 6,
	OutQuart = 7,
	InOutQuart = 8,
	InQuint = 9,
	OutQuint = 10,
	InOutQuint = 11,
	InSine = 12,
	OutSine = 13,
	InOutSine = 14,
	InExpo = 15,
	OutExpo = 16,
	InOutExpo = 17,
	InCirc = 18,
	OutCirc = 19,
	InOutCirc = 20,
	linear = 21,
	spring = 22,
	InBounce = 23,
	OutBounce = 24,
	InOutBounce = 25,
	InBack = 26,
	OutBack = 27,
	InOutBack = 28,
	InElastic = 29,
	OutElastic = 30,
	InOutElastic = 31
}

public enum eGUIMove
{
	Self = 0,
	Children = 1,
	SelfAndChildren = 2
}

public enum eGameType
{
	InfinityMode = 0,
	MissionMode = 1,
	Max = 2
}

/// <summary>
/// Item ids start at 4000, so default(eInGameItemType) is 0, which names no item.
/// </summary>
public enum eInGameItemType
{
	Clock = 4000,
	RecoveryPotion = 4001,
	Cintamani = 4002,
	Magnet = 4003,
	PowerPotion = 4004,
	Scale = 4005
}

public enum eMissionAI
{
	Easy = 0,
	Normal = 1,
	Hard = 2,
	Unlimit = 3,
	Max = 4
}

public enum eMissionType
{
	MissionType0 = 0,
	MissionType1 = 1,
	MissionType2 = 2,
	MissionType3 = 3,
	MissionType4 = 4,
	MissionType5 = 5,
	MissionType6 = 6,
	MissionType7 = 7,
	MissionType8 = 8,
	MissionType9 = 9,
	MissionType10 = 10,
	MissionType11 = 11,
	MissionType12 = 12,
	MissionType13 = 13,
	MissionType14 = 14,
	MissionType15 = 15
}

public enum ePosMoveIn
{
	From_ParentPosition = 0,
	From_SpecificPosition = 1,
	From_UpperScreenEdge = 2,
	From_LeftScreenEdge = 3,
	From_RightScreenEdge = 4,
	From_BottomScreenEdge = 5,
	From_UpperLeft = 6,
	From_UpperCenter = 7,
	From_UpperRight = 8,
	From_LeftCenter = 9,
	From_Center = 10,
	From_RightCenter = 11,
	From_BottomLeft = 12,
	From_BottomCenter = 13,
	From_BottomRight = 14,
	From_CurrentPos = 15
}

/// <summary>
/// Each member shares its value with the matching ePosMoveIn member (To_Center and From_Center are
/// both 10), so a cast between the two enums maps a position to its counterpart.
/// </summary>
public enum ePosMoveOut
{
	To_ParentPosition = 0,
	To_SpecificPosition = 1,
	To_UpperScreenEdge = 2,
	To_LeftScreenEdge = 3,
	To_RightScreenEdge = 4,
	To_BottomScreenEdge = 5,
	To_UpperLeft = 6,
	To_UpperCenter = 7,
	To_UpperRight = 8,
	To_LeftCenter = 9,
	To_Center = 10,
	To_RightCenter = 11,
	To_BottomLeft = 12,
	To_BottomCenter = 13,
	To_BottomRight = 14,
	To_CurrentPos = 15
}

/// <summary>
/// None = -1 lies outside 0..Max, so it never collides with a scene index, and Max = 14 counts the
/// real scenes Title3D through Loading3D.
/// </summary>
public enum eScene
{
	Title3D = 0,
	Main3D = 1,
	Member3D = 2,
	Infinity3D = 3,
	Config3D = 4,
	League3D = 5,
	Ranking3D = 6,
	Matching3D = 7,
	Shop3D = 8,
	Setting3D = 9,
	Mailbox3D = 10,
	Achievement3D = 11,
	InGame = 12,
	Loading3D = 13,
	Max = 14,
	None = -1
}

public enum eTheme
{
	AirPort = 0,
	City = 1,
	Themepark = 2,
	Studio = 3,
	Max = 4
}
