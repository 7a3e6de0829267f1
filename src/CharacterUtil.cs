using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using GALBENO.PACKET;

/// <summary>
/// Lookups of characters and costumes by costume index, in the player's data (UserData) and the
/// character and system meta tables, and a few helpers of the member screen and the run.
/// </summary>
public class CharacterUtil
{
	/// <summary>
	/// The character index of a costume (meta costume table), or -1 for an unknown costume.
	/// </summary>
	public static int GetCharacterIndex(int costumeIdx)
	{
		MTB_COSTUME_MST costume = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p => p.costume_idx.Equals(costumeIdx));
		if (costume == null)
			return -1;
		return costume.cha_idx;
	}

	/// <summary>
	/// The player's character that wears this costume, or null when the player doesn't own it.
	/// </summary>
	public static PacketCharacter GetCharacterInfo(int costumeIdx)
	{
		int charIdx = GetCharacterIndex(costumeIdx);
		return UserData.instance.UserInfo.user.character_list.Find(p => p.character_id.Equals(charIdx));
	}

	/// <summary>
	/// The player's costume of this index, or null when the player doesn't own it.
	/// </summary>
	public static PacketCostume GetCostumeInfo(int costumeIdx)
	{
		PacketCharacter character = GetCharacterInfo(costumeIdx);
		if (character == null || character.costume_list == null)
			return null;
		return character.costume_list.Find(p => p.costume_id.Equals(costumeIdx));
	}

	public static bool CheckMineCostume(int costumeIdx)
	{
		return GetCostumeInfo(costumeIdx) != null;
	}

	/// <summary>
	/// The costume's name from the string table, or an empty string for an unknown costume.
	/// </summary>
	public static string GetCostumeName(int costumeIdx)
	{
		MTB_COSTUME_MST costume = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p => p.costume_idx.Equals(costumeIdx));
		if (costume == null)
			return string.Empty;
		return StringUtil.GetString(costume.cos_name_pack_v);
	}

	/// <summary>
	/// Seconds the action count takes to recharge one point for this costume at its star grade
	/// (meta stat table).
	/// </summary>
	public static float GetCostumeRechargeTime(PacketDeck cos)
	{
		return (float)GetCostumeStat(cos).star_recharge;
	}

	/// <summary>
	/// The most actions (dash, back-jump) this costume holds at its star grade.
	/// </summary>
	public static short GetCostumeMaxActionCount(PacketDeck cos)
	{
		return (short)GetCostumeStat(cos).star_action;
	}

	private static MTB_STAT_MST GetCostumeStat(PacketDeck cos)
	{
		return MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(cos.costume_id) && p.star_grade.Equals(cos.star_grade));
	}

	/// <summary>
	/// The run's character for a costume the player owns: the costume's character (as its type, the
	/// character's first costume), its name-tag grade as the level, the stats of the costume's star
	/// grade (meta star table) and, for the skill button, the character's first linked skill at the
	/// player's level. The passives work from the deck's skill list (RunPlayer.GetPassiveSkillValue).
	/// </summary>
	public static CharacterInfoConnector GetRunCharacterInfo(int costumeIdx)
	{
		PacketCharacter character = GetCharacterInfo(costumeIdx);
		MTB_STAR_LVDATA stat = MetaData.instance.mMetaCharacterData.meta_star_lvdata_list.Find(p => p.star_lv.Equals(GetCostumeInfo(costumeIdx).star_grade));

		CharacterInfoConnector info = new CharacterInfoConnector();
		info.CharacterType = (eCharacterType)character.character_id;
		info.Level = character.nametag_grade;
		info.Stat = new CharacterStat();
		info.Stat.Speed = stat.star_up_speed;
		info.Stat.HP = stat.star_up_hp;
		info.Stat.Attack = stat.star_up_attack;
		info.Stat.Range = stat.star_up_range;
		info.Stat.DashSpeed = stat.star_up_dash_speed;
		info.Stat.DashTime = stat.star_up_dash_time;
		info.Stat.Lucky = stat.star_up_lucky;

		// The skill at its level row (skill_stat_0..2 as ValueX..Z), fired unless it is disabled. An
		// empty slot (-1) has no row: the button keeps the default skill.
		PacketSkill skill = character.skill_list[0];
		MTB_SKILL_LVDATA row = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(skill.skill_id) && p.skill_level.Equals(skill.lv));
		if (row != null)
		{
			info.ActiveSkill = new CharacterSkill();
			info.ActiveSkill.isUse = skill.status != eSKILL_STATUS_TYPE.DISABLE;
			info.ActiveSkill.Level = skill.lv;
			info.ActiveSkill.ValueX = (float)row.skill_stat_0;
			info.ActiveSkill.ValueY = (float)row.skill_stat_1;
			info.ActiveSkill.ValueZ = (float)row.skill_stat_2;
		}
		return info;
	}

	/// <summary>
	/// The deck of a run led by an owned costume: its slot as the server makes one (the costume's star
	/// grade, its character's name-tag grade, the skills of both), then the rest of the player's deck,
	/// which itself stays as it is.
	/// </summary>
	public static List<PacketDeck> GetRunDeck(int costumeIdx)
	{
		PacketCharacter character = GetCharacterInfo(costumeIdx);
		PacketCostume costume = GetCostumeInfo(costumeIdx);
		PacketDeck entry = new PacketDeck();
		entry.costume_id = costumeIdx;
		entry.star_grade = costume.star_grade;
		entry.nametag_grade = character.nametag_grade;
		entry.skill_list = character.skill_list.Concat(costume.skill_list).Where(s => s.skill_id >= 0).ToList();
		List<PacketDeck> deck = UserData.instance.UserInfo.user.user_deck_list.FindAll(p => p.costume_id != costumeIdx);
		deck.Insert(0, entry);
		return deck;
	}

	/// <summary>
	/// The shoes' effect on a run: the value of the system table's band that holds the player's
	/// shoe count (for example 0.8 with few shoes, 1.2 with many), 1 when no band holds it.
	/// </summary>
	public static double GetStatEffectValue()
	{
		int count = UserData.instance.UserInfo.user.money.rshoes.cnt;
		MTB_RSHOES_STAT_MST stat = MetaData.instance.mMetaSystemData.meta_rshoes_stat_list.Find(p => p.rhoses_range_low <= count && count <= p.rshoes_range_high);
		if (stat == null)
			return 1.0d;
		// The band holds the change (-0.2 is shown as -20% in the lobby); the effect is 1 + it.
		return 1.0d + stat.rshoes_value;
	}

	/// <summary>
	/// Draws a rival's AI level for its league: the league's row of the AI table gives the chance of
	/// each level (level1 easy, level2 normal, level3 hard). A league without a row plays normal.
	/// </summary>
	public static eMissionAI GetAILevel(eLEAGUE_TYPE league)
	{
		MTB_AI_MST ai = MetaData.instance.mMetaContentsData.meta_ai_list.Find(p => p.league_idx.Equals(league));
		if (ai == null)
			return eMissionAI.Normal;

		double total = ai.level1 + ai.level2 + ai.level3;
		double roll = UnityEngine.Random.value * total;

		if (roll < ai.level1)
			return eMissionAI.Easy;
		if (roll < ai.level1 + ai.level2)
			return eMissionAI.Normal;
		return eMissionAI.Hard;
	}

	public static void ChangeLayersRecursively(Transform trans, string name)
	{
		trans.gameObject.layer = LayerMask.NameToLayer(name);
		foreach (Transform child in trans)
		{
			ChangeLayersRecursively(child, name);
		}
	}

	/// <summary>
	/// Time left in the current period of periodDate seconds that started at currDate (server time):
	/// e.g. a period of 600 s, 1450 s gone, 350 s left.
	/// </summary>
	public static TimeSpan PeriodSecend(int periodDate, DateTime currDate)
	{
		TimeSpan timeSincelastClaim = UserData.instance.GetNowTime() - currDate.AddSeconds(1);

		timeSincelastClaim = TimeSpan.FromSeconds(timeSincelastClaim.TotalSeconds % periodDate);

		return TimeSpan.FromSeconds(periodDate - timeSincelastClaim.TotalSeconds);
	}
}
