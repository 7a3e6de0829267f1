/*
 * Drives the achievement screen. It waits for AchievementProcess to receive the achievement
 * states, then builds one row per daily achievement and one per legend achievement from a hidden
 * template. Each list is ordered claimable first, then in progress, then already rewarded.
 * RefreshUI runs on every enable: on first use it finds the UI objects by name, then it destroys
 * the old rows and starts SetGameObject to fill both grids. A single claim sends a request and a
 * coroutine waits for the state to become REWARD. RewardsOpen takes the claim-all result, marks
 * the pending rows as done and fills a reward popup. Rewarded legend achievements are also
 * reported to Google Play Games.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GALBENO.PACKET;

public class AchievementMgr : SceneBase
{
    /// <summary>
    /// Roots of the two tabs' contents, found by name in RefreshUI. They are switched on for a
    /// moment whenever rows are built or removed.
    /// </summary>
    GameObject m_RTodayContent = null;
    GameObject m_RResultContent = null;
    UIScrollView m_TodayScrollView = null;
    UIGrid m_TodayGrid = null;

    /// <summary>
    /// Template row kept inactive under the today grid and cloned by AddResult. While it is null,
    /// RefreshUI treats the screen as not yet set up and looks up every object.
    /// </summary>
    GameObject m_ResultObject = null;
    UIScrollView m_ResultScrollView = null;
    UIGrid m_ResultGrid = null;

    /// <summary>
    /// Popup listing the claim-all rewards. m_ItemObject is its inactive item template, which
    /// AddItem clones.
    /// </summary>
    GameObject m_AllRewardPanel = null;
    UIScrollView m_AllRewardScrollView = null;
    UIGrid m_AllRewardGrid = null;
    GameObject m_ItemObject = null;

    /// <summary>
    /// Per-list background parity. AddResult flips the flag after each row, so rows made while it
    /// is false get the ShopList01 sprite and the rows alternate.
    /// </summary>
    bool m_TodayBackGround = true;
    bool m_ResultBackGround = true;
    /// <summary>
    /// Hold only rows built in the COMPLETE state, the ones claim-all will settle. Reward removes a
    /// row after a single claim, and RewardsOpen empties both lists.
    /// </summary>
    List<AchievementData> m_TodayList = new List<AchievementData>();
    List<AchievementData> m_ResultList = new List<AchievementData>();
    /// <summary>
    /// Popup items made by AddItem, destroyed when the popup is closed.
    /// </summary>
    List<GameObject> m_RewardList = new List<GameObject>();
    /// <summary>
    /// Set while a claim-all request is outstanding so repeated clicks send nothing. Only
    /// RewardsOpen clears it.
    /// </summary>
    bool m_SendAll = false;
    public GameObject m_AchievementUI;
    GameObject m_GetAllBtn;
    UISprite m_GetAllBlind;
    /// <summary>
    /// True while this screen's object is enabled.
    /// </summary>
    public static bool m_IsOpened = false;

    void Awake()
    {
        m_Scene = eScene.Achievement3D;
        m_Awake();
    }

    /// <summary>
    /// Polls once per frame until AchievementProcess.m_Receive is true. There is no time limit, so
    /// the grids stay empty until the flag is set.
    /// </summary>
    IEnumerator SetGameObject()
    {
        while (!AchievementProcess.Instance.m_Receive)
        {
            yield return null;
        }
        // Both contents are switched on while rows are created and repositioned, then each gets
        // back its own active flag, so the tab the player was on is unchanged.
        bool active_today = false;
        bool active_reslut = false;
        if (m_RTodayContent)
        {
            active_today = m_RTodayContent.activeSelf;
            m_RTodayContent.SetActive(true);
        }
        if (m_RResultContent)
        {
            active_reslut = m_RResultContent.activeSelf;
            m_RResultContent.SetActive(true);
        }

        // Today's grid is built first, then the legend grid.
        AddAchievementList(true);
        AddAchievementList(false);

        if (m_RTodayContent)
        {
            m_RTodayContent.SetActive(active_today);
        }
        if (m_RResultContent)
        {
            m_RResultContent.SetActive(active_reslut);
        }
    }

    void OnEnable()
    {
        m_IsOpened = true;
        // Runs on every enable, so the lists are rebuilt each time the screen is shown.
        RefreshUI();
    }

    void OnDisable()
    {
        m_IsOpened = false;
    }

    public void RefreshUI()
    {
        CheckGoogle();
        CheckAchivementButton();

        // First-run setup. All lookups are by object name and path, and a missing object raises an
        // exception.
        if (!m_ResultObject)
        {
            GameObject ParseText;
            UILabel ParseLabel;

            // Each tab gets the same localized string on its normal label and on its checked-state
            // label.
            ParseText = GameObject.Find("RToday").transform.FindChild("Label").gameObject;
            ParseLabel = ParseText.GetComponent<UILabel>();
            ParseLabel.text = ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[127].string_value;

            ParseText = GameObject.Find("RResult").transform.FindChild("Label").gameObject;
            ParseLabel = ParseText.GetComponent<UILabel>();
            ParseLabel.text = ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[24].string_value;

            ParseText = GameObject.Find("RToday").transform.FindChild("Checked/Label (1)").gameObject;
            ParseLabel = ParseText.GetComponent<UILabel>();
            ParseLabel.text = ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[127].string_value;

            ParseText = GameObject.Find("RResult").transform.FindChild("Checked/Label (1)").gameObject;
            ParseLabel = ParseText.GetComponent<UILabel>();
            ParseLabel.text = ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[24].string_value;

            m_RTodayContent = GameObject.Find("RTodayContent");
            m_RResultContent = GameObject.Find("RResultContent");

            m_TodayScrollView = m_RTodayContent.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
            m_TodayGrid = m_TodayScrollView.transform.FindChild("UIGrid").GetComponent<UIGrid>();

            // The template is a child of the today grid and stays inactive.
            // GetComponentsInChildren without includeInactive skips it below, so the clearing loop
            // never destroys it.
            m_ResultObject = m_TodayGrid.transform.FindChild("Result").gameObject;
            m_ResultObject.SetActive(false);

            m_ResultScrollView = m_RResultContent.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
            m_ResultGrid = m_ResultScrollView.transform.FindChild("UIGrid").GetComponent<UIGrid>();

            m_GetAllBtn = GameObject.Find("MenuPanel").transform.Find("GetAllButton").gameObject;
            m_GetAllBlind = m_GetAllBtn.transform.Find("Blind").GetComponent<UISprite>();

            m_AllRewardPanel = GameObject.Find("AllRewardPanel");
            m_AllRewardScrollView = m_AllRewardPanel.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
            m_AllRewardGrid = m_AllRewardScrollView.transform.FindChild("UIGrid").GetComponent<UIGrid>();
            m_ItemObject = m_AllRewardGrid.transform.FindChild("Item").gameObject;

            // Popup and item template start hidden.
            m_AllRewardPanel.SetActive(false);
            m_ItemObject.SetActive(false);
        }

        bool active_today = false;
        bool active_reslut = false;
        // GetComponentsInChildren ignores objects that are inactive in the hierarchy. The contents
        // are therefore activated so that rows of the hidden tab are also found and destroyed, and
        // their active flags are restored afterwards.
        if (m_RTodayContent)
        {
            active_today = m_RTodayContent.activeSelf;
            m_RTodayContent.SetActive(true);
        }
        if (m_RResultContent)
        {
            active_reslut = m_RResultContent.activeSelf;
            m_RResultContent.SetActive(true);
        }

        if (m_TodayGrid)
        {
            AchievementData[] todays = m_TodayGrid.GetComponentsInChildren<AchievementData>();
            foreach (AchievementData today in todays)
            {
                // Destroy only takes effect at the end of the frame. Detaching first removes the
                // row from the grid at once, so rows added in the same frame are laid out without
                // it.
                today.transform.parent = null;
                DestroyObject(today.gameObject);
            }
            // The claim lists referred to the destroyed rows, so they are emptied as well.
            m_TodayList.Clear();
        }
        if (m_ResultGrid)
        {
            AchievementData[] results = m_ResultGrid.GetComponentsInChildren<AchievementData>();
            foreach (AchievementData result in results)
            {
                result.transform.parent = null;
                DestroyObject(result.gameObject);
            }
            m_ResultList.Clear();
        }

        if (m_RTodayContent)
        {
            m_RTodayContent.SetActive(active_today);
        }
        if (m_RResultContent)
        {
            m_RResultContent.SetActive(active_reslut);
        }

        // The rebuild may finish frames later. The button check below does not depend on it
        // because CheckMark reads AchievementProcess directly.
        StartCoroutine(SetGameObject());

        // check if there is reward achieve
        if (CheckMark())
        {
            // Claim-all is clickable only when some achievement is COMPLETE; otherwise the Blind
            // sprite is shown and the collider is off.
            m_GetAllBtn.GetComponent<BoxCollider>().enabled = true;
            m_GetAllBlind.enabled = false;
        }
        else
        {
            m_GetAllBtn.GetComponent<BoxCollider>().enabled = false;
            m_GetAllBlind.enabled = true;
        }
    }

    /// <summary>
    /// to_day true keeps DAYLY achievements and false keeps LEGEND ones; every other type and every
    /// DELETED entry is skipped. Each kept entry is put in a bucket by state. The buckets are
    /// emitted COMPLETE, then all other states (NONE and SEND), then REWARD. For example, states 2,
    /// 0, 1 come out as rows 1, 0, 2.
    /// </summary>
    void AddAchievementList(bool to_day)
    {
        List<MTB_ACHIEVEMENT_MST> rewardList = new List<MTB_ACHIEVEMENT_MST>();
        List<MTB_ACHIEVEMENT_MST> activeList = new List<MTB_ACHIEVEMENT_MST>();
        List<MTB_ACHIEVEMENT_MST> receivedList = new List<MTB_ACHIEVEMENT_MST>();

        foreach (MTB_ACHIEVEMENT_MST meta_achieve in MetaData.instance.mMetaContentsData.meta_ach_mst_list)
        {
            // 삭제된 업적이라면 스킵한다.
            if (meta_achieve.achievement_state == eACHIEVEMENT_VIEW_TYPE.DELETED )
            {
                continue;
            }

            if (to_day)
            {
                if (meta_achieve.achievement_type != eACHIEVEMENT_TYPE.DAYLY)
                {
                    continue;
                }
            }
            else
            {
                if (meta_achieve.achievement_type != eACHIEVEMENT_TYPE.LEGEND)
                {
                    continue;
                }
            }

            // Get returns null for an index missing from AchievementProcess, so every meta entry
            // needs a tracked entry, which Load creates.
            switch (AchievementProcess.Instance.Get(meta_achieve.achievement_idx).State)
            {
                case AchievementProcess.COMPLETE:
                    rewardList.Add(meta_achieve);
                    break;
                case AchievementProcess.REWARD:
                    receivedList.Add(meta_achieve);
                    break;
                default:
                    activeList.Add(meta_achieve);
                    break;
            }
        }

        foreach (MTB_ACHIEVEMENT_MST meta_achieve in rewardList)
        {
            AddResult(to_day, meta_achieve, AchievementProcess.Instance.Get(meta_achieve.achievement_idx).State);
        }
        foreach (MTB_ACHIEVEMENT_MST meta_achieve in activeList)
        {
            AddResult(to_day, meta_achieve, AchievementProcess.Instance.Get(meta_achieve.achievement_idx).State);
        }
        foreach (MTB_ACHIEVEMENT_MST meta_achieve in receivedList)
        {
            AddResult(to_day, meta_achieve, AchievementProcess.Instance.Get(meta_achieve.achievement_idx).State);
        }
    }

    string GetString(int index, int count = 0)
    {
        // An unknown key yields null, which AddResult then puts on the label.
        if (!ClientMetaData.Instance.MTB_LOCAL_STRING_DIC.ContainsKey(index))
        {
            return null;
        }

        LocalString info;
        ClientMetaData.Instance.MTB_LOCAL_STRING_DIC.TryGetValue(index, out info);

        // A count of 0 means the text is used unformatted. Otherwise count replaces {0}, so a
        // template with {0} and count 5 shows 5 there.
        if (count != 0)
        {
            return string.Format(info.string_value, count);
        }
        return info.string_value;
    }

    // Set Reward Icon
    public static void SetIcon(UISprite icon, int type, int num, UILabel label, int count)
    {
        // Type codes: 0 gold, 1 cash, 2 shoes, 3 Pam, 4 item, 5 costume, 6 banner. Gold and cash
        // icons are fixed at 110 by 110 on this scene and pixel-perfect on any other scene. An
        // unlisted type leaves the sprite as it was.
        switch (type)
        {
            case 0: // 골드
                icon.spriteName = "ShopGold00";
                if (SceneMgr.instance.CurrentScene.Equals(eScene.Achievement3D))
                {
                    icon.width = 110;
                    icon.height = 110;
                }
                else
                {
                    icon.MakePixelPerfect();
                }
                break;
            case 1: // 캐쉬(Rcash)
                icon.spriteName = "ShopCash00";
                if (SceneMgr.instance.CurrentScene.Equals(eScene.Achievement3D))
                {
                    icon.width = 110;
                    icon.height = 110;
                }
                else
                {
                    icon.MakePixelPerfect();
                }
                break;
            case 2: // 슈즈(RShoes)
                icon.spriteName = "ShopShoes00";
                icon.MakePixelPerfect();
                break;
            case 3: // Pam
                icon.spriteName = "IngameIconLgp";
                icon.width = 200;
                icon.height = 200;
                break;
            case 4: // item
                MTB_ITEM_MST mst = MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(num));
                int item_key = mst.item_image;
                string imagename = ClientMetaData.Instance.MTB_RESOURCE_IMAGE_DATA.bsonList.Find(p => p.resourc_key.Equals(item_key)).resource_name;
                icon.spriteName = "ShopGold04";
                icon.MakePixelPerfect();
                break;
            case 5: // costume
                icon.spriteName = "ShopCostume00";
                icon.MakePixelPerfect();
                break;
            case 6: // banner
                icon.spriteName = "ShopCostume00";
                icon.MakePixelPerfect();
                break;
        }
        // The amount label is set for every type, including an unlisted one.
        label.text = count.ToString();
    }

    /// <summary>
    /// type is the achievement's state code from AchievementProcess, so SEND (3) is also possible
    /// and takes the in-progress branch.
    /// </summary>
    void AddResult(bool today, MTB_ACHIEVEMENT_MST data, int type) // type : 0 <- none, 1 <- compelete, 2 <- reward
    {
        UIScrollView scroll;
        UIGrid grid;
        if (today)
        {
            scroll = m_TodayScrollView;
            grid = m_TodayGrid;
        }
        else
        {
            scroll = m_ResultScrollView;
            grid = m_ResultGrid;
        }

        m_ResultObject.SetActive(true);
        GameObject result = Instantiate(m_ResultObject) as GameObject;
        result.name = data.achievement_idx.ToString();
        // Setting parent keeps the world position, so the local position, rotation and scale are
        // reset to sit the row in the grid cell.
        result.transform.parent = grid.transform;
        result.transform.localPosition = Vector3.zero;
        result.transform.localRotation = Quaternion.identity;
        result.transform.localScale = Vector3.one;

        AchievementData achieveData = result.GetComponent<AchievementData>();
        // These links let OnClickReceive, Reward and DeleteObj reach this manager, the achievement
        // and the grid the row must be re-sorted in.
        achieveData.m_AchievementMgr = this;
        achieveData.m_Data = data;
        achieveData.m_Grid = grid;

        result.GetComponent<UIDragScrollView>().scrollView = scroll;

        UISprite icon = result.transform.FindChild("Icon").GetComponent<UISprite>();
        UILabel iconText = result.transform.FindChild("IconText").GetComponent<UILabel>();
        UILabel title = result.transform.FindChild("Name").GetComponent<UILabel>();
        UILabel context = result.transform.FindChild("Text").GetComponent<UILabel>();

        MTB_ACHIEVEMENT_MST achieveInfo = MetaData.instance.mMetaContentsData.meta_ach_mst_list.Find(p => p.achievement_idx.Equals(data.achievement_idx));
        int count = AchievementProcess.Instance.Get(data.achievement_idx).Count;
        // A claimable row clears the locally saved progress, hides the progress counter and is
        // added to the list that claim-all settles.
        if (type == AchievementProcess.COMPLETE)
        {
            PlayerPrefs.SetInt("AchievementCount" + data.achievement_idx, 0);
            result.transform.FindChild("Count").gameObject.SetActive(false);
            // add list
            if (today)
            {
                m_TodayList.Add(achieveData);
            }
            else
            {
                m_ResultList.Add(achieveData);
            }
        }
        else if (type == AchievementProcess.REWARD)
        {
            PlayerPrefs.SetInt("AchievementCount" + data.achievement_idx, 0);

            Complete(result);
        }
        else
        {
            // The server keeps the count of some achievements (CheckServerCount); the list answer put it in Count.
            int localCount = AchievementProcess.Instance.CheckServerCount(data.achievement_idx) ? count : PlayerPrefs.GetInt("AchievementCount" + data.achievement_idx.ToString());
            result.transform.FindChild("PlusBtn").gameObject.SetActive(false);
            // Targets below 10000 show progress on one line, e.g. 3/10. A target of 10000 or more
            // moves the slash and target to a second line, e.g. 250 and /10000.
            if (achieveInfo.achievement_value < 10000)
            {
                result.transform.FindChild("Count/Text").GetComponent<UILabel>().text = localCount.ToString() + "/" + achieveInfo.achievement_value.ToString();
            }
            else
            {
                result.transform.FindChild("Count/Text").GetComponent<UILabel>().text = localCount.ToString() + "\n/" + achieveInfo.achievement_value.ToString();
            }
        }

        // The name is unformatted; the description has the target value placed into {0}.
        title.text = GetString(achieveInfo.achievement_name_pack_v, 0);
        context.text = GetString(achieveInfo.achievement_explain_pack_v, achieveInfo.achievement_value);

        // The first reward entry with this achievement index supplies the icon and amount.
        MTB_ACHIEVEMENT_REWARD rewardInfo = MetaData.instance.mMetaContentsData.meta_ach_reward_list.Find(p => p.achievement_idx.Equals(data.achievement_idx));
        SetIcon(icon, rewardInfo.achievement_reward_type, rewardInfo.achievement_reward_target_idx, iconText, rewardInfo.achievement_reward_amount);

        if (today)
        {
            // The flag is read before it is flipped at the end, so with a fresh screen the first
            // row keeps the template background and the second gets ShopList01.
            if (!m_TodayBackGround)
            {
                result.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ShopList01";
            }
        }
        else
        {
            if (!m_ResultBackGround)
            {
                result.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ShopList01";
            }
        }
        
        m_ResultObject.SetActive(false);
        // The grid is laid out again after every row that is added.
        grid.Reposition();
        if (today)
        {
            m_TodayBackGround = !m_TodayBackGround;
        }
        else
        {
            m_ResultBackGround = !m_ResultBackGround;
        }
    }

    /// <summary>
    /// Turns a row into its finished look: no plus button, and the counter slot shows the Complete
    /// text.
    /// </summary>
    void Complete(GameObject obj)
    {
        obj.transform.FindChild("PlusBtn").gameObject.SetActive(false);
        obj.transform.FindChild("Count").gameObject.SetActive(true);
        obj.transform.FindChild("Count/Text").GetComponent<UILabel>().text = "Complete";
    }

    public void OnClickBack()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
        // Back returns to the main scene.
        SceneMgr.instance.OnSceneChangeCallBack(eScene.Main3D);
    }

    public void OnClickReceive(AchievementData data)
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
        // m_Send stays set on this row, so each built row can send its reward request once. The
        // flag is lost only when RefreshUI rebuilds the rows.
        if (data.m_Send)
        {
            return;
        }
        data.m_Send = true; // send packet

        // The loading indicator is shown here; hiding it is left to other code.
        LoadingCircle.instance.Show();
        NetManager.Instance.netproto.AchievementRewardReq(data.m_Data.achievement_idx);

        StartCoroutine(Reward(data));
    }

    /// <summary>
    /// Waits for the reward answer to set the state to REWARD; the loop does not end until it does.
    /// </summary>
    IEnumerator Reward(AchievementData data)
    {
        // CAchievement is a class, so this reference sees the state that the reward answer writes
        // into the same object.
        AchievementProcess.CAchievement ach = AchievementProcess.Instance.Get(data.m_Data.achievement_idx);
        while (ach.State != AchievementProcess.REWARD)
        {
            yield return null;
        }

        Complete(data.gameObject);

        // Detaching and re-attaching makes the row the grid's last child, the place rewarded rows
        // take in AddAchievementList, and Reposition then lays the grid out again.
        data.transform.parent = null;
        data.transform.parent = data.m_Grid.transform;
        data.m_Grid.Reposition();

        // Only non-daily achievements go to Google Play, and only while SendGooglePlay is false.
        // This code does not set that flag.
        if (data.m_Data.achievement_type != eACHIEVEMENT_TYPE.DAYLY && !ach.SendGooglePlay)
        {
            SendGoogle(data.m_Data.achievement_idx);
        }

        // Removing the row keeps claim-all from settling it a second time.
        if (data.m_Data.achievement_type == eACHIEVEMENT_TYPE.DAYLY) 
        {
            m_TodayList.Remove(data);    
        }
        else 
        {
            m_ResultList.Remove(data);
        }
    }

    // 오른쪽하단의 모두받기 버튼 처리
    public void RewardAchieveCheck()
    {
        // check if there is reward achieve
        if (CheckMark())
        {
            // Same rule as at the end of RefreshUI, for callers outside this screen to re-check
            // the button.
            m_GetAllBtn.GetComponent<BoxCollider>().enabled = true;
            m_GetAllBlind.enabled = false;
        }
        else
        {
            m_GetAllBtn.GetComponent<BoxCollider>().enabled = false;
            m_GetAllBlind.enabled = true;
        }
    }

    /// <summary>
    /// Settles a row after claim-all without waiting for a per-row answer. The state is set to
    /// REWARD directly, then the row is marked and moved to the end like in Reward. No Google
    /// report is sent here.
    /// </summary>
    void DeleteObj(AchievementData data)
    {
        AchievementProcess.CAchievement ach = AchievementProcess.Instance.Get(data.m_Data.achievement_idx);
        ach.State = AchievementProcess.REWARD;

        Complete(data.gameObject);

        data.transform.parent = null;
        data.transform.parent = data.m_Grid.transform;
        data.m_Grid.Reposition();
    }

    public void OnClickOkAll()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
        // Blocks repeat requests until RewardsOpen receives the result.
        if (m_SendAll)
        {
            return;
        }
        m_SendAll = true; // send packet

        LoadingCircle.instance.Show();
        // The manager itself is passed along with the request.
        NetManager.Instance.netproto.AchievementAllRewardReq(this);
    }
    public void RewardsOpen(AppDataAchievementAllReward reward)
    {
        // 결과 받음
        m_SendAll = false;

        // With every amount zero and both lists empty, only a notice is shown: the popup stays
        // closed and the pending rows keep their claimable state.
        if (reward.reward_gold == 0 && reward.reward_rcash == 0 && reward.reward_rshoes == 0 && reward.reward_lpoint == 0
            && reward.reward_item.Count == 0 && reward.reward_costume_info.Count == 0)
        {
            // 보상정보 없음
            AlarmWindow.instance.Open(StringUtil.GetString(1023));
            return;
        }

        m_AllRewardPanel.SetActive(true);

        // 리워드 Delete 처리
        bool active_today = m_RTodayContent.activeInHierarchy; // today
        // Contents are switched on while the rows are changed, then put back to their earlier
        // state.
        m_RTodayContent.SetActive(true);
        foreach (AchievementData today in m_TodayList)
        {
            // Every row that was claimable at build time is marked rewarded.
            DeleteObj(today);
        }
        m_RTodayContent.SetActive(active_today);
        m_TodayList.Clear();

        bool active_result = m_RResultContent.activeInHierarchy;
        m_RResultContent.SetActive(true);
        foreach (AchievementData result in m_ResultList)
        {
            DeleteObj(result);
        }
        m_RResultContent.SetActive(active_result);
        m_ResultList.Clear();

        // Each currency with a non-zero amount becomes one popup item. Items then use type 4 with
        // their id and count, and costumes use type 5 with a count of 1.
        if (reward.reward_gold > 0)
        {
            AddItem((int)eITEM_MAIN_CATE.GOLD, 0, reward.reward_gold);
        }
        if (reward.reward_rcash > 0)
        {
            AddItem((int)eITEM_MAIN_CATE.RCASH, 0, reward.reward_rcash);
        }
        if (reward.reward_rshoes > 0)
        {
            AddItem((int)eITEM_MAIN_CATE.RSHOES, 0, reward.reward_rshoes);
        }
        if (reward.reward_lpoint > 0)
        {
            AddItem((int)eITEM_MAIN_CATE.LPOINT, 0, reward.reward_lpoint);
        }
        if (reward.reward_item != null)
        {
            foreach (PacketGItem item in reward.reward_item)
            {
                AddItem(4, item.item_id, item.cnt);
            }
        }
        if (reward.reward_costume_id != null)
        {
            foreach (int costume in reward.reward_costume_id)
            {
                AddItem(5, costume, 1);
            }
        }

        // check if there is reward achieve
        if (CheckMark())
        {
            m_GetAllBtn.GetComponent<BoxCollider>().enabled = true;
            m_GetAllBlind.enabled = false;
        }
        else
        {
            m_GetAllBtn.GetComponent<BoxCollider>().enabled = false;
            m_GetAllBlind.enabled = true;
        }
    }

    /// <summary>
    /// Clones the hidden item template into the popup grid, named by index, so all currency items
    /// are named 0. The long count is cut to int for the label. Every clone is tracked in
    /// m_RewardList for OnClickRewardsClose.
    /// </summary>
    void AddItem(int type, int index, long count)
    {
        m_ItemObject.SetActive(true);
        GameObject item = Instantiate(m_ItemObject) as GameObject;
        item.name = index.ToString();
        item.transform.parent = m_AllRewardGrid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localScale = Vector3.one;
        m_RewardList.Add(item);

        UISprite icon = item.transform.FindChild("Icon").GetComponent<UISprite>();
        UILabel count2 = item.transform.FindChild("Text").GetComponent<UILabel>();
        SetIcon(icon, type, index, count2, (int)count);
        m_ItemObject.SetActive(false);
    }

    public void OnClickRewardsClose()
    {
        // Each item is detached before its deferred destroy, then the popup is hidden.
        foreach (GameObject Reward in m_RewardList)
        {
            Reward.transform.parent = null;
            DestroyObject(Reward);
        }
        m_RewardList.Clear();

        m_AllRewardPanel.SetActive(false);
    }

    void SendGoogle(int index)
    {
        // Finds the Google achievement mapped to this index. There is nothing to report when no
        // mapping exists or its id is the text NULL.
        GoogleData data = ClientMetaData.Instance.GET_MTB_GOOGLE_MST().bsonList.Find(p => p.achievement_idx.Equals(index));
        if (data == null || data.google_idx.Equals("NULL"))
        {
            Debug.Log("google idx is null");
            return;
        }
        if (!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            return;
        }

        // Reporting 100 percent progress unlocks the achievement. On success the server is told
        // through AchievementGoogleCompleteReq; a failure is only logged.
        GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(data.google_idx, 100, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Achievement " + index);
                    NetManager.Instance.netproto.AchievementGoogleCompleteReq(index);
                }
                else
                {
                    Debug.Log("구글게임서비스 오류.");
                }
            });
    }

    /// <summary>
    /// Runs on each refresh while signed in. It reports every rewarded non-daily achievement whose
    /// SendGooglePlay is still false.
    /// </summary>
    void CheckGoogle()
    {
        if (!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            return;
        }

        foreach (MTB_ACHIEVEMENT_MST meta_achieve in MetaData.instance.mMetaContentsData.meta_ach_mst_list)
        {
            if (meta_achieve.achievement_type == eACHIEVEMENT_TYPE.DAYLY)
            {
                continue;
            }

            AchievementProcess.CAchievement ach = AchievementProcess.Instance.Get(meta_achieve.achievement_idx);
            if (ach.State != AchievementProcess.REWARD)
            {
                continue;
            }
            
            if (ach.SendGooglePlay)
            {
                continue;
            }

            SendGoogle(meta_achieve.achievement_idx);
        }
    }

    // 보상이 있는 업적이 있는지 체크
    public static bool CheckMark()
    {
        // Scans every tracked achievement of any type and returns true at the first COMPLETE one.
        // An empty dictionary gives false.
        foreach (KeyValuePair<int, AchievementProcess.CAchievement> achive in AchievementProcess.Instance.m_AchievementList)
        {
            if (achive.Value.State == AchievementProcess.COMPLETE)
            {
                return true;
            }
        }
        return false;
    }

    public void OnClickShowAchievementUI()
    {
        // The native achievements view opens only on Android with a signed-in user, and the click
        // sound plays only in that case.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
            {
                SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
                GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
            }
        }
        else
        {
            Debug.LogWarning("Not Authenticated");
        }
    }

    void CheckAchivementButton()
    {
    }

    public void OnClickTap()
    {
        // Tab clicks only play the sound.
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
    }
}
