/// <summary>
/// Plain data holder for a skill's ID, level and status.
/// </summary>
public class PassiveSkillInfo
{
    public int m_SkillID;
    public int m_SkillLevel;
    public GALBENO.PACKET.eSKILL_STATUS_TYPE m_State;
}
