/// <summary>
/// The achievements that the client counts. Each value is the achievement_idx of its row in the
/// achievement table (AchievementProcess.CountAchievement uses it as the idx): the legend
/// achievements first, then the daily ones.
/// </summary>
public enum AchievementType
{
	PlayRun = 0,
	InfinityModePlay = 1,
	MissionRank1 = 2,
	MissionRank3 = 3,
	Gold = 4,
	Gold1000000 = 5,
	GoldAmusepark = 6,
	AirportHitAction = 7,
	CityHitCar = 8,
	StationHitAction = 9,
	AmuseparkHitAction = 10,
	QuizeModeX = 11,
	QuizeModeX300 = 12,
	QuizeModeX_Gary = 13,
	ConnectDay = 14,
	ConnectDayMonth = 15,
	RankTop = 16,
	DimondReagueTop = 17,
	MasterReagueTop = 18,
	Daily_Gold = 19,
	Daily_RCash = 20,
	Daily_Mission = 21,
	Daily_Challenge = 22
}
