/*
 * Drives one skill slot in a costume's skill list. SkillItemInit stores the PacketSkill and target
 * type, takes the level-up duration from skill metadata minus the league's percent bonus, and
 * turns a LEVEL_UP skill whose time has passed into FINISH. It then shows the Able, LevelUp,
 * Disable or Finish widget group for that status. While isLevelUp is set, Update redraws the
 * countdown and a cost that falls with the remaining minutes, and re-runs SkillItemInit when time
 * is up. OnClickSkillItem branches on status: it opens the info popup, asks to confirm paying to
 * finish early, opens the locked-skill popup with its unlock level, or sends the completion
 * request. Server callbacks then open the finish popup and refresh MemberMgr.
 */
using UnityEngine;
using GALBENO.PACKET;
using System;

public class SkillItem : MonoBehaviour
{
    public UISprite SkillIconSp;
    public UILabel SkillLevelLbl;

    // Able Widget
    public GameObject Able;
    public UISprite AbleCostTypeSp;
    public UILabel AbleCostLbl;
    public UILabel LevelUpTimeLbl;

    // Level Up Widget
    public GameObject LevelUp;
    public UISprite LevelUpBlindSp;
    public UISprite LevelUpCostTypeSp;
    public UILabel LevelUpCostLbl;
    [HideInInspector]
    public int LevelUpCost;
    public UILabel LevelUpRemainTimeLbl;

    // Disable Widget
    public GameObject Disable;
    public UISprite DisableBlindSp;
   
    // Finish Widget
    public GameObject Finish;
    public UISprite FinishBlindSp;

    public UISprite PriceRCashSp;
    public UISprite PriceBackgroundSp;
    public UISprite PirceLockSp;
    public UILabel PriceUpgradeLbl;
    public UILabel PriceMaxLbl;

    /// <summary>
    /// Remaining level-up time from CharacterUtil.PeriodSecend, recomputed every frame while a
    /// level-up runs.
    /// </summary>
    private TimeSpan SkillChargeTime;
    /// <summary>
    /// Level-up duration in seconds after the league reduction; the elapsed time since mark_date is
    /// compared with it.
    /// </summary>
    private int      SkillRecharageTime;
    /// <summary>
    /// Current finish-early cost as last computed by Update. OnClickSkillItem checks the balance
    /// against this value.
    /// </summary>
    private int      LevelUpCoastValue;
    /// <summary>
    /// True only after SkillItemInit picks LEVEL_UP; gates all of Update's work.
    /// </summary>
    private bool     isLevelUp;

    // 현재 자신이 어떤 타입인지 (Base, Buddy)
    private eSKILL_TARGET_TYPE TargetType;
    /// <summary>
    /// Stored by SkillItemInit and read by every click handler and server request in this item.
    /// </summary>
    [HideInInspector]
    public PacketSkill SkillInfo = new PacketSkill();

