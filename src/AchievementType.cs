/// <summary>
/// The achievements that the client counts. Each value is the achievement_idx of its row in the
/// achievement table (AchievementProcess.CountAchievement uses it as the idx): the legend
/// achievements from 1, the daily ones from 101.
/// </summary>
public enum AchievementType
{
	PlayRun = 1,
	InfinityModePlay = 2,
	MissionRank1 = 3,
	MissionRank3 = 4,
	Gold = 5,
	Gold1000000 = 6,
	GoldAmusepark = 7,
	CityHitCar = 8,
	AirportHitAction = 9,
	AmuseparkHitAction = 10,
	StationHitAction = 11,
	QuizeModeX = 12,
	QuizeModeX300 = 13,
	QuizeModeX_Gary = 14,
	RankTop = 15,
	DimondReagueTop = 16,
	MasterReagueTop = 17,
	ConnectDay = 18,
	ConnectDayMonth = 19,
	Daily_Mission = 101,
	Daily_Gold = 102,
	Daily_RCash = 103,
	Daily_Challenge = 104
}
