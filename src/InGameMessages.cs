/// <summary>
/// The situations that InGameManager.checkSituation is told of during a run.
/// </summary>
public enum InGameMessages
{
	/// <summary>The player dropped back a rank.</summary>
	Rank_Down = 0,
	/// <summary>The player leads once the subtitle timer has run out.</summary>
	Rank_Down2 = 1
}
