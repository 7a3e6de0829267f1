/*
 * Drives the league screen. Awake registers the singleton and requests league data from the
 * server; the reply callback fills the current-league panel and starts a coroutine that builds the
 * hall-of-fame list. League data lives in a static AppDataLeague set through buildLeague, and the
 * screen, the countdown timer and the list all read it. Next-league targets and the reward table
 * come from the meta league list, indexed by league position. Button handlers change the tab
 * image, open or close popups, and switch scenes through SceneMgr.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BH.Lib;
using GALBENO.PACKET;


public class LeagueMgr : SceneBase{

    public UIToggle League;
    public UIToggle HallOfFrame;
    public GameObject HallOfFrameGrid;
    public GameObject HallOfFrameItem;
    public GameObject MyLevel;
    public GameObject Reward;
    public GameObject[] UpBtns;
    public GameObject NextObjs;
    public UILabel LeaguePoints;
    public UILabel NextLeagueMinPoint;
    public UILabel NextLeaguePercent;
    public UILabel WinCount_1;
    public UILabel WinCount_2;
    public UILabel WinCount_3;
    public UILabel NPCWinCount_1;
    public UILabel NPCWinCount_2;
    public UILabel NPCWinCount_3;

    public GameObject TrainerInfo;
    public UILabel TrainerLbl;

    public UISprite PointCheck;
    public UISprite PercentCheck;
    public UILabel PercentLbl;
    public UILabel TimesLeft;
    public UISprite Image;
    public GameObject LeagueupPopup;
    public UILabel Lbl_UserHonorCount;
    public UILabel Lbl_Noseason;


    public UILabel Lbl_1st;
    public UILabel Lbl_2nd;
    public UILabel Lbl_3rd;

    //리그일정.
    public static AppDataLeague LeagueData;
    
    /// <summary>
    /// Singleton set in Awake before any data request, so other code can reach the live screen.
    /// </summary>
    public static LeagueMgr instance = null;



    ///<summary>
    /// 리그 보상.
    /// </summary>
    public GameObject LeagueRewardPopup;
    public GEAnim RewardPopup;

    public UILabel RookieGoldLbl;
    public UILabel RookieRCashLbl;
    public UILabel RookieMinLeaguePointLbl;
    public UILabel RookieMinLeagueRateLbl;
    public UILabel RookieSkillTimeLbl;

    public UILabel BronzeGoldLbl;
    public UILabel BronzeRCashLbl;
    public UILabel BronzeMinLeaguePointLbl;
    public UILabel BronzeMinLeagueRateLbl;
    public UILabel BronzeSkillTimeLbl;

    public UILabel SilverGoldLbl;
    public UILabel SilverRCashLbl;
    public UILabel SilverMinLeaguePointLbl;
    public UILabel SilverMinLeagueRateLbl;
    public UILabel SilverSkillTimeLbl;

    public UILabel GoldGoldLbl;
    public UILabel GoldRCashLbl;
    public UILabel GoldMinLeaguePointLbl;
    public UILabel GoldMinLeagueRateLbl;
    public UILabel GoldSkillTimeLbl;

    public UILabel DiamondGoldLbl;
    public UILabel DiamondRCashLbl;
    public UILabel DiamondMinLeaguePointLbl;
    public UILabel DiamondMinLeagueRateLbl;
    public UILabel DiamondSkillTimeLbl;

    /// <summary>
    /// Set in SetLeagueInformation. It caps which next league may be shown as a target.
    /// </summary>
    public int OpenTopLeague = 0;

    void Awake()
    {
       
        // The scene id is assigned before m_Awake runs.
        m_Scene = eScene.League3D;
        m_Awake();

        instance = this;
        // Only sends the request. The panels fill later in the LeagueReq callback, while the
        // reward table below fills at once from metadata.
        SetLeagues();
        SetLeagueReward();
        // The reward popup starts slid out and inactive until OnClickReward shows it.
        RewardPopup.MoveOut();
        LeagueRewardPopup.SetActive(false);
    }

    private void OnEnable()
    {
        // Localized labels are reapplied each time the object is enabled.
        Lbl_1st.text = StringUtil.GetString(169);
        Lbl_2nd.text = StringUtil.GetString(170);
        Lbl_3rd.text = StringUtil.GetString(171);
    }


    private void SetLeagues()
    {
        LoadingCircle.instance.Show();
        // LeagueProcess runs only from this callback, after the server reply.
        NetManager.Instance.netproto.LeagueReq(
            () =>
            {
                LeagueProcess();
            
            });
    }
    // 데이터를 받아옴.
    public void LeagueProcess()
    {
        // The loading circle is shown again here and closed at the end of SetLeagueInformation.
        LoadingCircle.instance.Show();
        SetLeagueInformation();
        // Rows are built over several frames by the coroutine, one frame per honor entry.
        StartCoroutine(SetItem(HallOfFrameGrid));
    }



    private void SetLeagueInformation()
    {
        // Without league data, none of the panel fields are touched.
        if (LeagueData == null)
        {
            return;
        }
        

        // The player's league type, cast to int, is used both as an index into UpBtns and as the
        // base for the next-league position.
        eLEAGUE_TYPE _league = UserData.instance.UserLeagueRanking.league.league_type;
        

        if (LeagueData.league_max > LeagueData.league.ranking)
        {
            // MyLevel is placed 50 units to the right of the button parent for the current league,
            // at a fixed height of 10.
            MyLevel.transform.localPosition = new Vector3(UpBtns[(int)_league].transform.parent.localPosition.x + 50, 10, 0);
            MyLevel.SetActive(true);
        }
        else
        {
            MyLevel.transform.localPosition = new Vector3(UpBtns[(int)_league].transform.parent.localPosition.x + 50, 10, 0);
            MyLevel.SetActive(true);
        }
        LeaguePoints.text = LeagueData.league_point.ToString("n0") + " Point";

        if (_league.Equals(eLEAGUE_TYPE.TRAINER))
        {
            // Trainer players see a level progress label instead of a rank percentage.
            PercentLbl.text = string.Empty;
            TrainerLbl.text = string.Format("{0} / {1}", (int)UserData.instance.TrainerLevel, 3);
            TrainerInfo.SetActive(true);
        }
        else
        {
            PercentLbl.text = string.Format(StringUtil.GetString(206) + " {0}%", (int)LeagueData.user_percent);
            TrainerInfo.SetActive(false);

            
        }

        //잠겨있는 리그가 존재할 경우에 대해서.
        int _count = MetaData.instance.mMetaContentsData.meta_league_list.Count;
        OpenTopLeague = _count > 0 ? MetaData.instance.mMetaContentsData.meta_league_list[_count - 1].league_idx : 0;
        // OpenTopLeague is the last entry's league_idx or, where an entry is locked, that of the
        // entry just before the last locked one.
        // If index 0 is locked, the i - 1 lookup throws.
        for (int i = 0; i < _count; i++)
        {
            if (MetaData.instance.mMetaContentsData.meta_league_list[i].league_open == 0)
            {
                OpenTopLeague = MetaData.instance.mMetaContentsData.meta_league_list[(i - 1)].league_idx;
            }
        }
        
        // Next league position, e.g. league type 2 gives 3, so row 3 of meta_league_list supplies
        // the targets. It is compared with OpenTopLeague, which holds a league_idx value.
        int _level = (int)_league + 1;
        int num = 0;
        int ratio = 0;
        
        //다음 리그에 대해 계산
        if(_level > OpenTopLeague)
        {
            // Past the highest open league there is no target, so the next-league widgets are
            // cleared and hidden.
            num = 0;
            ratio = 0;
            NextLeagueMinPoint.text = "-";
            NextLeaguePercent.text = "-";
            NextObjs.SetActive(false);
        }
        else
        {
            num = MetaData.instance.mMetaContentsData.meta_league_list[(_level)].league_min_point;
            // "#,###0" groups thousands and keeps a lone zero, e.g. 12345 becomes "12,345" and 0
            // becomes "0".
            NextLeagueMinPoint.text = string.Format("{0:#,###0}", num);
            // The point target is met when the stored league point is at least the next league's
            // minimum point. The check mark and the darker colour show that.
            if ((int)UserData.instance.UserLeagueRanking.league.league_point >= num)
            {
                PointCheck.enabled = true;
                NextLeagueMinPoint.color = new Color32(16, 112, 189, 255);
            }
            else
            {
                PointCheck.enabled = false;
                NextLeagueMinPoint.color = new Color32(118, 187, 228, 255);
            }

            ratio = MetaData.instance.mMetaContentsData.meta_league_list[(_level)].league_rate;
            NextLeaguePercent.text = string.Format("(" + StringUtil.GetString(206) + "{0}%)", ratio);
            // A lower user_percent counts as better here. The rate target passes when the percent
            // is at or below the league rate, e.g. 8 against a rate of 10 passes.
            if ((int)LeagueData.user_percent <= ratio)
            {
                PercentCheck.enabled = true;
                NextLeaguePercent.color = new Color32(16, 112, 189, 255);

                // Trainer players never get the rate check, even when their percent qualifies.
                if (_league.Equals(eLEAGUE_TYPE.TRAINER))
                {
                    PercentCheck.enabled = false;
                    NextLeaguePercent.color = new Color32(118, 187, 228, 255);
                }
            }
            else
            {
                PercentCheck.enabled = false;
                NextLeaguePercent.color = new Color32(118, 187, 228, 255);
            }
            NextObjs.SetActive(true);
        }

        WinCount_1.text = string.Format("{0:#,###0}",LeagueData.first_win_count);
        WinCount_2.text = string.Format("{0:#,###0}",LeagueData.second_win_count);
        WinCount_3.text = string.Format("{0:#,###0}",LeagueData.third_win_count);
        NPCWinCount_1.text = string.Format("{0:#,###0}",LeagueData.npc_first_count);
        NPCWinCount_2.text = string.Format("{0:#,###0}",LeagueData.npc_second_count);
        NPCWinCount_3.text = string.Format("{0:#,###0}",LeagueData.npc_third_count);



        // Shows the remaining season time once right away, before the first timer tick.
        TimesLeft.text = BuildTimeString(LeagueData.period_date.Days, LeagueData.period_date.Hours, LeagueData.period_date.Minutes, LeagueData.period_date.Seconds);
        LoadingCircle.instance.Close();
        // Any earlier repeating timer is cancelled first, so a second LeagueProcess does not make
        // the countdown run twice per second.
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 1, 1);


        
    }


    private string BuildTimeString(int day, int hour, int minute, int second)
    {
        // For example, (2, 3, 4, 5) gives "2 days, 3h : 4m : 5s".
        return day + " days, " + hour + "h : " + minute + "m : " + second + "s";
    }

    private void UpdateTime()
    {
        // Decrements the shared static period, so the countdown keeps its progress in LeagueData
        // itself, e.g. 1 day 0h 0m 0s becomes 0 days, 23h : 59m : 59s.
        LeagueData.period_date = LeagueData.period_date.Subtract(TimeSpan.FromSeconds(1));
        
        TimesLeft.text = BuildTimeString(LeagueData.period_date.Days, LeagueData.period_date.Hours, LeagueData.period_date.Minutes, LeagueData.period_date.Seconds);
        // Once the period reaches zero or less, the countdown text is replaced by a localized
        // message and the timer stops.
        if (LeagueData.period_date <= TimeSpan.Zero)
        {
            TimesLeft.text = StringUtil.GetString(160);
            CancelInvoke("UpdateTime");
        }
    }
    public IEnumerator SetItem(GameObject root)
    {
        
        // An empty honor list shows the no-season label instead of rows.
        if (LeagueData.honor_list.Count == 0)
        {
            Lbl_Noseason.gameObject.SetActive(true);
            Lbl_Noseason.text = StringUtil.GetString(165);
        }
        else
        {
            Lbl_Noseason.gameObject.SetActive(false);
        }
        Lbl_UserHonorCount.text = LeagueData.user_honor_count.ToString("n0");
        for (int i = 0; i < LeagueData.honor_list.Count; i++)
        {
            // Each honor entry gets its own row instance, parented under the grid with scale,
            // position and rotation reset.
            GameObject go = Instantiate(HallOfFrameItem) as GameObject;
            go.transform.parent = root.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localEulerAngles = new Vector3(0, 0, 0);           
            LeagueItemData _Item = go.transform.GetComponent<LeagueItemData>();
            _Item._lbl_season.text = LeagueData.honor_list[i].fame_no.ToString();
            // Each user fills the slot of the same index, so user_list may hold no more entries
            // than the row's slot arrays.
            for (int j = 0; j < LeagueData.honor_list[i].user_list.Count; j++)
            {
                _Item._lbl_nicknames[j].text = LeagueData.honor_list[i].user_list[j].nickname;
                // The costume id is padded to four digits, e.g. 7 gives "CharIcon0007".
                _Item._spr_Images[j].spriteName = "CharIcon" + string.Format("{0:0000}",LeagueData.honor_list[i].user_list[j].costume_id);
                UISpriteData CountrySpT = _Item._spr_Country[j].atlas.spriteList.Find(p => p.name.Equals(LeagueData.honor_list[i].user_list[j].country));
                // When no sprite in the atlas has the country's name, Find returns null, Contains
                // fails, and the fixed fallback sprite is used.
                if (_Item._spr_Country[j].atlas.spriteList.Contains(CountrySpT))
                {
                    _Item._spr_Country[j].spriteName = LeagueData.honor_list[i].user_list[j].country;
                }
                else
                {
                    _Item._spr_Country[j].spriteName = "IBH";
                }
            }
            yield return null;
        }
        
        // The grid is repositioned only once, after every row exists, so the layout sees all
        // children.
        root.GetComponent<UIGrid>().Reposition();
        yield return null;
    }



    public void OnClickLeague()
    {
        Image.spriteName = "LeagueAll00";
    }

    public void OnClickHall()
    {
        Image.spriteName = "LeagueAll01";
    }

    public void OnClickBack()
    {
        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
    }

    public void OnClickUp()
    {
        LeagueupPopup.SetActive(true);
    }

    public void OnCloseUp()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, this.transform.position, 0);
        LeagueupPopup.SetActive(false);
    }

    public void OnClickRanking()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, this.transform.position, 0);
        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Ranking3D);
    }

    public void OnClickConfig()
    {
        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Config3D);
    }


    /// <summary>
    /// Stores the packet as the shared league data that SetLeagueInformation, UpdateTime and
    /// SetItem read.
    /// </summary>
    public static void buildLeague(GALBENO.PACKET.AppDataLeague data)
    {
        LeagueData = data;
    }

    public void OnClickTap()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1, this.transform.position, 0);
    }

    /// <summary>
    /// Rows 1 to 5 of meta_league_list fill the Rookie, Bronze, Silver, Gold and Diamond reward
    /// rows. Row 0 is not shown in this table.
    /// </summary>
    public void SetLeagueReward()
    {
        RookieGoldLbl.text = GetBonusGold(1);
        RookieRCashLbl.text = GetBonusRCash(1);
        RookieMinLeaguePointLbl.text = GetMinimumLeaguePoint(1);
        RookieMinLeagueRateLbl.text = string.Format(StringUtil.GetString(206) + " {0}%", GetMinimumLeagueRate(1));
        RookieSkillTimeLbl.text = GetBonusSkillReduce(1);

        BronzeGoldLbl.text = GetBonusGold(2);
        BronzeRCashLbl.text = GetBonusRCash(2);
        BronzeMinLeaguePointLbl.text = GetMinimumLeaguePoint(2);
        BronzeMinLeagueRateLbl.text = string.Format(StringUtil.GetString(206) + " {0}%", GetMinimumLeagueRate(2));
        BronzeSkillTimeLbl.text = GetBonusSkillReduce(2);

        SilverGoldLbl.text = GetBonusGold(3);
        SilverRCashLbl.text = GetBonusRCash(3);
        SilverMinLeaguePointLbl.text = GetMinimumLeaguePoint(3);
        SilverMinLeagueRateLbl.text = string.Format(StringUtil.GetString(206) + " {0}%", GetMinimumLeagueRate(3));
        SilverSkillTimeLbl.text = GetBonusSkillReduce(3);

        GoldGoldLbl.text = GetBonusGold(4);
        GoldRCashLbl.text = GetBonusRCash(4);
        GoldMinLeaguePointLbl.text = GetMinimumLeaguePoint(4);
        GoldMinLeagueRateLbl.text = string.Format(StringUtil.GetString(206) + " {0}%", GetMinimumLeagueRate(4));
        GoldSkillTimeLbl.text = GetBonusSkillReduce(4);

        DiamondGoldLbl.text = GetBonusGold(5);
        DiamondRCashLbl.text = GetBonusRCash(5);
        DiamondMinLeaguePointLbl.text = GetMinimumLeaguePoint(5);
        DiamondMinLeagueRateLbl.text = string.Format(StringUtil.GetString(206) + " {0}%", GetMinimumLeagueRate(5));
        DiamondSkillTimeLbl.text = GetBonusSkillReduce(5);
    }

    public string GetBonusGold(int idx)
    {
        string _bonus_gold = "0";

        // A zero bonus shows as plain "0". Otherwise it shows as a plus percentage, e.g. 10 gives
        // "+10%".
        if (MetaData.instance.mMetaContentsData.meta_league_list[idx].league_bonus_gold == 0)
        {
            _bonus_gold = "0";
        }
        else
        {
            _bonus_gold = string.Format("+{0}%", MetaData.instance.mMetaContentsData.meta_league_list[idx].league_bonus_gold);
        }

        return _bonus_gold;
    }

    public string GetBonusRCash(int idx)
    {
        string _bonus_rcash = "0";

        // Same rule as gold: zero gives "0", otherwise a value like 5 gives "+5%".
        if (MetaData.instance.mMetaContentsData.meta_league_list[idx].league_bonus_rcash == 0)
        {
            _bonus_rcash = "0";
        }
        else
        {
            _bonus_rcash = string.Format("+{0}%", MetaData.instance.mMetaContentsData.meta_league_list[idx].league_bonus_rcash);
        }

        return _bonus_rcash;
    }

    public string GetMinimumLeaguePoint(int idx)
    {
        string _minimum_point = "0";

        if (MetaData.instance.mMetaContentsData.meta_league_list[idx].league_min_point == 0)
        {
            _minimum_point = "0";
        }
        else
        {
            // The minimum point is shown without grouping, e.g. 12000 gives "12000".
            _minimum_point = string.Format("{0}", MetaData.instance.mMetaContentsData.meta_league_list[idx].league_min_point);
        }

        return _minimum_point;
    }

    public string GetMinimumLeagueRate(int idx)
    {
        string _minimum_rate = "0";

        if (MetaData.instance.mMetaContentsData.meta_league_list[idx].league_rate == 0)
        {
            _minimum_rate = "0";
        }
        else
        {
            // Returns the bare number; SetLeagueReward adds the localized prefix and the percent
            // sign.
            _minimum_rate = string.Format("{0}", MetaData.instance.mMetaContentsData.meta_league_list[idx].league_rate);
        }

        return _minimum_rate;
    }

    public string GetBonusSkillReduce(int idx)
    {
        string _bonus_skill = "0";

        if (MetaData.instance.mMetaContentsData.meta_league_list[idx].league_bonus_skillup == 0)
        {
            _bonus_skill = "0";
        }
        else
        {
            // The skill bonus is shown as a reduction, e.g. 15 gives "-15%".
            _bonus_skill = string.Format("-{0}%", MetaData.instance.mMetaContentsData.meta_league_list[idx].league_bonus_skillup);
        }

        return _bonus_skill;
    }

    public void OnClickReward()
    {
        LeagueRewardPopup.SetActive(true);
        // The popup is registered with SceneMgr as the current popup and flagged open before it
        // slides in.
        SingleObject<SceneMgr>.instance.CurPopup = LeagueRewardPopup;
        SingleObject<SceneMgr>.instance.isPopupOpen = true;
        RewardPopup.MoveIn();

    }
    
    public void LeagueRewardPopupClose()
    {
        // Closing only clears SceneMgr's open flag and deactivates the popup; CurPopup is left as
        // it was.
        SingleObject<SceneMgr>.instance.isPopupOpen = false;
        LeagueRewardPopup.SetActive(false);
    }

}