    public void SkillItemInit(PacketSkill res, eSKILL_TARGET_TYPE targettype)
    {
        // 스틸테이터스
        SkillInfo = res;
        TargetType = targettype;

        // 소요되는 강화시간
        SkillRecharageTime = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id) && p.skill_level.Equals(SkillInfo.lv)).skill_lv_up_time;

        // 리그 가드에 의한 추가적인 시간 감소 처리
        switch (UserData.instance.UserLeagueRanking.league.league_type)
        {
            // Each league reads its own meta_league_list row by fixed index 0 to 4. League types
            // not listed keep the full duration.
            case eLEAGUE_TYPE.TRAINER:
                // The (int) cast truncates: 333 s with a bonus of 10 gives 333 - 33.3 = 299.7,
                // stored as 299.
                SkillRecharageTime = (int)(SkillRecharageTime - (SkillRecharageTime * (float)MetaData.instance.mMetaContentsData.meta_league_list[0].league_bonus_skillup * 0.01f));
                break;

            case eLEAGUE_TYPE.ROOKIE:
                SkillRecharageTime = (int)(SkillRecharageTime - (SkillRecharageTime * (float)MetaData.instance.mMetaContentsData.meta_league_list[1].league_bonus_skillup * 0.01f));
                break;

            case eLEAGUE_TYPE.BRONZE:
                // Every league treats the bonus as a percent, e.g. 7200 s with a bonus of 10
                // gives 7200 - 720 = 6480 s.
                SkillRecharageTime = (int)(SkillRecharageTime - (SkillRecharageTime * (float)MetaData.instance.mMetaContentsData.meta_league_list[2].league_bonus_skillup * 0.01f));
                break;

            case eLEAGUE_TYPE.SILVER:
                SkillRecharageTime = (int)(SkillRecharageTime - (SkillRecharageTime * (float)MetaData.instance.mMetaContentsData.meta_league_list[3].league_bonus_skillup * 0.01f));
                break;

            case eLEAGUE_TYPE.GOLD:
                SkillRecharageTime = (int)(SkillRecharageTime - (SkillRecharageTime * (float)MetaData.instance.mMetaContentsData.meta_league_list[4].league_bonus_skillup * 0.01f));
                break;
        }

        // Every widget group gets the icon before the status decides which group is visible.
        SetAllSkillIcon();

        // 스킬 레벨업중이라면 시간이 경과하여 스킬이 이미 종료되었는지 여부 체크
        if (SkillInfo.status == eSKILL_STATUS_TYPE.LEVEL_UP)
        {
            SkillChargeTime = CharacterUtil.PeriodSecend(SkillRecharageTime, SkillInfo.mark_date);

            // 스킬 레벨업 시작 후부터 경과된 시간
            TimeSpan timecheck = UserData.instance.GetNowTime() - SkillInfo.mark_date;

            // 스킬 레벨업 소요시간이 경과하여 완료된 상태라면 강제로 종료시켜준다
            if (timecheck.TotalSeconds > SkillRecharageTime)
            {
                // This changes only the local copy. With a 3600 s duration and mark_date 3700 s
                // ago, the FINISH branch below runs. With exactly 3600 s elapsed the skill stays
                // LEVEL_UP, because the check is strictly greater.
                SkillInfo.status = eSKILL_STATUS_TYPE.FINISH;
            }
        }

        // SkillStatus 에 따른 셋팅
        switch (SkillInfo.status)
        {
            // 스킬 레벨업 가능
            case eSKILL_STATUS_TYPE.ABLE:
                SetAbleInfo();
                isLevelUp = false;
                break;

            // 스킬 레벨업 중
            case eSKILL_STATUS_TYPE.LEVEL_UP:
                SetLevelUpInfo();
                isLevelUp = true;
                break;

            // 스킬 레벨업 불가능
            case eSKILL_STATUS_TYPE.DISABLE:
                SetDisableInfo();
                isLevelUp = false;
                break;

            // 스킬 레벨업 완료
            case eSKILL_STATUS_TYPE.FINISH:
                SetFinishInfo();
                isLevelUp = false;
                break;
        }
    }

    void Update()
    {
        if (isLevelUp == true)
        {
            // Recomputed each frame from mark_date instead of counting down a stored value, so the
            // display follows UserData's current time.
            SkillChargeTime = CharacterUtil.PeriodSecend(SkillRecharageTime, SkillInfo.mark_date);

            // 스킬 레벨업 시작 후부터 경과된 시간
            TimeSpan timecheck = UserData.instance.GetNowTime() - SkillInfo.mark_date;

            // 스킬 레벨업 소요시간이 경과하지 않았을 때만 처리
            if (timecheck.TotalSeconds <= SkillRecharageTime)
            {
                // 숫자로보이는 카운트 다운
                LevelUpRemainTimeLbl.text = string.Format("{0}", SkillChargeTime.Hours) + ":" + string.Format("{0:00}", SkillChargeTime.Minutes) + ":" + string.Format("{0:00}", SkillChargeTime.Seconds);

                // 실시간 시간에 의한 코스트 감소
                double unitcost = (double)LevelUpCost / SkillRecharageTime;
                // The per-second cost times 60 is truncated to a per-minute cost, then multiplied
                // by the whole remaining minutes. LevelUpCost 300 over 3600 s gives 5 per minute,
                // and 59.9 minutes left gives 5 * 59 = 295. Under one minute it reaches 0.
                LevelUpCoastValue = (int)(unitcost * 60) * (int)SkillChargeTime.TotalMinutes;
                // A negative value leaves the previous label text in place.
                if (LevelUpCoastValue >= 0)
                {
                    LevelUpCostLbl.text = LevelUpCoastValue.ToString();
                }
            }
            else   // 시간이 종료되었을 때
            {
                // Setting FINISH before re-running SkillItemInit makes that call show the Finish
                // group and reset isLevelUp to false, which ends this per-frame branch.
                LevelUpRemainTimeLbl.text = string.Empty;

                // 스킬 레벨업 완료 상태로 변경
                SkillInfo.status = eSKILL_STATUS_TYPE.FINISH;
                SkillItemInit(SkillInfo , TargetType);
            }
        }
    }

    /// <summary>
    /// The same sprite name goes to the main icon and to the blind sprite of the LevelUp, Disable
    /// and Finish groups.
    /// </summary>
    private void SetAllSkillIcon()
    {
        int SkillImgIndex = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(SkillInfo.skill_id)).skill_image;
        string ImgName = ResourceUtil.GetResourceName(SkillImgIndex);

        SkillIconSp.spriteName = ImgName;
        LevelUpBlindSp.spriteName = ImgName;
        DisableBlindSp.spriteName = ImgName;
        FinishBlindSp.spriteName = ImgName;
    }

    private void SetAbleInfo()
    {
        // The label is string 158 followed by a space and the level number.
        SkillLevelLbl.text = string.Format(StringUtil.GetString(158) + " {0}", SkillInfo.lv);

        // 과금 요소 처리
        MTB_SKILL_LVDATA SkillLv = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals((SkillInfo).skill_id) && p.skill_level.Equals(SkillInfo.lv));

        TimeSpan ts = TimeSpan.FromSeconds(SkillLv.skill_lv_up_time);
        LevelUpTimeLbl.text = string.Format("{0:00}", ts.Hours) + ":" + string.Format("{0:00}", ts.Minutes) + ":" + string.Format("{0:00}", ts.Seconds);

        // 레벨업 가격 텍스트
        if (SkillInfo.lv >= 5)
        {
            // At level 5 or more the price area is hidden, only the max label shows, and the time
            // label set above is blanked.
            AbleCostTypeSp.enabled = false;
            AbleCostLbl.enabled = false;
            LevelUpTimeLbl.text = string.Empty;
            PriceRCashSp.enabled = false;
            PriceBackgroundSp.enabled = false;

            PirceLockSp.enabled = false;
            PriceUpgradeLbl.enabled = false;
            PriceMaxLbl.enabled = true;
        }
        else
        {
            AbleCostTypeSp.enabled = true;
            AbleCostLbl.enabled = true;

            // Picks the upgrade cost icon from skill_lv_up_type; the finish-early price in
            // LEVEL_UP uses time_up_type instead.
            switch (SkillLv.skill_lv_up_type)
            {
                case eMONEY_TYPE.GOLD:
                    AbleCostTypeSp.spriteName = "CommonIconGold";
                    break;

                case eMONEY_TYPE.RCASH:
                    AbleCostTypeSp.spriteName = "CommonIconR";
                    break;
            }

            PriceRCashSp.enabled = true;
            PriceBackgroundSp.enabled = true;

            PirceLockSp.enabled = false;
            PriceUpgradeLbl.enabled = true;
            PriceMaxLbl.enabled = false;

            AbleCostLbl.text = SkillLv.skill_lv_up_amount.ToString();
        }

        // Each Set...Info method ends by activating its own group and deactivating the other
        // three.
        Able.SetActive(true);
        LevelUp.SetActive(false);
        Disable.SetActive(false);
        Finish.SetActive(false);
    }

    private void SetLevelUpInfo()
    {
        SkillLevelLbl.text = string.Format(StringUtil.GetString(158) + " {0}", SkillInfo.lv);

        // 과금 요소 처리
        MTB_SKILL_LVDATA SkillLv = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals((SkillInfo).skill_id) && p.skill_level.Equals(SkillInfo.lv));

        // The finish-early icon and amount come from time_up_type and time_up_amount. LevelUpCost
        // keeps the full amount so Update can lower it as time passes.
        switch (SkillLv.time_up_type)
        {
            case eMONEY_TYPE.GOLD:
                LevelUpCostTypeSp.spriteName = "CommonIconGold";
                break;

            case eMONEY_TYPE.RCASH:
                LevelUpCostTypeSp.spriteName = "CommonIconR";
                break;
        }

        // 시간으로 증감하는 코스트 계산 준비
        LevelUpCost = SkillLv.time_up_amount;

        // 레벨업 가격 텍스트
        LevelUpCostLbl.text = SkillLv.time_up_amount.ToString();

        PriceRCashSp.enabled = true;
        PriceBackgroundSp.enabled = true;

        PirceLockSp.enabled = false;

        Able.SetActive(false);
        LevelUp.SetActive(true);
        Disable.SetActive(false);
        Finish.SetActive(false);
    }

    private void SetDisableInfo()
    {
        // A locked skill shows no level text, and of the price sprites only the lock stays on.
        SkillLevelLbl.text = string.Empty;

        PriceRCashSp.enabled = false;
        PriceBackgroundSp.enabled = false;
        PirceLockSp.enabled = true;

        Able.SetActive(false);
        LevelUp.SetActive(false);
        Disable.SetActive(true);
        Finish.SetActive(false);
    }

    private void SetFinishInfo()
    {
        SkillLevelLbl.text = string.Format(StringUtil.GetString(158) + " {0}", SkillInfo.lv);

        // A finished skill hides the whole price area, including the lock.
        PriceRCashSp.enabled = false;
        PriceBackgroundSp.enabled = false;
        PirceLockSp.enabled = false;

        Able.SetActive(false);
        LevelUp.SetActive(false);
        Disable.SetActive(false);
        Finish.SetActive(true);
    }

    public void OnClickSkillItem()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, this.transform.position);

        switch (SkillInfo.status)
        {
            // 스킬 레벨업 가능
            case eSKILL_STATUS_TYPE.ABLE:
                // Passes TargetType so the popup's upgrade request goes to the same target type as
                // this item.
                MemberMgr.instance.SkillInfoPopup.GetComponent<SkillInfoPopup>().SkillInfoPopupInit(SkillInfo , TargetType);
                break;

            // 스킬 레벨업 중
            case eSKILL_STATUS_TYPE.LEVEL_UP:
                // 강화 물품의 보유수량을 체크
                MTB_SKILL_LVDATA SkillLv = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals((SkillInfo).skill_id) && p.skill_level.Equals(SkillInfo.lv));
                // Compared with LevelUpCoastValue as last computed by Update, so the check uses
                // the reduced cost rather than the full time_up_amount.
                switch (SkillLv.time_up_type)
                {
                    case eMONEY_TYPE.GOLD:
                        if (UserData.instance.UserInfo.user.money.gold_qty < LevelUpCoastValue)
                        {
                            MsgPopupWindow.instance.Open(GoShopGold, null, StringUtil.GetString(1007), (int)E_POPUP_BTN_CASE.TWO);
                            return;
                        }
                        break;

                    case eMONEY_TYPE.RCASH:
                        if (UserData.instance.UserInfo.user.money.rcash_qty < LevelUpCoastValue)
                        {
                            MsgPopupWindow.instance.Open(GoShopRCash, null, StringUtil.GetString(1006), (int)E_POPUP_BTN_CASE.TWO);
                            return;
                        }
                        break;
                }

                // The confirmation quotes the cost label's text. OkSkillLvUpCommit is passed as
                // the message's first action.
                string text = string.Format(StringUtil.GetString(1008), LevelUpCostLbl.text);
                MsgPopupWindow.instance.Open(OkSkillLvUpCommit, null, text, (int)E_POPUP_BTN_CASE.TWO);
                break;

            // 스킬 레벨업 불가능
            case eSKILL_STATUS_TYPE.DISABLE:
        
                // The unlock level depends on the GameObject's name. CostumeSkill1 and
                // CostumeSkill2 read their open-star values, and any other name gives 0, which
                // NotSkillInfoPopupInit shows as empty text.
                int level = 0;

                if (gameObject.name.Equals("CostumeSkill1"))
                {
                    level = MetaData.instance.mMetaSystemData.meta_game_mgr.cos_skill1_open_star;
                }
                else if(gameObject.name.Equals("CostumeSkill2"))
                {
                    level = MetaData.instance.mMetaSystemData.meta_game_mgr.cos_skill2_open_star;
                }
                else
                {
                    level = 0;
                }

                MemberMgr.instance.NotSkillInfoPopup.GetComponent<SkillInfoPopup>().NotSkillInfoPopupInit(SkillInfo, level);
                break;

            // 스킬 레벨업 완료
            case eSKILL_STATUS_TYPE.FINISH:
                // A finished skill is collected on click with no confirmation message.
                OnClickSkillLvComplete();
                break;
        }
    }

    public void OkSkillLvUpCommit()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, this.transform.position);

        int CostumeIndex = MemberMgr.instance.NowSelectCostumeIndex;

        // The loading circle is shown before the commit request, which carries the stored skill
        // id, level and this GameObject; SkillLvUpCommitProcess runs in the callback.
        LoadingCircle.instance.Show();

        // 스킬 레벨업 확정
        NetManager.Instance.netproto.SkillLvUpCommitReq(CharacterUtil.GetCharacterIndex(CostumeIndex), CostumeIndex, TargetType, SkillInfo.skill_id, SkillInfo.lv, this.gameObject , () =>
        {
            SkillLvUpCommitProcess();
        });
    }

    public void OnClickSkillLvComplete()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, this.transform.position);

        int CostumeIndex = MemberMgr.instance.NowSelectCostumeIndex;

        // Same sequence as the commit path, but the completion request is sent; it is reached only
        // from the FINISH branch of OnClickSkillItem.
        LoadingCircle.instance.Show();

        // 스킬 레벨업 완료
        NetManager.Instance.netproto.SkillLvUpCompleteReq(CharacterUtil.GetCharacterIndex(CostumeIndex), CostumeIndex, TargetType, SkillInfo.skill_id, SkillInfo.lv, this.gameObject, () =>
        {
            SkillLvUpCompleteProcess();
        });
    }

    public void SkillLvUpCommitProcess()
    {
        // Opens FinishSkillInfoPopup with this item's SkillInfo, then has MemberMgr refresh its
        // selected info.
        MemberMgr.instance.FinishSkillInfoPopup.GetComponent<SkillInfoPopup>().FinishSkillInfoPopupInit(SkillInfo);
        MemberMgr.instance.SetSelectInfo();
    }

    public void SkillLvUpCompleteProcess()
    {
        // Same steps as SkillLvUpCommitProcess: the finish popup first, then MemberMgr's refresh.
        MemberMgr.instance.FinishSkillInfoPopup.GetComponent<SkillInfoPopup>().FinishSkillInfoPopupInit(SkillInfo);
        MemberMgr.instance.SetSelectInfo();
    }

    /// <summary>
    /// Passed to MsgPopupWindow as the first action when gold is short for finishing early.
    /// </summary>
    public void GoShopGold()
    {
        GoodsMgr.instance.OnClickBuyGold();
    }

    /// <summary>
    /// Passed to MsgPopupWindow as the first action when RCash is short for finishing early.
    /// </summary>
    public void GoShopRCash()
    {
        GoodsMgr.instance.OnClickBuyR();
    }
}
