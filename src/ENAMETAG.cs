/// <summary>
/// A character's name-tag grade, 1 to 4, as MemberMgr shows it (CharNameTag00..03).
/// </summary>
public enum ENAMETAG
{
	ONE = 1,
	TWO = 2,
	THREE = 3,
	FOUR = 4
}
