/*
 * Fills and shows one skill-information popup in three modes that share the same widgets.
 * SkillInfoPopupInit handles a skill that can still be upgraded or is at the cap,
 * NotSkillInfoPopupInit a locked skill, and FinishSkillInfoPopupInit a completed level-up. Each
 * mode stores the PacketSkill in SkillInfo, resolves name, icon and description through the skill
 * metadata lists and the local string dictionary, then sets itself as SceneMgr's current popup and
 * shows itself. OnClickSkillUpgrade reads the stored SkillInfo and TargetType, so
 * SkillInfoPopupInit must run first; it checks the player's gold or RCash against the level's cost
 * and then either offers the shop or sends the level-up request.
 */
using UnityEngine;
using GALBENO.PACKET;
using System;

public class SkillInfoPopup : MonoBehaviour 
{
    public UILabel NameLbl;
    public UISprite IconSp;
    public UILabel TimeLbl;
    public UISprite CostTypeSp;
    public UILabel CostLbl;
    public UILabel DesLbl;
    public UILabel LeftLevelLbl;
    public UILabel RightLevelLbl;
    public UISprite ArrowSp;

    // Skill Level Up Widget
    public GameObject Upgrade;
    public GameObject Cancel;

    public UILabel SkillNotDesLbl;
    public GEAnim    Popup;

    /// <summary>
    /// Holds the skill passed to the last init call; OnClickSkillUpgrade reads skill_id and lv from
    /// it.
    /// </summary>
    public PacketSkill SkillInfo = new PacketSkill();

    /// <summary>
    /// The level label sits at x 0 when it shows only the current level and at x -60 when the arrow
    /// and next level appear beside it.
    /// </summary>
    private Vector3 LeftLevelZeroPos = new Vector3(0f, -170f, 0f);
    private Vector3 LeftLevelPos = new Vector3(-60f, -170f, 0f);

    /// <summary>
    /// Cancel sits at x 0 when the upgrade button is hidden and at x -160 when the button is shown.
    /// </summary>
    private Vector3 CancelZeroPos = new Vector3(0f, -310f, 0f);
    private Vector3 CancelPos = new Vector3(-160f, -310f, 0f);

    /// <summary>
    /// Set only by SkillInfoPopupInit and passed on to the level-up request.
    /// </summary>
    private eSKILL_TARGET_TYPE TargetType;

    /// <summary>
    /// Hidden at load so the popup appears only when an init method activates it.
    /// </summary>
    void Awake()
    {
        Popup.MoveOut();
        gameObject.SetActive(false);
    }

