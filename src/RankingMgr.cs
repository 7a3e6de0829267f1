/*
 * Shows seven leaderboards in separate grids, plus a countdown to the end of the ranking period.
 * The static buildRankList stores the time left and a per-type table of rank data, and RankProcess
 * reads whatever was last stored there. Awake registers the scene, picks the opening tab a frame
 * later and sends a rank request whose callback runs RankProcess. RankProcess starts a
 * once-a-second countdown and one SetItem coroutine per rank type. Each coroutine fills its grid
 * and bumps a shared counter, and the loading circle closes after all seven have finished.
 */
using UnityEngine;
using System.Collections;
using BH.DB;
using GALBENO.PACKET;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

public class RankingMgr : SceneBase
{
    /// <summary>
    /// Set in Awake so other code can reach the live screen; this class never clears it.
    /// </summary>
    public static RankingMgr instance = null;

    /// <summary>
    /// Time left in the ranking period. buildRankList sets it and UpdateTime lowers it by one
    /// second per tick; being static, it outlives the screen.
    /// </summary>
    static System.TimeSpan _Span;
    /// <summary>
    /// Rank data keyed by rank type. buildRankList replaces all of it, and SetItem creates no rows
    /// for a type that has no entry.
    /// </summary>
    static Dictionary<eRANK_TYPE, RankInfo> _dicRanks = new Dictionary<eRANK_TYPE, RankInfo>();

    /// <summary>
    /// Only used in Awake, to check whether a GoodsMgr already exists.
    /// </summary>
    static GoodsMgr goodsinstance = null;

    public GameObject LeagueGrid;
    public GameObject GoldGrid;
    public GameObject AttackGrid;
    public GameObject KilledGrid;
    public GameObject RunDistGrid;
    public GameObject HellGrid;
    public GameObject MissionGrid;

    public GameObject RankItem;
    public UILabel TimesLeft;
    public GameObject m_GoogleLeaderboard;

    public UIToggle LeagueTG;
    public UIToggle GoldTG;
    public UIToggle AttackTG;
    public UIToggle OutTG;
    public UIToggle DistanceTG;
    public UIToggle HellTG;
    public UIToggle MissionTG;

    /// <summary>
    /// Counts finished SetItem coroutines, one per grid. It belongs to the instance and is never
    /// reset here.
    /// </summary>
    int CompleteCount;

    public GameObject Goods;

    void Awake()
    {
        // m_Scene must be set before m_Awake, which uses it to name this object and to pick its
        // slot in the scene list.
        m_Scene = eScene.Ranking3D;
        base.m_Awake();
        instance = this;
        goodsinstance = FindObjectOfType(typeof(GoodsMgr)) as GoodsMgr;
        if (goodsinstance == null)
        {
            // The new goods object is not kept; only its creation matters here.
            GameObject goods = Instantiate(Goods) as GameObject;
        }
        // SetTap runs as a coroutine so its toggle changes happen one frame after Awake.
        StartCoroutine(SetTap());
        SetRanks();
    }

    void OnEnable()
    {
        // Stops the in-game background music, then starts the menu music if none is playing.
        Destroy(SoundPlayer._envBgm);

        if (SoundPlayer._outBgm == null)
        {
            float volumeScale = 1f;
            SoundPlayer._outBgm = SoundPlayer.Instance.PlaySound("BGM/outgame_main_bgm", true, 1f, transform.position, out volumeScale, 0f);
            // The final volume is the music setting times the scale that PlaySound reports through
            // its out parameter.
            SoundPlayer._outBgm.volume = SoundPlayer.musicVolume * volumeScale;
        }

        // Records where the player came from, but not when arriving from Shop3D, so a trip to the
        // shop keeps the earlier origin for OnClickBack.
        if (SingleObject<SceneMgr>.instance.BeforeScene.Equals(eScene.Shop3D) == false)
            SingleObject<SceneMgr>.instance.RankingBeforeScene = SingleObject<SceneMgr>.instance.BeforeScene;

        CheckLeagueLeaderboardButton();

        if (SingleObject<SceneMgr>.instance.GetLoadingWindow() == true)
            SingleObject<SceneMgr>.instance.SetLoadingWindow(false);
    }

