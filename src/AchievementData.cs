using UnityEngine;
using GALBENO.PACKET;

/// <summary>
/// One row of the achievement list. AchievementMgr.AddResult sets its fields when it makes the row;
/// the row's claim button (PlusBtn) asks AchievementMgr for the reward.
/// </summary>
public class AchievementData : MonoBehaviour
{
	[System.NonSerialized]
	public AchievementMgr m_AchievementMgr;

	[System.NonSerialized]
	public MTB_ACHIEVEMENT_MST m_Data;

	[System.NonSerialized]
	public UIGrid m_Grid;

	// Set while the reward request for this row is out.
	[System.NonSerialized]
	public bool m_Send;

	public void OnClickReceive()
	{
		m_AchievementMgr.OnClickReceive(this);
	}
}
