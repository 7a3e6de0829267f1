/*
 * Fills and shows a popup with the results of practice matches. The popup shows a description, the
 * league points and gold gained, and the counts of first, second and third places. Each place
 * count shows its change with an up arrow when it rose, or an inline down arrow when it fell.
 * Closing the popup asks SceneMgr to show the rank-up popup before hiding this one.
 */
using UnityEngine;

public class NotPlayRewardPopup : MonoBehaviour {
    public UILabel DesLbl;
    public UILabel LeaguePointLbl;
    public UILabel GoldLbl;

    public UILabel Rank1Lbl;
    public UILabel Rank1AddLbl;
    public GameObject Rank1Up;
    public UILabel Rank2Lbl;
    public UILabel Rank2AddLbl;
    public GameObject Rank2Up;
    public UILabel Rank3Lbl;
    public UILabel Rank3AddLbl;
    public GameObject Rank3Up;

    /// <summary>
    /// 연습전 보상을 세팅해줍니다
    /// </summary>
    public void SetNotPlayRewardPopup()
    {
        // String 207 is formatted with the player's nickname as argument 0 and the play count as
        // argument 1.
        DesLbl.text = string.Format(StringUtil.GetString(207), UserData.instance.UserInfo.user.nickname, UserData.instance.UserLeagueRanking.npc_reward.play_count);
        // The "#,###0" format groups thousands and keeps at least one digit, so 12345 becomes
        // "12,345" and 0 becomes "0".
        LeaguePointLbl.text = string.Format("{0:#,###0}", UserData.instance.UserLeagueRanking.npc_reward.league_point);
        GoldLbl.text = string.Format("{0:#,###0}", UserData.instance.UserLeagueRanking.npc_reward.gold_qty);

        // First place has three cases. A rise shows the total, the gain and the up arrow. A fall
        // shows both numbers in one coloured label. No change shows only the total.
        if(UserData.instance.UserLeagueRanking.npc_reward.play_first > 0)
        {
            Rank1Lbl.text = string.Format("{0:#,###0}", UserData.instance.UserLeagueRanking.npc_reward.total_first);
            // The gain is shown without grouping or a sign.
            Rank1AddLbl.text = string.Format("{0}", UserData.instance.UserLeagueRanking.npc_reward.play_first);
            Rank1Up.SetActive(true);
        }
        else if(UserData.instance.UserLeagueRanking.npc_reward.play_first < 0)
        {
            // A negative change is drawn inline with NGUI colour tags: the total, then the change
            // after a down arrow. The add label is cleared and the up arrow hidden.
            Rank1Lbl.text = string.Format("[0071B5FF]{0:#,###0}[-][6F0606FF] ( ▼{1} )[-]", UserData.instance.UserLeagueRanking.npc_reward.total_first, UserData.instance.UserLeagueRanking.npc_reward.play_first);
            Rank1AddLbl.text = string.Empty;
            Rank1Up.SetActive(false);
        }
        else
        {
            // With no change, the add label is cleared and the arrow hidden, so nothing is left
            // over from an earlier showing.
            Rank1Lbl.text = string.Format("{0:#,###0}", UserData.instance.UserLeagueRanking.npc_reward.total_first);
            Rank1AddLbl.text = string.Empty;
            Rank1Up.SetActive(false);
        }

        // Second place follows the same three cases as first place.
        if (UserData.instance.UserLeagueRanking.npc_reward.play_second > 0)
        {
            Rank2Lbl.text = string.Format("{0:#,###0}", UserData.instance.UserLeagueRanking.npc_reward.total_second);
            Rank2AddLbl.text = string.Format("{0}", UserData.instance.UserLeagueRanking.npc_reward.play_second);
            Rank2Up.SetActive(true);
        }
        else if (UserData.instance.UserLeagueRanking.npc_reward.play_second < 0)
        {
            // For a total of 1500 and a change of -2, this label reads "1,500 ( ▼-2 )" once the
            // colour tags are applied, with the change printed with its own sign.
            Rank2Lbl.text = string.Format("[0071B5FF]{0:#,###0}[-][6F0606FF] ( ▼{1} )[-]", UserData.instance.UserLeagueRanking.npc_reward.total_second, UserData.instance.UserLeagueRanking.npc_reward.play_second);
            Rank2AddLbl.text = string.Empty;
            Rank2Up.SetActive(false);
        }
        else
        {
            Rank2Lbl.text = string.Format("{0:#,###0}", UserData.instance.UserLeagueRanking.npc_reward.total_second);
            Rank2AddLbl.text = string.Empty;
            Rank2Up.SetActive(false);
        }

        // Third place follows the same three cases as first place.
        if (UserData.instance.UserLeagueRanking.npc_reward.play_third > 0)
        {
            Rank3Lbl.text = string.Format("{0:#,###0}", UserData.instance.UserLeagueRanking.npc_reward.total_third);
            Rank3AddLbl.text = string.Format("{0}", UserData.instance.UserLeagueRanking.npc_reward.play_third);
            Rank3Up.SetActive(true);
        }
        else if (UserData.instance.UserLeagueRanking.npc_reward.play_third < 0)
        {
            Rank3Lbl.text = string.Format("[0071B5FF]{0:#,###0}[-][6F0606FF] ( ▼{1} )[-]", UserData.instance.UserLeagueRanking.npc_reward.total_third, UserData.instance.UserLeagueRanking.npc_reward.play_third);
            Rank3AddLbl.text = string.Empty;
            Rank3Up.SetActive(false);
        }
        else
        {
            Rank3Lbl.text = string.Format("{0:#,###0}", UserData.instance.UserLeagueRanking.npc_reward.total_third);
            Rank3AddLbl.text = string.Empty;
            Rank3Up.SetActive(false);
        }

        // The popup is shown only after every label has been filled.
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 팝업을 끄고 랭크업 세팅을 해줍니다
    /// </summary>
    public void CloseNotPlayRewardPopup()
    {
        // The rank-up popup is requested before this popup hides itself.
        SceneMgr.instance.ShowRankUpPopup();
        this.gameObject.SetActive(false);
    }
}