    public IEnumerator SetTap()
    {
        // Waits one frame before touching the toggles.
        yield return null;
        // Exactly one tab is selected: League when RankingMission is set, Hell in infinity hell
        // mode, otherwise Distance. Both value and startsActive are set, and the last branch
        // leaves HellTG untouched.
        if (SingleObject<SceneMgr>.instance.RankingMission == true)
        {
            LeagueTG.value = true;
            GoldTG.value = false;
            AttackTG.value = false; 
            OutTG.value = false;
            DistanceTG.value = false;
            HellTG.value = false;
            MissionTG.value = false;

            LeagueTG.startsActive = true;
            GoldTG.startsActive = false;
            AttackTG.startsActive = false; 
            OutTG.startsActive = false; 
            DistanceTG.startsActive = false; 
            HellTG.startsActive = false; 
            MissionTG.startsActive = false; 
        }
        else if (UserData.isInfinityHellMode == true)
        {
            LeagueTG.value = false;
            GoldTG.value = false;
            AttackTG.value = false;
            OutTG.value = false;
            DistanceTG.value = false;
            HellTG.value = true;
            MissionTG.value = false;

            LeagueTG.startsActive = false;
            GoldTG.startsActive = false;
            AttackTG.startsActive = false;
            OutTG.startsActive = false;
            DistanceTG.startsActive = false;
            HellTG.startsActive = true;
            MissionTG.startsActive = false;
        }
        else
        {
            LeagueTG.value = false;
            GoldTG.value = false;
            AttackTG.value = false;
            OutTG.value = false;
            DistanceTG.value = true;
            MissionTG.value = false;

            LeagueTG.startsActive = false;
            GoldTG.startsActive = false;
            AttackTG.startsActive = false;
            OutTG.startsActive = false;
            DistanceTG.startsActive = true;
            MissionTG.startsActive = false;
        }
    }

    private void SetRanks()
    {
        // RankProcess runs only from the request callback, so the circle stays up until the rows
        // are built.
        LoadingCircle.instance.Show();
        NetManager.Instance.netproto.RankReq(() =>
        {
            RankProcess();
        });
    }

    public void RankProcess()
    {
        LoadingCircle.instance.Show();

        // For example, 1 day 2 h 3 m 4 s becomes "1 days, 2h : 3m : 4s".
        TimesLeft.text = BuildTimeString(_Span.Days, _Span.Hours, _Span.Minutes, _Span.Seconds);
        // Cancelling first keeps a repeated call from stacking two countdowns, which would
        // subtract two seconds per second.
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 1, 1);

