namespace BaseInfoData
{
	/// <summary>
	/// The stats that RMSkill_PropertyEnchanter adds to; the ids follow RMPlayerProperty.EProperty
	/// (HP 1, Attack 2).
	/// </summary>
	public enum eCBTEnumProperty
	{
		CBTEnumProperty_HP = 1,
		CBTEnumProperty_AD = 2
	}
}
