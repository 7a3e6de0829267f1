/*
 * Fills one mission entry from the mission master data. It shows the icon and name, or a "?" with
 * a blind cover for a locked mission. It also forwards clicks on open missions to MainMgr.
 */
using UnityEngine;
using GALBENO.PACKET;

public class MissionItemData : MonoBehaviour {
    public UISprite MissionIconSp;
    public UILabel MissionNameLbl;
    public UILabel LimitLbl;
    public GameObject BlindObj;

    /// <summary>
    /// Set by SetMissionItemData. OnClickMission reads it, so the setter must run first.
    /// </summary>
    private MTB_MISSION_MST MissionInfo;

    public void SetMissionItemData(int missionidx)
    {
        MissionInfo = MetaData.instance.mMetaMissionData.meta_mission_list.Find(p => p.mission_idx.Equals(missionidx));

        // The index is padded to two digits, so mission 5 gives "Mission05".
        MissionIconSp.spriteName = string.Format("Mission{0:D2}", missionidx);
        MissionNameLbl.text = StringUtil.GetString(MissionInfo.mission_name_pack_v);
        LimitLbl.text = string.Empty;

        // An open condition of -1 hides the name behind "?" and shows the blind, and 0 hides the
        // blind. Other values keep the real name and leave the blind as it was.
        switch(MissionInfo.mission_open_con)
        {
            case -1:
                MissionNameLbl.text = "?";
                LimitLbl.text = string.Empty;
                BlindObj.SetActive(true);
                break;
            case  0:
                LimitLbl.text = string.Empty;
                BlindObj.SetActive(false);
                break;
        }
    }

    public void OnClickMission()
    {
        // Clicks on missions with a negative open condition are ignored.
        if (MissionInfo.mission_open_con < 0)
        {
            return;
        }

        MainMgr.instance.OnClickMissionItem(MissionInfo.mission_idx);
    }
}