    public void SkillInfoPopupInit(PacketSkill res , eSKILL_TARGET_TYPE targettype)
    {
        // 스틸테이터스
        SkillInfo = res;
        TargetType = targettype;

        // 스틸이름
        int SkillNameTblID = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_name_pack_v;
        NameLbl.text = ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[SkillNameTblID].string_value;

        // 스틸이미지
        int SkillImgIndex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_image;
        IconSp.spriteName = ResourceUtil.GetResourceName(SkillImgIndex);

        // 스킬 데이터
        MTB_SKILL_LVDATA SkillLv = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id) && p.skill_level.Equals(SkillInfo.lv));

        // Level 5 and above is treated as the cap. Time and cost are blanked, only the current
        // level shows, the arrow hides and the upgrade button is removed. Below 5, the next level,
        // time and cost are shown.
        if (SkillInfo.lv >= 5)
        {
            // 시간 텍스트
            TimeLbl.text = string.Empty;

            // 비용 텍스트
            CostTypeSp.enabled = false;
            CostLbl.text = string.Empty;

            // 스킬설명
            int SkillTalkIndex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_explain_pack_v;
            // The description is a format string whose {0} receives skill_stat_0 from the row for
            // the current level.
            DesLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[SkillTalkIndex].string_value, SkillLv.skill_stat_0);

            // 좌 레벨 텍스트
            LeftLevelLbl.text = SkillInfo.lv.ToString();
            LeftLevelLbl.transform.localPosition = LeftLevelZeroPos;

            // 우 레벨 텍스트
            RightLevelLbl.text = string.Empty;
            ArrowSp.enabled = false;

            // 돌아가기 버튼
            Cancel.transform.localPosition = CancelZeroPos;
            
            // 업그래이드 버튼
            Upgrade.gameObject.SetActive(false);
        }
        else
        {
            // 시간 텍스트
            TimeSpan ts = TimeSpan.FromSeconds(SkillLv.skill_lv_up_time);
            // Shows the level-up time as zero-padded hours, minutes and seconds; for example, 5400
            // s gives 01:30:00.
            TimeLbl.text = string.Format("{0:00}", ts.Hours) + ":" + string.Format("{0:00}", ts.Minutes) + ":" + string.Format("{0:00}", ts.Seconds);

            // 비용 텍스트
            switch (SkillLv.skill_lv_up_type)
            {
                case eMONEY_TYPE.GOLD:
                    CostTypeSp.spriteName = "CommonIconGold";
                    break;

                case eMONEY_TYPE.RCASH:
                    CostTypeSp.spriteName = "CommonIconR";
                    break;
            }
            // The icon is enabled after the switch, so a cost type other than GOLD or RCASH shows
            // the sprite left from an earlier call.
            CostTypeSp.enabled = true;

            CostLbl.text = SkillLv.skill_lv_up_amount.ToString();

            // 스킬설명
            int SkillTalkIndex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_explain_pack_v;
            DesLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[SkillTalkIndex].string_value, SkillLv.skill_stat_0);

            // 좌 레벨 텍스트
            LeftLevelLbl.text = SkillInfo.lv.ToString();
            LeftLevelLbl.transform.localPosition = LeftLevelPos;

            // 우 레벨 텍스트
            RightLevelLbl.text = (SkillInfo.lv + 1).ToString();
            ArrowSp.enabled = true;

            // 돌아가기 버튼
            Cancel.transform.localPosition = CancelPos;
            
            // 업그래이드 버튼
            Upgrade.gameObject.SetActive(true);
        }

        // All three init methods end the same way: SceneMgr is told this is the open popup before
        // the object is activated and MoveIn is called.
        SceneMgr.instance.isPopupOpen = true;
        SceneMgr.instance.CurPopup = gameObject;
        gameObject.SetActive(true);
        Popup.MoveIn();
    }

    /// <summary>
    /// Fills only the name, icon, description and unlock text. TargetType, time, cost, level labels
    /// and button positions are not touched.
    /// </summary>
    public void NotSkillInfoPopupInit(PacketSkill res, int level)
    {
        SkillInfo = res;

        // 스틸이름
        int SkillNameTblID = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_name_pack_v;
        NameLbl.text = ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[SkillNameTblID].string_value;

        // 스틸이미지
        int SkillImgIndex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_image;
        IconSp.spriteName = ResourceUtil.GetResourceName(SkillImgIndex);

        // 스킬 데이터
        MTB_SKILL_LVDATA SkillLv = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id) && p.skill_level.Equals(SkillInfo.lv));

        // 스킬설명
        int SkillTalkIndex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_explain_pack_v;
        DesLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[SkillTalkIndex].string_value, SkillLv.skill_stat_0);

        // A level of 0 clears the unlock text; any other value is inserted as {0} into the format
        // from StringUtil.GetString(1015).
        if (level.Equals(0))
        {
            SkillNotDesLbl.text = string.Empty;
        }
        else
        {
            SkillNotDesLbl.text = string.Format(StringUtil.GetString(1015),level);
        }
        
        SceneMgr.instance.isPopupOpen = true;
        SceneMgr.instance.CurPopup = gameObject;
        gameObject.SetActive(true);
        Popup.MoveIn();
    }

    /// <summary>
    /// Labels show lv - 1 and lv; for lv 3, the left reads 2 and the right reads 3. The description
    /// uses the row for lv as passed in.
    /// </summary>
    public void FinishSkillInfoPopupInit(PacketSkill res)
    {
        // 스틸테이터스
        SkillInfo = res;

        // 스틸이름
        int SkillNameTblID = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_name_pack_v;
        NameLbl.text = ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[SkillNameTblID].string_value;

        // 스틸이미지
        int SkillImgIndex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_image;
        IconSp.spriteName = ResourceUtil.GetResourceName(SkillImgIndex);

        // 스킬 데이터
        MTB_SKILL_LVDATA SkillLv = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id) && p.skill_level.Equals(SkillInfo.lv));

        // 스킬설명
        int SkillTalkIndex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_explain_pack_v;
        DesLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[SkillTalkIndex].string_value, SkillLv.skill_stat_0);

        // 좌 레벨 텍스트
        LeftLevelLbl.text = (SkillInfo.lv - 1).ToString();

        // 우 레벨 텍스트
        RightLevelLbl.text = SkillInfo.lv.ToString();

        SceneMgr.instance.isPopupOpen = true;
        SceneMgr.instance.CurPopup = gameObject;
        gameObject.SetActive(true);
        Popup.MoveIn();
    }

    /// <summary>
    /// Plays the shared button sound and deactivates the object; the SceneMgr popup fields are left
    /// as they are.
    /// </summary>
    public void CloseSkillInfoPopup()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, this.transform.position);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The cost check uses the level row of the stored skill. If the balance is short, a two-button
    /// message offers the matching shop and no request is sent.
    /// </summary>
    public void OnClickSkillUpgrade()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, this.transform.position);

        int CostumeIndex = MemberMgr.instance.NowSelectCostumeIndex;

        // 스킬 데이터
        MTB_SKILL_LVDATA SkillLv = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id) && p.skill_level.Equals(SkillInfo.lv));

        // 강화 물품의 보유수량을 체크
        switch (SkillLv.skill_lv_up_type)
        {
            case eMONEY_TYPE.GOLD:
                // A balance equal to the cost passes; 500 gold against a cost of 500 continues to
                // the request.
                if (UserData.instance.UserInfo.user.money.gold_qty < SkillLv.skill_lv_up_amount)
                {
                    MsgPopupWindow.instance.Open(GoShopGold, null, StringUtil.GetString(1007), (int)E_POPUP_BTN_CASE.TWO);
                    return;
                }
                break;

            case eMONEY_TYPE.RCASH:
                if (UserData.instance.UserInfo.user.money.rcash_qty < SkillLv.skill_lv_up_amount)
                {
                    MsgPopupWindow.instance.Open(GoShopRCash, null, StringUtil.GetString(1006), (int)E_POPUP_BTN_CASE.TWO);
                    return;
                }
                break;
        }

        // The loading circle is shown before the request is sent; SkillLvUpProcess runs from the
        // request's callback.
        LoadingCircle.instance.Show();

        // 스킬 레벨업 요청
        NetManager.Instance.netproto.SkillLvUpReq(CharacterUtil.GetCharacterIndex(CostumeIndex), CostumeIndex, TargetType, SkillInfo.skill_id, SkillInfo.lv, () =>
        {
            SkillLvUpProcess();
        });
    }

    public void SkillLvUpProcess()
    {
        // Asks MemberMgr to refresh its selected info, then hides this popup.
        MemberMgr.instance.SetSelectInfo();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Passed to MsgPopupWindow as the first action when gold is short.
    /// </summary>
    public void GoShopGold()
    {
        GoodsMgr.instance.OnClickBuyGold();
    }

    /// <summary>
    /// Passed to MsgPopupWindow as the first action when RCash is short.
    /// </summary>
    public void GoShopRCash()
    {
        GoodsMgr.instance.OnClickBuyR();
    }
}
