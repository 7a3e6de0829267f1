/*
 * Holds six serializable float fields named as front, back and side dodge and attack percentages.
 */
using RunMushRoom;
using MushRoomTable;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Character
{
    public float m_FrontDodgePercent;
    public float m_BackDodgePercent;
    public float m_SideDodgePercent;
    public float m_FrontAttackPercent;
    public float m_BackAttackPercent;
    public float m_SideAttackPercent;
}
