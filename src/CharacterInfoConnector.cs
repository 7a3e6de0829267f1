using UnityEngine;

/// <summary>
/// One runner's character for a run: its type, level, stats and skills. A runner without a stat
/// block or skills runs on the game's defaults (RMPlayerProperty keeps its own values, the skill
/// button fires the default skill).
/// </summary>
public class CharacterInfoConnector
{
	public eCharacterType CharacterType = eCharacterType.YooJaeSeok_Original;
	public int Level;
	public CharacterStat Stat;
	public CharacterSkill ActiveSkill;
	// Fields, not properties: PlayerController reads them by ref.
	public CharacterSkill PassiveSkill1;
	public CharacterSkill PassiveSkill2;
}

/// <summary>
/// A character's running and fighting stats, copied into RMPlayerProperty when the runner is set up.
/// </summary>
public class CharacterStat
{
	public float Speed;
	public float HP;
	public float Attack;
	public float DashSpeed;
	public float DashTime;
	public float Lucky;
	public float Range;
}

/// <summary>
/// A skill as the run uses it: strength ValueX + Level * ValueY (ValueZ a third value, e.g. a range
/// or the passive's kind value), Skill_Pattern the kind of a passive skill, isUse whether it can be
/// fired.
/// </summary>
public class CharacterSkill
{
	public bool isUse;
	public int Level;
	public int Skill_Pattern;
	public float ValueX;
	public float ValueY;
	public float ValueZ;
}
