/*
 * Runs the mailbox scene. Start looks up its UI objects by name, then clones a hidden row template
 * once for each mail in the static m_PacketMailList. Clicking a row opens a detail box with a
 * formatted message and up to three attachments. Closing that box sends a single-reward request,
 * and DeleteMail removes a row together with its packet. The claim-all button sends one request,
 * guarded by m_SendAll, and RewardsOpen then clears every row and lists the totals in a separate
 * panel. The no-mail label and the blinded claim-all button follow the packet list count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GALBENO.PACKET;

public class MailboxMgr : SceneBase
{
    /// <summary>
    /// This list is static, so it outlives the scene. Start builds rows from it, and CheckMark
    /// reads only its count, so the count can be queried without a MailboxMgr instance.
    /// </summary>
    public static List<MailList> m_PacketMailList = new List<MailList>();
    public static bool m_ReceiveMailList = false;

    private UIPanel m_BoxPanel;
    private UILabel m_BoxText;
    /// <summary>
    /// These three parallel arrays are sized by m_ItemCount in Start and hold the detail box's
    /// attachment slots; index i in each array refers to the same slot.
    /// </summary>
    private GameObject[] m_BoxItem;
    private UISprite[] m_BoxItemIcon;
    private UILabel[] m_BoxItemText;

    private UIScrollView m_ScrollView;
    private UIGrid m_Grid;
    private GameObject m_MailObject;

    /// <summary>
    /// Holds the row components now in the grid. AddMail and DeleteMail keep it in step with
    /// m_PacketMailList, and RewardsOpen destroys every entry.
    /// </summary>
    List<MaillboxData> m_MailList = new List<MaillboxData>();
    
    private MaillboxData m_SelectMail;

    private GameObject m_AllRewardPanel;
    private UIScrollView m_AllRewardScrollView;
    private UIGrid m_AllRewardGrid;
    private GameObject  m_ItemObject;

    private GameObject m_GetAllBtn;
    private UISprite m_GetAllBlind;
    private UILabel NoMailLbl;

    /// <summary>
    /// Sets the number of attachment slots in the detail box. Start fills indices 0 to 2 from
    /// children named Item1 to Item3, so this value must match that child count.
    /// </summary>
    private int m_ItemCount = 3;

    /// <summary>
    /// Flipped after each added row so alternate rows get a different background sprite; the first
    /// row keeps the template's own background.
    /// </summary>
    private bool m_BackGround = true;


    /// <summary>
    /// Holds the clones shown in the all-reward panel; OnClickRewardsClose destroys them.
    /// </summary>
    List<GameObject> m_RewardList = new List<GameObject>();

	/// <summary>
	/// instance is set in Awake, so other objects can reach this manager before Start runs.
	/// </summary>
	void Awake ()
	{
		m_Scene = eScene.Mailbox3D;
		
		m_Awake();
        instance = this;
	}


    public static MailboxMgr instance = null;

    /// <summary>
    /// Start is a coroutine, but every lookup and row creation happens before its single yield, so
    /// all of it completes on the first frame.
    /// </summary>
    IEnumerator Start()
    {
        m_BoxPanel = GameObject.Find("BoxPanel").GetComponent<UIPanel>();
        m_BoxText = m_BoxPanel.transform.FindChild("BoxText").GetComponent<UILabel>();

        m_BoxItem = new GameObject[m_ItemCount];
        m_BoxItemIcon = new UISprite[m_ItemCount];
        m_BoxItemText = new UILabel[m_ItemCount];

        m_BoxItem[0] = m_BoxPanel.transform.FindChild("Item1").gameObject;
        m_BoxItem[1] = m_BoxPanel.transform.FindChild("Item2").gameObject;
        m_BoxItem[2] = m_BoxPanel.transform.FindChild("Item3").gameObject;
        
        for (int i = 0; i < m_ItemCount; ++i)
        {
            m_BoxItemIcon[i] = m_BoxItem[i].transform.FindChild("Icon").GetComponent<UISprite>();
            m_BoxItemText[i] = m_BoxItem[i].transform.FindChild("Text").GetComponent<UILabel>();
        }

        NoMailLbl = GameObject.Find("MenuPanel").transform.Find("NoMailText").GetComponent<UILabel>();
        m_GetAllBtn = GameObject.Find("MenuPanel").transform.Find("GetAllButton").gameObject;
        m_GetAllBlind = m_GetAllBtn.transform.Find("Blind").GetComponent<UISprite>();
        
        m_ScrollView = GameObject.Find("ContentGroup").transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        m_Grid = m_ScrollView.transform.FindChild("UIGrid").GetComponent<UIGrid>();

        m_MailObject = m_Grid.transform.FindChild("Mail").gameObject;
        // The template row is hidden so it never appears as a mail of its own; AddMail enables it
        // only while cloning.
        m_MailObject.SetActive(false);

         m_BoxPanel.gameObject.SetActive(false);
        

        m_AllRewardPanel = GameObject.Find("AllRewardPanel");
        m_AllRewardScrollView = m_AllRewardPanel.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        m_AllRewardGrid = m_AllRewardScrollView.transform.FindChild("UIGrid").GetComponent<UIGrid>();

        m_ItemObject = m_AllRewardGrid.transform.FindChild("Item").gameObject;

        m_AllRewardPanel.SetActive(false);
        m_ItemObject.SetActive(false);

        // Rows are created in list order, and the grid is repositioned as each row is added.
        foreach (MailList m in m_PacketMailList)
        {
            AddMail(m);
        }
        
        // When mails are present, the claim-all button gets its collider back and its blind sprite
        // is hidden. With no mails, the button cannot be clicked and the no-mail label shows.
        if(m_PacketMailList.Count > 0)
        {
            NoMailLbl.enabled = false;

            m_GetAllBtn.GetComponent<BoxCollider>().enabled = true;
            m_GetAllBlind.enabled = false;
        }
        else
        {
            NoMailLbl.enabled = true;

            m_GetAllBtn.GetComponent<BoxCollider>().enabled = false;
            m_GetAllBlind.enabled = true;
        }
        yield return null;
    }

    /// <summary>
    /// The template is enabled before Instantiate so the clone starts active, and it is disabled
    /// again at the end so the template stays hidden. The clone is named after the mail id, placed
    /// under the grid with a reset local transform, and linked back to this manager and its packet.
    /// </summary>
    void AddMail(MailList m)
    {
        m_MailObject.SetActive(true);
        GameObject addMailObject = Instantiate(m_MailObject) as GameObject;

        addMailObject.name = m.mail_id.ToString();
        addMailObject.transform.parent = m_Grid.transform;
        addMailObject.transform.localPosition = Vector3.zero;
        addMailObject.transform.localRotation = Quaternion.identity;
        addMailObject.transform.localScale = Vector3.one;

        addMailObject.GetComponent<MaillboxData>().m_MailBoxMgr = this;
        addMailObject.GetComponent<MaillboxData>().m_MailData = m;

        m_MailList.Add(addMailObject.GetComponent<MaillboxData>());

        UISprite icon = addMailObject.transform.FindChild("Icon").GetComponent<UISprite>();
        UILabel name = addMailObject.transform.FindChild("Name").GetComponent<UILabel>();

        if (!m_BackGround)
        {
            addMailObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "ShopList01";
        }

        // The icon and its size come from the first attached item's category only; other
        // categories keep the template's sprite and size.
        switch (m.mail_item_list[0].main_cate)
        {
            case eITEM_MAIN_CATE.GOLD:
                icon.spriteName = "ShopGold00";

                icon.width = 130;
                icon.height = 130;
                break;
            case eITEM_MAIN_CATE.RCASH:
                icon.spriteName = "ShopCash00";

                icon.width = 130;
                icon.height = 130;
                break;
            case eITEM_MAIN_CATE.RSHOES:
                icon.spriteName = "ShopShoes00";

                icon.width = 130;
                icon.height = 130;
                break;
            case eITEM_MAIN_CATE.LPOINT:
                icon.spriteName = "LeagueIconB";

                icon.width = 70;
                icon.height = 60;
                break;
            case eITEM_MAIN_CATE.ITEM_COSTUME_HEAD:
                icon.spriteName = "ShopCostumeR";

                icon.width = 120;
                icon.height = 120;
                break;
            case eITEM_MAIN_CATE.ITEM_COSTUME_UPPER_BODY:
                icon.spriteName = "ShopCostume00";

                icon.width = 100;
                icon.height = 109;
                break;
            case eITEM_MAIN_CATE.ITEM_COSTUME_LOWER_BODY:
                icon.spriteName = "ShopCostume00";

                icon.width = 100;
                icon.height = 109;
                break;
        }
        // Val stores the raw string key so MaillboxData can look the name up again each time it is
        // enabled, while the label gets its text now.
        addMailObject.GetComponent<MaillboxData>().Val = GetStringIdx(m);
        name.text = GetStringName(m);
        m_MailObject.SetActive(false);
        m_Grid.Reposition();

        m_BackGround = !m_BackGround;
    }

    /// <summary>
    /// Maps the reward type to a string table key and looks it up. All rank types share one key,
    /// and all their end variants share another; unlisted types keep key 0. GetStringIdx repeats
    /// the same mapping without the lookup, so the two switches must be changed together.
    /// </summary>
    string GetStringName(MailList m)
    {
        int idx = 0;

        switch (m.mail_reward_type)
        {
            case eMAIL_REWARD_TYPE.NOTICE:
                 idx = 95000;
                break;
            case eMAIL_REWARD_TYPE.ADMIN_GIFT:
                 idx = 95001;
                break;
            case eMAIL_REWARD_TYPE.GOLD_RANK:
            case eMAIL_REWARD_TYPE.KILL_RANK:
            case eMAIL_REWARD_TYPE.DIE_RANK:
            case eMAIL_REWARD_TYPE.DISTANCE_RANK:
            case eMAIL_REWARD_TYPE.MISSION_RANK:
            case eMAIL_REWARD_TYPE.HELL_RANK:
                 idx = 95100;
                break;
            case eMAIL_REWARD_TYPE.GOLD_RANK_END:
            case eMAIL_REWARD_TYPE.KILL_RANK_END:
            case eMAIL_REWARD_TYPE.DIE_RANK_END:
            case eMAIL_REWARD_TYPE.DISTANCE_RANK_END:
            case eMAIL_REWARD_TYPE.MISSION_RANK_END:
            case eMAIL_REWARD_TYPE.HELL_RANK_END:
                 idx = 95101;
                break;
            case eMAIL_REWARD_TYPE.MISSION_NPC:
                 idx = 95200;
                break;
            case eMAIL_REWARD_TYPE.LEAGUE_MID:
                 idx = 95300;
                break;
            case eMAIL_REWARD_TYPE.LEAGUE:
                 idx = 95301;
                break;
            case eMAIL_REWARD_TYPE.DEMOTION_LEAGUE:
                 idx = 95344;
                break;
        }
        return StringUtil.GetString(idx);
    }

    /// <summary>
    /// Returns the key that GetStringName looks up, so it can be stored in MaillboxData.Val.
    /// </summary>
    int GetStringIdx(MailList m)
    {
        int idx = 0;

        switch (m.mail_reward_type)
        {
            case eMAIL_REWARD_TYPE.NOTICE:
                 idx = 95000;
                break;
            case eMAIL_REWARD_TYPE.ADMIN_GIFT:
                 idx = 95001;
                break;
            case eMAIL_REWARD_TYPE.GOLD_RANK:
            case eMAIL_REWARD_TYPE.KILL_RANK:
            case eMAIL_REWARD_TYPE.DIE_RANK:
            case eMAIL_REWARD_TYPE.DISTANCE_RANK:
            case eMAIL_REWARD_TYPE.MISSION_RANK:
            case eMAIL_REWARD_TYPE.HELL_RANK:
                 idx = 95100;
                break;
            case eMAIL_REWARD_TYPE.GOLD_RANK_END:
            case eMAIL_REWARD_TYPE.KILL_RANK_END:
            case eMAIL_REWARD_TYPE.DIE_RANK_END:
            case eMAIL_REWARD_TYPE.DISTANCE_RANK_END:
            case eMAIL_REWARD_TYPE.MISSION_RANK_END:
            case eMAIL_REWARD_TYPE.HELL_RANK_END:
                 idx = 95101;
                break;
            case eMAIL_REWARD_TYPE.MISSION_NPC:
                 idx = 95200;
                break;
            case eMAIL_REWARD_TYPE.LEAGUE_MID:
                 idx = 95300;
                break;
            case eMAIL_REWARD_TYPE.LEAGUE:
                 idx = 95301;
                break;
            case eMAIL_REWARD_TYPE.DEMOTION_LEAGUE:
                 idx = 95344;
                break;
        }
        return idx;
    }

    /// <summary>
    /// Builds the detail text by formatting a string-table template with six arguments. Unused
    /// slots stay empty strings, so a placeholder without a value prints nothing.
    /// </summary>
    string GetStringComent(MailList m)
    {
        string[] arg = new string[6];
        for (int i = 0; i < 6; ++i )
        {
            arg[i] = string.Empty;
        }

        int idx = 0;
        string kindstr = string.Empty;
        string raceendstr = string.Empty;

        // The first two switches pick the category word. Each rank kind has one key shared with
        // its end variant, and league types use a key offset by league_type; for example,
        // league_type 2 gives key 19002.
        switch (m.mail_reward_type)
        {
            case eMAIL_REWARD_TYPE.GOLD_RANK:
            case eMAIL_REWARD_TYPE.GOLD_RANK_END:
                kindstr = StringUtil.GetString(17000);
                break;
            case eMAIL_REWARD_TYPE.DISTANCE_RANK:
            case eMAIL_REWARD_TYPE.DISTANCE_RANK_END:
                kindstr = StringUtil.GetString(17001);
                break;
            case eMAIL_REWARD_TYPE.KILL_RANK:
            case eMAIL_REWARD_TYPE.KILL_RANK_END:
                kindstr = StringUtil.GetString(17002);
                break;
            case eMAIL_REWARD_TYPE.DIE_RANK:
            case eMAIL_REWARD_TYPE.DIE_RANK_END:
                kindstr = StringUtil.GetString(17003);
                break;
            case eMAIL_REWARD_TYPE.MISSION_RANK:
            case eMAIL_REWARD_TYPE.MISSION_RANK_END:
                kindstr = StringUtil.GetString(17004);
                break;
            case eMAIL_REWARD_TYPE.HELL_RANK:
            case eMAIL_REWARD_TYPE.HELL_RANK_END:
                kindstr = StringUtil.GetString(17005);
                break;
        }
        switch (m.mail_reward_type)
        {
            case eMAIL_REWARD_TYPE.LEAGUE:
            case eMAIL_REWARD_TYPE.DEMOTION_LEAGUE:
            case eMAIL_REWARD_TYPE.LEAGUE_MID:
                kindstr = StringUtil.GetString(19000 + (int)m.league_type);
            break;
        }

        // Each type fills the arguments its template expects. Rank mails pass the date parts, the
        // player's nickname, the category word and the ranking, while league mails pass the season
        // first. The nickname is read from UserData.instance, so user info must be loaded before a
        // mail is opened.
        switch (m.mail_reward_type)
        {
            case eMAIL_REWARD_TYPE.NOTICE:
                idx = 96000;
                break;
            case eMAIL_REWARD_TYPE.ADMIN_GIFT:
                idx = 96001;
                arg[0] = m.comment;
                break;
            case eMAIL_REWARD_TYPE.GOLD_RANK:
            case eMAIL_REWARD_TYPE.KILL_RANK:
            case eMAIL_REWARD_TYPE.DIE_RANK:
            case eMAIL_REWARD_TYPE.DISTANCE_RANK:
            case eMAIL_REWARD_TYPE.MISSION_RANK:
            case eMAIL_REWARD_TYPE.HELL_RANK:
                idx = 96100;
                arg[0] = m.date.Year.ToString();
                arg[1] = m.date.Month.ToString();
                arg[2] = m.date.Day.ToString();
                arg[3] = UserData.instance.UserInfo.user.nickname;
                arg[4] = kindstr;
                arg[5] = m.ranking.ToString();
                break;
            case eMAIL_REWARD_TYPE.GOLD_RANK_END:
            case eMAIL_REWARD_TYPE.KILL_RANK_END:
            case eMAIL_REWARD_TYPE.DIE_RANK_END:
            case eMAIL_REWARD_TYPE.DISTANCE_RANK_END:
            case eMAIL_REWARD_TYPE.MISSION_RANK_END:
            case eMAIL_REWARD_TYPE.HELL_RANK_END:
                idx = 96101;
                arg[0] = m.date.Year.ToString();
                arg[1] = m.date.Month.ToString();
                arg[2] = m.date.Day.ToString();
                arg[3] = UserData.instance.UserInfo.user.nickname;
                arg[4] = kindstr;
                arg[5] = m.ranking.ToString();
                break;
            case eMAIL_REWARD_TYPE.MISSION_NPC:
                idx = 96200;
                arg[0] = m.date.Year.ToString();
                arg[1] = m.date.Month.ToString();
                arg[2] = m.date.Day.ToString();
                arg[3] = UserData.instance.UserInfo.user.nickname;
                break;
            case eMAIL_REWARD_TYPE.LEAGUE_MID:
                idx = 96300;
                arg[0] = m.season.ToString();
                arg[1] = UserData.instance.UserInfo.user.nickname;
                arg[2] = raceendstr;
                arg[3] = m.ranking.ToString();
                break;
            case eMAIL_REWARD_TYPE.LEAGUE:
                idx = 96301;
                arg[0] = m.season.ToString();
                arg[1] = UserData.instance.UserInfo.user.nickname;
                arg[2] = raceendstr;
                arg[3] = m.ranking.ToString();
                break;
            case eMAIL_REWARD_TYPE.DEMOTION_LEAGUE:
                idx = 96344;
                arg[0] = UserData.instance.UserInfo.user.nickname;
                arg[1] = raceendstr;
                break;
        }
        // An unlisted type formats the text for key 0 with all-empty arguments.
        return string.Format(StringUtil.GetString(idx), arg);
    }

    /// <summary>
    /// Plays the click sound and asks SceneMgr to switch to the main scene.
    /// </summary>
    public void OnClickBack()
    {
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position);
		
        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
    }

    /// <summary>
    /// Remembers the mail for the later close click and shows its text. It then hides every slot
    /// and re-enables one per attachment in order, stopping at m_ItemCount. For example, two items
    /// fill slots 0 and 1 and leave slot 2 hidden.
    /// </summary>
    public void OnClickMessageBoxOpen(MaillboxData mail)
    {
	    SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position);
	
        m_SelectMail = mail;

        m_BoxPanel.gameObject.SetActive(true);
        
        m_BoxText.text = GetStringComent(mail.m_MailData);

        for (int i = 0; i < m_ItemCount; ++i)
        {
            m_BoxItem[i].SetActive(false);
        }

        int index = 0;
        foreach (PacketGItemCate item in mail.m_MailData.mail_item_list)
        {
            m_BoxItem[index].SetActive(true);
            AchievementMgr.SetIcon(m_BoxItemIcon[index], (int)item.main_cate, item.item_id, m_BoxItemText[index], item.cnt);

            ++index;
            if (index >= m_ItemCount)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Closing the box sends the reward request, with the loading circle shown. The request carries
    /// the selected row, the row list and the grid, which are the same arguments DeleteMail takes.
    /// The box hides at once, without waiting for a reply.
    /// </summary>
    public void OnClickMessageBoxClose()
    {
	    SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position);
	
        LoadingCircle.instance.Show();
        NetManager.Instance.netproto.MailRewardReq(m_SelectMail.m_MailData.mail_id, m_SelectMail, this.m_MailList, m_Grid);
        m_BoxPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the row from the given list, detaches it from the grid, destroys it, and then drops
    /// its packet from the shared list. Detaching first matters because Destroy only takes effect
    /// at the end of the frame, so Reposition would otherwise still lay out the dying row. When the
    /// last packet is removed, the empty state is shown.
    /// </summary>
    public void DeleteMail(MaillboxData mail_box, List<MaillboxData> mail_list = null, UIGrid grid = null)
    {
        if (mail_list != null)
        {
            mail_list.Remove(mail_box);
        }
        
        mail_box.transform.parent = null;

        Destroy(mail_box.gameObject);
        if (grid != null)
        {
            grid.Reposition();
        }
        
        m_PacketMailList.Remove(mail_box.m_MailData);

        if (m_PacketMailList.Count < 1)
        {
            NoMailLbl.enabled = true;
            m_GetAllBtn.GetComponent<BoxCollider>().enabled = false;
            m_GetAllBlind.enabled = true;
        }
    }

    /// <summary>
    /// Set while a claim-all request is in flight so repeated clicks send only one request;
    /// RewardsOpen clears it.
    /// </summary>
    bool m_SendAll = false;

    public void OnClickOkAll()
    {
	    SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position);
	
        if (m_SendAll)
        {
            return;
        }
        m_SendAll = true;
        LoadingCircle.instance.Show();
        NetManager.Instance.netproto.MailAllRewardReq(this);
    }

    /// <summary>
    /// The in-flight flag is cleared first, so a reply with nothing to collect still allows another
    /// try. In that case only an alert is shown, and the rows stay.
    /// </summary>
    public void RewardsOpen(AppDataMailAllReward reward)
    {
        m_SendAll = false;
        if (reward.reward_gold == 0 
            && reward.reward_rcash == 0 
            && reward.reward_rshoes == 0 
            && reward.reward_lpoint == 0
            && reward.reward_item.Count == 0
            && reward.reward_costume_info.Count == 0 ) // 획득할 보상이 없다면 
        {
            AlarmWindow.instance.Open(StringUtil.GetString(1024));
            return;
        }


        m_AllRewardPanel.SetActive(true);

        // All rows and packets are dropped at once, because the claim-all response covers every
        // mail.
        foreach (MaillboxData m in m_MailList)
        {
            m.transform.parent = null;
            Destroy(m.gameObject);
        }
        m_MailList.Clear();
        m_PacketMailList.Clear();
        

        // Each currency total gets a slot only when it is positive. Items are shown with the
        // head-costume category, and each costume id with the upper-body category and a count of
        // 1.
        if(reward.reward_gold > 0)
            AddItem((int)eITEM_MAIN_CATE.GOLD, 0, reward.reward_gold);
        if (reward.reward_rcash > 0)
            AddItem((int)eITEM_MAIN_CATE.RCASH, 0, reward.reward_rcash);
        if (reward.reward_rshoes > 0)
            AddItem((int)eITEM_MAIN_CATE.RSHOES, 0, reward.reward_rshoes);
        if (reward.reward_lpoint > 0)
            AddItem((int)eITEM_MAIN_CATE.LPOINT, 0, reward.reward_lpoint);

        if (reward.reward_item != null)
        {

            foreach (PacketGItem item in reward.reward_item)
            {
                AddItem((int)eITEM_MAIN_CATE.ITEM_COSTUME_HEAD, item.item_id, item.cnt);
            }
        }
            
        if (reward.reward_costume_id != null)
        {
            foreach (int item in reward.reward_costume_id)
            {
                AddItem((int)eITEM_MAIN_CATE.ITEM_COSTUME_UPPER_BODY, item, 1);
            }
        }
        
        m_AllRewardGrid.Reposition();


        // The mailbox is now empty, so the empty state is shown without checking the list count.
        NoMailLbl.enabled = true;
        m_GetAllBtn.GetComponent<BoxCollider>().enabled = false;
        m_GetAllBlind.enabled = true;
    }

    /// <summary>
    /// Clones the item template into the reward grid the same way AddMail does. The clone is named
    /// by item id (0 for currencies), recorded for cleanup, and filled with icon and text by
    /// AchievementMgr.SetIcon.
    /// </summary>
    void AddItem(int type, int index, long count)
    {
        m_ItemObject.SetActive(true);
        GameObject addObject = Instantiate(m_ItemObject) as GameObject;

        addObject.name = index.ToString();
        addObject.transform.parent = m_AllRewardGrid.transform;
        addObject.transform.localPosition = Vector3.zero;
        addObject.transform.localRotation = Quaternion.identity;
        addObject.transform.localScale = Vector3.one;

        m_RewardList.Add(addObject);

        UISprite icon = addObject.transform.FindChild("Icon").GetComponent<UISprite>();
        UILabel text = addObject.transform.FindChild("Text").GetComponent<UILabel>();

        AchievementMgr.SetIcon(icon, type, index, text, (int)count);
        
        m_ItemObject.SetActive(false);
    }

    /// <summary>
    /// Destroys the reward slots and hides the panel; the mail rows were already removed in
    /// RewardsOpen.
    /// </summary>
    public void OnClickRewardsClose()
    {
	    SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position);
	
        foreach (GameObject o in m_RewardList)
        {
            o.transform.parent = null;
            Destroy(o);
        }
        m_RewardList.Clear();


        m_AllRewardPanel.SetActive(false);
    }

    /// <summary>
    /// Returns true while any mail packet is held. It is static, so callers outside this scene can
    /// check it.
    /// </summary>
    public static bool CheckMark()
    {
        if(m_PacketMailList.Count > 0)
        {
            return true;
        }
        return false;
    }
}
