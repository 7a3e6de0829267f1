/*
 * Groups one character's battle record: its objects, controller and character type, along with
 * mission, out and kill counts, a death flag and a rank.
 */
using UnityEngine;

public class CharacterRecord
{
	public GameObject m_Player;
	public RunPlayer m_RunPlayer;
	public ControllerType m_ControllerType;
	public eCharacters m_CharacterType;
	
	public int m_MissionCount;
	public int m_OutCount;
	public bool m_Dead;
	public int m_KillCount;
	public int m_Rank;
}
