/// <summary>
/// The state of a rival's AI (AI_Character.m_State); no state is named by the code yet.
/// </summary>
public enum AI_STATE
{
}
