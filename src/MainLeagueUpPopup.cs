/*
 * Shows a league promotion popup. SetMainLeagueUpPopup fills the icon, description and bonus
 * labels from the user's current league and its meta entry, opens the popup and clears the
 * promotion flag. OnEnable shows the share button only for Facebook logins, and the share button
 * posts the description text to a Facebook feed.
 */
using UnityEngine;

using GALBENO.PACKET;

public class MainLeagueUpPopup : MonoBehaviour 
{
    public UISprite LeagueIconSp;
    public UILabel LeagueUpDesLbl;
    public UILabel GoldUpLbl;
    public UILabel RCashUpLbl;
    public UILabel LeagueUpLbl;
    public UILabel SkillUpLbl;
    public GameObject FaceBookButton;
    

    void OnEnable()
    {
        if (GlobalData.instance.isFacebookLogin == true)
            FaceBookButton.SetActive(true);
        else
            FaceBookButton.SetActive(false);
    }

    public void SetMainLeagueUpPopup()
    {
        string str = string.Empty;
        // league_type cast to int indexes meta_league_list, so the list must be ordered by the
        // enum's values.
        MTB_LEAGUE_MST _currentleagueinfo = MetaData.instance.mMetaContentsData.meta_league_list[(int)UserData.instance.UserLeagueRanking.league.league_type];

        // League types not listed here keep the previous icon and leave str empty in the
        // description.
        switch (UserData.instance.UserLeagueRanking.league.league_type)
        {
            case eLEAGUE_TYPE.TRAINER:
                LeagueIconSp.spriteName = "GradeB00";
                str = StringUtil.GetString(104);
                break;
            case eLEAGUE_TYPE.ROOKIE:
                LeagueIconSp.spriteName = "GradeB01";
                str = StringUtil.GetString(103);
                break;
            case eLEAGUE_TYPE.BRONZE:
                LeagueIconSp.spriteName = "GradeB02";
                str = StringUtil.GetString(102);
                break;
            case eLEAGUE_TYPE.SILVER:
                LeagueIconSp.spriteName = "GradeB03";
                str = StringUtil.GetString(101);
                break;
            case eLEAGUE_TYPE.GOLD:
                LeagueIconSp.spriteName = "GradeB05";
                str = StringUtil.GetString(100);
                break;
        }
        LeagueUpDesLbl.text = string.Format(StringUtil.GetString(133), str);
        GoldUpLbl.text = string.Format("+{0}%", _currentleagueinfo.league_bonus_gold);
        RCashUpLbl.text = string.Format("+{0}%", _currentleagueinfo.league_bonus_rcash);
        LeagueUpLbl.text = string.Format("+{0}%", _currentleagueinfo.league_bonus_lpoint);
        // The skill-up bonus is shown as a minus percentage; a bonus of 10 appends : -10% after
        // the label text.
        SkillUpLbl.text = string.Format(StringUtil.GetString(136)) + string.Format(" : -{0}%", _currentleagueinfo.league_bonus_skillup);

        // Activating the popup runs OnEnable, which sets the share button for the current login.
        gameObject.SetActive(true);

        // Cleared after the popup opens, so the user's league data no longer shows a pending
        // promotion.
        UserData.instance.UserLeagueRanking.league.promotion_type = eLEAGUE_PROMOTION_TYPE.NONE;
    }

    public void OnClickOK()
    {
        gameObject.SetActive(false);
    }

    public void OnClickFacebookShare()
    {
        string urlstr = StringUtil.GetString(98001);
        // Reads LeagueUpDesLbl's text, so SetMainLeagueUpPopup must have run for the share to name
        // the league.
        string contentstr = string.Format(StringUtil.GetString(99001), GlobalData.instance.FaceBookName, LeagueUpDesLbl.text);

        string urlimage = "https://assets.example/AppIcon.png";
        string toid = string.Empty;
        string linkfor = " " + contentstr;

        // The link passes the user's Facebook id as challenge_brag, or guest when FB is not logged
        // in.
        FB.Feed(to: toid, link: "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"), linkName: " " + urlstr, linkCaption: linkfor, picture: urlimage);
    }
}