        // All seven coroutines run side by side and finish in no fixed order.
        StartCoroutine(SetItem(eRANK_TYPE.LEAGUE, LeagueGrid));
        StartCoroutine(SetItem(eRANK_TYPE.GOLD, GoldGrid));
        StartCoroutine(SetItem(eRANK_TYPE.KILL, AttackGrid));
        StartCoroutine(SetItem(eRANK_TYPE.DIE, KilledGrid));
        StartCoroutine(SetItem(eRANK_TYPE.DISTANCE, RunDistGrid));
        StartCoroutine(SetItem(eRANK_TYPE.HELL, HellGrid));
        StartCoroutine(SetItem(eRANK_TYPE.MISSION, MissionGrid));
    }

    /// <summary>
    /// Builds the player's own row outside the grid, then one row per listed user, and then adds
    /// wrap content and counts itself finished. A value label formats the score with "n0", so in an
    /// en-US culture 12345 shows as "12,345".
    /// </summary>
    public IEnumerator SetItem(eRANK_TYPE rankType, GameObject root)
    {
        string str_ext = string.Empty;
        switch (rankType)
        {
            case eRANK_TYPE.LEAGUE: str_ext = StringUtil.GetString(193); break;
            case eRANK_TYPE.GOLD: str_ext = StringUtil.GetString(194); break;
            case eRANK_TYPE.KILL: str_ext = StringUtil.GetString(195); break;
            case eRANK_TYPE.DIE: str_ext = StringUtil.GetString(196); break;
            // Distance and Hell share one format string.
            case eRANK_TYPE.DISTANCE: case eRANK_TYPE.HELL: str_ext = StringUtil.GetString(197); break;
            case eRANK_TYPE.MISSION: str_ext = StringUtil.GetString(198); break;
        }

        // A type with no entry gets no rows, but it still reaches the wrap-content step and counts
        // toward completion, so the circle can still close.
        if (_dicRanks.ContainsKey(rankType))
        {
            int myRank = _dicRanks[rankType].my_ranking;
            GameObject item = Instantiate(RankItem) as GameObject;
            // The own row hangs on the grid's grandparent at a fixed position, so grid
            // repositioning never moves it.
            item.transform.parent = root.transform.parent.parent;
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.transform.localPosition = new Vector3(89.5f, 292f, 0f);
            item.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

            int costumeID = 0;
            // A saved infinity costume index wins over the first deck entry's costume. The
            // fallback needs at least one deck entry.
            if (EncryptedPlayerPrefs.HasKey("InfinityCostumeIndex") == true)
            {
                costumeID = EncryptedPlayerPrefs.GetInt("InfinityCostumeIndex");
            }
            else
            {
                costumeID = UserData.instance.UserInfo.user.user_deck_list[0].costume_id;
            }

            item.transform.GetComponent<RankingItemData>().SetRank(myRank, "RankingList02");
            item.transform.GetComponent<RankingItemData>()._lbl_nickname.text = UserData.instance.UserInfo.user.nickname;
            item.transform.GetComponent<RankingItemData>()._lbl_nickname.color = new Color(0.8156863f, 0.43137255f, 0.003921569f);
            // "{0:0000}" pads to four digits, so costume 7 gives "CharPic0007".
            item.transform.GetComponent<RankingItemData>()._spr_Character.spriteName = "CharPic" + string.Format("{0:0000}", costumeID);
            item.transform.GetComponent<RankingItemData>()._lbl_value.text = string.Format(str_ext, _dicRanks[rankType].my_score.ToString("n0"));
            item.transform.GetComponent<RankingItemData>()._lbl_value.color = new Color(0.8156863f, 0.43137255f, 0.003921569f);

            // Find returns null when no sprite has that name, and Contains(null) is false unless
            // the list holds a null entry. An unknown country therefore falls back to "IBH".
            UISpriteData MeCountrySp = item.transform.GetComponent<RankingItemData>()._spr_Country.atlas.spriteList.Find((p) => { return p.name.Equals(EncryptedPlayerPrefs.GetString("country")); });

            if (item.transform.GetComponent<RankingItemData>()._spr_Country.atlas.spriteList.Contains(MeCountrySp))
            {
                item.transform.GetComponent<RankingItemData>()._spr_Country.spriteName = EncryptedPlayerPrefs.GetString("country");
            }
            else
            {
                item.transform.GetComponent<RankingItemData>()._spr_Country.spriteName = "IBH";
            }

            item.transform.GetComponent<RankingItemData>()._lbl_rank.color = new Color(0.8156863f, 0.43137255f, 0.003921569f);

            yield return null;

            int PosX = 0;
            for (int i = 0; i < _dicRanks[rankType].user_list.Count; i++)
            {
                item = Instantiate(RankItem) as GameObject;
                item.transform.parent = root.transform;
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                item.transform.localPosition = new Vector3(0f, 0f, 0f);
                item.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                // Rows alternate backgrounds: even i uses RankingList00 and odd i uses
                // RankingList01, while the own row uses RankingList02.
                item.transform.GetComponent<RankingItemData>().SetRank(_dicRanks[rankType].user_list[i].ranking, "RankingList0" + (i % 2).ToString());
                item.transform.GetComponent<RankingItemData>()._lbl_nickname.text = _dicRanks[rankType].user_list[i].nickname;
                item.transform.GetComponent<RankingItemData>()._spr_Character.spriteName = "CharPic" + string.Format("{0:0000}", _dicRanks[rankType].user_list[i].costume_id);
                item.transform.GetComponent<RankingItemData>()._lbl_value.text = string.Format(str_ext, _dicRanks[rankType].user_list[i].value.ToString("n0"));
                item.transform.GetComponent<RankingItemData>()._spr_Country.spriteName = _dicRanks[rankType].user_list[i].country;

                // The lambda captures i, but Find runs at once, so it sees the current index.
                UISpriteData OtherCountrySp = item.transform.GetComponent<RankingItemData>()._spr_Country.atlas.spriteList.Find((p) => { return p.name.Equals(_dicRanks[rankType].user_list[i].country); });

                if (item.transform.GetComponent<RankingItemData>()._spr_Country.atlas.spriteList.Contains(OtherCountrySp))
                {
                    item.transform.GetComponent<RankingItemData>()._spr_Country.spriteName = _dicRanks[rankType].user_list[i].country;
                }
                else
                {
                    item.transform.GetComponent<RankingItemData>()._spr_Country.spriteName = "IBH";
                }

                // Rows appear one per frame, and the grid is laid out again after each one.
                yield return null;

                root.GetComponent<UIGrid>().Reposition();
            }
            yield return null;
        }
        yield return null;

        // Added only after every row exists, so the wrap content starts with the full child list.
        root.AddComponent<UIWrapContent>();
        root.GetComponent<UIWrapContent>().minIndex = -1;
        root.GetComponent<UIWrapContent>().maxIndex = 0;
        root.GetComponent<UIWrapContent>().itemSize = 140;
        // Seven matches the seven coroutines that RankProcess starts; adding a grid means changing
        // both.
        ++CompleteCount;
        if (CompleteCount == 7)
        {
            LoadingCircle.instance.Close();
        }
    }

    string BuildTimeString(int day, int hour, int minute, int second)
    {
        return day + " days, " + hour + "h : " + minute + "m : " + second + "s";
    }

    void UpdateTime()
    {
        // From 0:00:01 the span drops to zero, so string 161 replaces the countdown and ticking
        // stops. A span that starts at zero or below goes negative first, then stops the same way.
        _Span = _Span.Subtract(System.TimeSpan.FromSeconds(1));
        TimesLeft.text = BuildTimeString(_Span.Days, _Span.Hours, _Span.Minutes, _Span.Seconds);
        if (_Span <= System.TimeSpan.Zero)
        {
            TimesLeft.text = StringUtil.GetString(161);
            CancelInvoke("UpdateTime");
        }
    }

    public void OnClickBack()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);

        // Setting this makes the next SetTap open the League tab unless something clears it.
        SingleObject<SceneMgr>.instance.RankingMission = true;
        // In both branches isDircetRanking sends the player to Main3D and is cleared. Otherwise,
        // arriving from Shop3D returns to RankingBeforeScene as recorded in OnEnable, and any
        // other origin returns to BeforeScene.
        if (SingleObject<SceneMgr>.instance.BeforeScene.Equals(eScene.Shop3D) == true)
        {
            if (SingleObject<SceneMgr>.instance.isDircetRanking == true)
            {
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
                SingleObject<SceneMgr>.instance.isDircetRanking = false;
            }
            else
            {
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(SingleObject<SceneMgr>.instance.RankingBeforeScene);
            }
        }
        else
        {
            if (SingleObject<SceneMgr>.instance.isDircetRanking == true)
            {
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
                SingleObject<SceneMgr>.instance.isDircetRanking = false;
            }
            else
            {
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(SingleObject<SceneMgr>.instance.BeforeScene);
            }            
        }
    }

    public void OnClickConfig()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Config3D);
    }

    public void OnClickLeaderboard()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
        LeaderboardManager.ShowLeaderboardUI();
    }

    /// <summary>
    /// Static, so it can run before the screen exists. A type that appears twice makes Add throw
    /// partway, leaving only the earlier entries.
    /// </summary>
    public static void buildRankList(System.TimeSpan span, List<RankInfo> ranks)
    {
        _Span = span;
        _dicRanks.Clear();
        foreach (RankInfo ri in ranks)
        {
            _dicRanks.Add(ri.type, ri);
        }
    }

    private void CheckLeagueLeaderboardButton()
    {
    }

    public void OnClickTap()
    {
        // Only plays the click sound.
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
    }

    public void SetLeagueGridReposition()
    {
        // Repositions the League grid only while RankingMission is false, then sets the flag so
        // later calls do nothing.
        if (SingleObject<SceneMgr>.instance.RankingMission == false)
        {
            LeagueGrid.GetComponent<UIGrid>().Reposition();
            SingleObject<SceneMgr>.instance.RankingMission = true;
        }
    }
}
