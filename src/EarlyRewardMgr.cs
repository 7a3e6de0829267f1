/*
 * Runs the early-reward popup. SetEarlyReward looks up the meta rows for one reward type, fills
 * the matching panel and shows the popup with its unopened sign. A tap on the open collider starts
 * a coroutine that fades out, reveals the panel for the first row's type through OpenReward, and
 * then plays that type's level-up animation. CharacterIndex, StarGrade, NameTagLevel and
 * GetRewards are written by SetEarlyReward and read later by the coroutines and button handlers,
 * so SetEarlyReward must run first. The button handlers may show an ad, then clear SceneMgr's
 * popup flags and change scene or return to the in-game UI, while OnClickClose restores the
 * unopened state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GALBENO.PACKET;
using System;

public class EarlyRewardMgr : MonoBehaviour
{
    /// <summary>
    /// Tap target for opening. SetEarlyReward and OnClickClose enable it, and OnClickOpen disables
    /// both the collider and its GameObject, so one popup opens once.
    /// </summary>
    public BoxCollider OpenCollider;
    /// <summary>
    /// Sign shown before opening. It bobs through its TweenPosition until tapped, then its
    /// TweenScale plays, and it is hidden once the screen has faded out.
    /// </summary>
    public UISprite RSignSp;
    public UILabel OpenLbl;
    public TweenScale StarEffect;
    /// <summary>
    /// Banner that slides in after the reveal. It is rewound to y = 310 on each open and stays
    /// hidden when the reward is a refund.
    /// </summary>
    public TweenPosition GetText;
    /// <summary>
    /// Level-up marker shown at the end of the star, name-tag and skill animations, except for
    /// refunds. OnClickClose hides it and puts it back at y = -10.
    /// </summary>
    public GameObject LevelUpSp;

    public UISprite[] Star;
    public GameObject CharacterReward;
    public GameObject ItemReward;
    public GameObject OneItem;
    public GameObject MultipleItem;
    public GameObject StarGradeReward;
    public GameObject NameTagReward;
    public GameObject SkillReward;
    public GameObject RefundReward;
    public UISprite RewardIconSp;
    public UILabel RefundValueLbl;

    public UISprite OneItemIconSp;
    public UILabel OneItemNameLbl;
    public UILabel OneItemCountLbl;
    public MakeCharacter MakeCharacterObj;
    public UILabel CharacterNameLbl;

    public GameObject MultipleItemGrid;
    public GameObject EarlyRewardItem;

    public UISprite CharacterIconSp;
    public UILabel StarCharacterNameLbl;
    /// <summary>
    /// The five star sprites of the grade panel, indexed 0 to 4. StarGrade - 1 picks the newly
    /// gained star, so StarGrade must lie between 1 and 5.
    /// </summary>
    public UISprite[] Stars;
    public UILabel PreACMaxLbl;
    public UILabel AfterACMaxLbl;
    public UILabel PreACChargeLbl;
    public UILabel AfterACChargeLbl;

    public UISprite NameCharacterIconSp;
    public UISprite NameTagSp;
    public UILabel NameCharacterNameLbl;
    public UILabel NameTagNameLbl;
    public UILabel PreHPLbl;
    public UILabel AfterHPLbl;

    public UISprite SkillCharacterIconSp;
    public UILabel SkillCharacterNameLbl;
    public UISprite SkillIconSp;
    public UISprite SkillEffectSp;
    public UILabel SkillLevelLbl;
    public UILabel SkillDeslLbl;
    public UILabel SkillPreVallLbl;
    public UILabel SkillAfterVallLbl;


    /// <summary>
    /// -1 until SetEarlyReward copies UserData.instance.EarlyRewardCharacterIdx into it.
    /// SkillEffect reads it again, and the name-tag and star-grade handlers pass it to the member
    /// scene.
    /// </summary>
    private int CharacterIndex = -1;
    /// <summary>
    /// Grade after the upgrade, taken from the costume info. The panel first shows one star fewer,
    /// and StartStarEffect lights the last star.
    /// </summary>
    private int StarGrade = -1;
    /// <summary>
    /// Name-tag grade after the upgrade. The panel first shows the sprite for NameTagLevel - 2, and
    /// StartNameTagEffect swaps in NameTagLevel - 1.
    /// </summary>
    private int NameTagLevel = -1;

    /// <summary>
    /// Rows for the type last passed to SetEarlyReward. OpenReward reads only the type of the first
    /// row and the number of rows.
    /// </summary>
    List<MTB_EARLY_REWARD_DETAIL> GetRewards = new List<MTB_EARLY_REWARD_DETAIL>();
    
    /// <summary>
    /// Prepares the popup for one reward type and activates it unopened. The reveal waits for
    /// OnClickOpen.
    /// </summary>
    public void SetEarlyReward(eEARLY_REWARD type)
    {
        RSignSp.enabled = true;
        RSignSp.GetComponent<TweenPosition>().enabled = true;
        RSignSp.transform.localScale = Vector3.one;

        // These SceneMgr flags stay set until a button handler or OnClickClose clears isPopupOpen
        // and isNoBack.
        SingleObject<SceneMgr>.instance.isPopupOpen = true;
        SingleObject<SceneMgr>.instance.CurPopup = gameObject;
        SingleObject<SceneMgr>.instance.isNoBack = true;

        OpenCollider.enabled = true;

        // Takes every row whose s_reward_idx equals the enum's integer value. There can be several
        // rows, for example one per item, and the loop below handles each.
        List<MTB_EARLY_REWARD_DETAIL> rewardDetail = MetaData.instance.mMetaContentsData.meta_early_reward_detail_list.FindAll(p => p.s_reward_idx.Equals((int)type));
        GetRewards = rewardDetail;

        // Every panel starts hidden, RefundReward included. OpenReward later shows the one that
        // fits after the open animation.
        CharacterReward.SetActive(false);
        ItemReward.SetActive(false);
        StarGradeReward.SetActive(false);
        NameTagReward.SetActive(false);
        SkillReward.SetActive(false);
        RefundReward.SetActive(false);

        // Grid entries from an earlier popup are removed before new ones are built.
        foreach (Transform child in MultipleItemGrid.transform)
        {
            Destroy(child.gameObject);
        }

        // Shared by the cases below. Each character case reloads it from
        // UserData.instance.EarlyRewardCharacterIdx.
        int index = -1;
        for (int i = 0; i < rewardDetail.Count; i++)
        {
            switch (rewardDetail[i].s_reward_type)
            {
                #region == STAR ==
                case eEARLY_REWARD_TYPE.STAR:
                    index = UserData.instance.EarlyRewardCharacterIdx;
                    CharacterIndex = index;
                    CharacterIconSp.spriteName = string.Format("CharPic{0:D4}", index);
                    CharacterNameLbl.text = CharacterUtil.GetCostumeName(index);

                    

                    StarGrade = CharacterUtil.GetCostumeInfo(index).star_grade;

                    // Shows the grade before the upgrade. With StarGrade 3, stars 0 and 1 are lit
                    // and stars 2 to 4 are dim, and StartStarEffect then lights star 2.
                    for (int s = 0; s < 5; s++)
                    {
                        if (s < StarGrade - 1)
                        {
                            Stars[s].spriteName = "GachaStar";
                        }
                        else
                        {
                            Stars[s].spriteName = "GachaStarD";
                        }
                    }

                    int Value = 0;
                    if (!index.Equals(0))
                    {
                        Value = index;
                    }

                    // Reads the stat rows for StarGrade - 1 (before) and StarGrade (after). Both
                    // rows must exist for this costume, because each Find result is dereferenced
                    // directly.
                    PreACMaxLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(Value) && p.star_grade.Equals(StarGrade - 1)).star_action.ToString();
                    AfterACMaxLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(Value) && p.star_grade.Equals(StarGrade)).star_action.ToString();
                    PreACChargeLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(Value) && p.star_grade.Equals(StarGrade - 1)).star_recharge.ToString();
                    AfterACChargeLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(Value) && p.star_grade.Equals(StarGrade)).star_recharge.ToString();
                    break;
                #endregion

                #region == NAMETAG ==
                case eEARLY_REWARD_TYPE.NAMETAG:
                    index = UserData.instance.EarlyRewardCharacterIdx;
                    CharacterIndex = index;

                    NameCharacterIconSp.spriteName = string.Format("CharPic{0:D4}", index);
                    NameCharacterNameLbl.text = CharacterUtil.GetCostumeName(index);
                    NameTagNameLbl.text = CharacterUtil.GetCostumeName(index);

                    // Reads the current name-tag grade, which already includes the reward. The
                    // labels below show the grade before it and the grade itself, for example 2
                    // and 3.
                    NameTagLevel = CharacterUtil.GetCharacterInfo(index).nametag_grade;

                    // With NameTagLevel 3 this shows "CharNameTag01", the sprite for the previous
                    // grade.
                    NameTagSp.spriteName = string.Format("CharNameTag{0:D2}", (NameTagLevel - 2));
                    PreHPLbl.text = (NameTagLevel - 1).ToString();
                    AfterHPLbl.text = NameTagLevel.ToString();
                    break;
                #endregion
                case eEARLY_REWARD_TYPE.SKILL:
                    {
                        index = UserData.instance.EarlyRewardCharacterIdx;
                        CharacterIndex = index;
                        SkillCharacterIconSp.spriteName = string.Format("CharPic{0:D4}", index);
                        SkillCharacterNameLbl.text = CharacterUtil.GetCostumeName(index);

                        // Only the character's first skill is treated as the upgraded one.
                        PacketSkill Skill = CharacterUtil.GetCharacterInfo(index).skill_list[0];

                        string ss = ResourceUtil.GetResourceName(MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(Skill.skill_id)).skill_image);
                        SkillIconSp.spriteName = ss;

                        // Shows the level before the upgrade. SkillEffect later rewrites this
                        // label with Skill.lv.
                        SkillLevelLbl.text = string.Format("Lv. {0}", Skill.lv - 1);

                        // The new level's row drives the description text and the right-hand
                        // value, while PrevSkillData holds the previous level.
                        MTB_SKILL_LVDATA NewSkillData = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(Skill.skill_id) && p.skill_level.Equals(Skill.lv));

                        int explainStringIdx = MetaData.instance.mMetaSkillData.meta_skill_list.Find(p => p.skill_idx.Equals(Skill.skill_id)).skill_explain_pack_v;
                        // The description is formatted with the new level's stat. explainStringIdx
                        // must be a key of MTB_LOCAL_STRING_DIC, or the dictionary lookup throws.
                        SkillDeslLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[explainStringIdx].string_value, NewSkillData.skill_stat_0);

                        // Row for the previous level. It must exist, so a skill at level 1 would
                        // have no row here.
                        MTB_SKILL_LVDATA PrevSkillData = MetaData.instance.mMetaSkillData.meta_skill_lvdata_list.Find(p => p.skill_idx.Equals(Skill.skill_id) && p.skill_level.Equals(Skill.lv - 1));
                        SkillPreVallLbl.text = PrevSkillData.skill_stat_0.ToString();
                        SkillAfterVallLbl.text = NewSkillData.skill_stat_0.ToString();
                    }
                    break;
                case eEARLY_REWARD_TYPE.CHARACTER:
                    // A grade-up reward fills the star-grade panel exactly as the STAR case does.
                    // OpenReward then shows StarGradeReward in place of CharacterReward.
                    if (UserData.instance.isRewardGradeUp)
                    {
                        index = UserData.instance.EarlyRewardCharacterIdx;
                        CharacterIndex = index;
                        CharacterIconSp.spriteName = string.Format("CharPic{0:D4}", index);
                        CharacterNameLbl.text = CharacterUtil.GetCostumeName(index);

                        StarGrade = CharacterUtil.GetCostumeInfo(index).star_grade;

                        for (int s = 0; s < 5; s++)
                        {
                            if (s < StarGrade - 1)
                            {
                                Stars[s].spriteName = "GachaStar";
                            }
                            else
                            {
                                Stars[s].spriteName = "GachaStarD";
                            }
                        }

                        int CharValue = 0;
                        if (!index.Equals(0))
                        {
                            CharValue = index;
                        }

                        PreACMaxLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(CharValue) && p.star_grade.Equals(StarGrade - 1)).star_action.ToString();
                        AfterACMaxLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(CharValue) && p.star_grade.Equals(StarGrade)).star_action.ToString();
                        PreACChargeLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(CharValue) && p.star_grade.Equals(StarGrade - 1)).star_recharge.ToString();
                        AfterACChargeLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(CharValue) && p.star_grade.Equals(StarGrade)).star_recharge.ToString();
                    }
                    else
                    {
                        index = UserData.instance.EarlyRewardCharacterIdx;
                        CharacterIndex = index;
                        // A new character is shown as a built 3D model rather than an icon.
                        MakeCharacterObj.MakeCharacterModel(index);
                        CharacterNameLbl.text = CharacterUtil.GetCostumeName(index);

                        // Moves the whole model hierarchy onto the "UI" layer, the layer the popup
                        // uses.
                        CharacterUtil.ChangeLayersRecursively(MakeCharacterObj.transform, "UI");

                    }
                    break;
                case eEARLY_REWARD_TYPE.ITEM:
                    {
                        int gridIndex = 0;
                        // Count is the number of rows of this reward type, not only ITEM rows.
                        // With exactly one row the single-item panel is filled; otherwise each row
                        // adds a grid entry. OpenReward makes the same GetRewards.Count test.
                        int Count = rewardDetail.Count;
                        if (Count.Equals(1))
                        {
                            int Val = -1;
                            if (rewardDetail[i].s_reward_target_idx.Equals(0))
                            {
                                Val = 0;
                            }
                            else
                            {
                                Val = rewardDetail[i].s_reward_target_idx;
                            }

                            MTB_ITEM_MST mItemData = MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(Val));


                            // The sprite name is built from the item index padded to two digits,
                            // so item 5 gives "InstanceItem05".
                            OneItemIconSp.spriteName = "InstanceItem" + string.Format("{0:D2}", mItemData.item_idx);
                            OneItemNameLbl.text = StringUtil.GetString(mItemData.item_name_pack_v);
                            // An amount of 3 is shown as "x3".
                            OneItemCountLbl.text = string.Format("x{0}", rewardDetail[i].s_reward_amount);
                        }
                        else
                        {
                            // One grid entry is created per ITEM row. gridIndex is never advanced,
                            // so every entry starts at x = 0. Entries from earlier calls are
                            // removed at the start of SetEarlyReward.
                            GameObject Item = Instantiate(EarlyRewardItem);
                            Item.transform.parent = MultipleItemGrid.transform;
                            Item.transform.localScale = new Vector3(1, 1, 1);
                            Item.transform.localPosition = new Vector3(gridIndex, 0, 0);
                            Item.transform.localEulerAngles = new Vector3(0, 0, 0);
                            // The entry is named after its target index.
                            Item.name = rewardDetail[i].s_reward_target_idx.ToString();

                            Item.GetComponent<EarlyRewardItemData>().SetEarlyRewardItemData(rewardDetail[i].s_reward_target_idx, rewardDetail[i].s_reward_amount);
                        }
                    }
                    break;
                default: break;
            }
        }
        // Centres the popup and makes it visible. The open sign is already reset and animating at
        // this point.
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Disables the collider first so the coroutine starts once, then runs the open sequence.
    /// </summary>
    public void OnClickOpen()
    {
        OpenCollider.enabled = false;
        OpenCollider.gameObject.SetActive(false);
        StartCoroutine(StartOpenEffect());
    }

    /// <summary>
    /// Open sequence. The sign scales for 1 s, the screen fades out over 0.5 s, and the 0.6 s wait
    /// lets the fade finish before the panels change. The reward is then revealed under the
    /// fade-in, and after 0.65 s the banner plays.
    /// </summary>
    IEnumerator StartOpenEffect()
    {
        RSignSp.GetComponent<TweenPosition>().enabled = false;
        OpenLbl.enabled = false;
        RSignSp.GetComponent<TweenScale>().enabled = true;

        yield return new WaitForSeconds(1.0f);

        OpenLbl.enabled = false;
        FadeEffect.instance.FadeOut(null, 0.5f);

        yield return new WaitForSeconds(0.6f);

        // Rewinds the banner while it is hidden, so it slides in from its start each time.
        GetText.transform.localPosition = new Vector3(0, 310, 0);
        GetText.ResetToBeginning();
        GetText.enabled = false;
        RSignSp.enabled = false;


        // Runs while the screen is faded out, so the panel swap is not seen.
        OpenReward();
        FadeEffect.instance.FadeIn(null, 0.5f);
        yield return new WaitForSeconds(0.65f);
        // Refunds show no banner. SetRefundReward shows the refund panel instead.
        if (!UserData.instance.isRefund)
        {
            GetText.gameObject.SetActive(true);
            GetText.enabled = true;
        }
        
    }

    /// <summary>
    /// Picks the panel from the first row only, so GetRewards needs at least one row. Each reward
    /// panel must have a child named "Model".
    /// </summary>
    void OpenReward()
    {
        switch (GetRewards[0].s_reward_type)
        {
            case eEARLY_REWARD_TYPE.STAR:
                StarGradeReward.SetActive(true);
                // The model is shown first and hidden again for a refund, so SetRefundReward's
                // panel takes its place.
                StarGradeReward.transform.Find("Model").gameObject.SetActive(true);
                if (UserData.instance.isRefund)
                {
                    StarGradeReward.transform.Find("Model").gameObject.SetActive(false);
                    SetRefundReward();
                }
                else
                {
                    StartCoroutine(StartStarEffect());
                }
                break;
            case eEARLY_REWARD_TYPE.NAMETAG:
                NameTagReward.SetActive(true);
                NameTagReward.transform.Find("Model").gameObject.SetActive(true);
                if (UserData.instance.isRefund)
                {
                    NameTagReward.transform.Find("Model").gameObject.SetActive(false);
                    SetRefundReward();
                }
                else
                {
                    StartCoroutine(StartNameTagEffect());
                }
                break;
            case eEARLY_REWARD_TYPE.SKILL:
                SkillReward.SetActive(true);
                SkillReward.transform.Find("Model").gameObject.SetActive(true);
                if (UserData.instance.isRefund)
                {
                    SkillReward.transform.Find("Model").gameObject.SetActive(false);
                    SetRefundReward();
                }
                else
                {
                    StartCoroutine(SkillEffect());
                }
                break;
            case eEARLY_REWARD_TYPE.CHARACTER:
                // In the in-game scene, stops the player's curve controller while the character
                // reward is displayed.
                if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.InGame))
                {
                    InGameManager.instance.Player._curveController.enabled = false;
                }

                CharacterReward.SetActive(true);
                CharacterReward.transform.Find("Model").gameObject.SetActive(true);


                // A grade-up is checked before a refund, so when both flags are set the star
                // animation plays and no refund panel appears.
                if (UserData.instance.isRewardGradeUp)
                {
                    CharacterReward.transform.Find("Model").gameObject.SetActive(false);
                    CharacterReward.SetActive(false);
                    StarGradeReward.SetActive(true);
                    StarGradeReward.transform.Find("Model").gameObject.SetActive(true);
                    StartCoroutine(StartStarEffect());
                }
                else if (UserData.instance.isRefund)
                {
                    CharacterReward.transform.Find("Model").gameObject.SetActive(false);
                    SetRefundReward();
                }
                break;
            case eEARLY_REWARD_TYPE.ITEM:
                ItemReward.SetActive(true);
                // Matches SetEarlyReward, which filled either the single-item labels or the grid
                // based on this same count.
                if (GetRewards.Count.Equals(1))
                {
                    OneItem.SetActive(true);
                    MultipleItem.SetActive(false);
                }
                else
                {
                    OneItem.SetActive(false);
                    MultipleItem.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Animates the newly gained star. With StarGrade 4, Stars[3] shrinks to nothing, turns lit
    /// after 1 s and pops in with its tween.
    /// </summary>
    IEnumerator StartStarEffect()
    {
        Stars[StarGrade - 1].transform.localScale = Vector3.zero;

        yield return new WaitForSeconds(1.0f);

        Stars[StarGrade - 1].spriteName = "GachaStar";
        Stars[StarGrade - 1].GetComponent<TweenScale>().enabled = true;

        yield return new WaitForSeconds(0.71f);

        Stars[StarGrade - 1].GetComponent<TweenScale>().enabled = false;
        // After the first 0.71 s pop, the same tween is set up again to settle from 1.3 to normal
        // size in 0.2 s and is replayed from its start.
        Stars[StarGrade - 1].GetComponent<TweenScale>().from = new Vector3(1.3f, 1.3f, 1.3f);
        Stars[StarGrade - 1].GetComponent<TweenScale>().to = Vector3.one;
        Stars[StarGrade - 1].GetComponent<TweenScale>().duration = 0.2f;
        Stars[StarGrade - 1].GetComponent<TweenScale>().ResetToBeginning();

        Stars[StarGrade - 1].GetComponent<TweenScale>().enabled = true;

        if (!UserData.instance.isRefund)
        {
            LevelUpSp.gameObject.SetActive(true);
            LevelUpSp.GetComponent<TweenPosition>().enabled = true;
        }
    }

    /// <summary>
    /// Scales the name tag, swaps to the new grade's sprite while it is scaled, then plays the
    /// tween backwards.
    /// </summary>
    IEnumerator StartNameTagEffect()
    {
        yield return new WaitForSeconds(0.5f);
        NameTagSp.GetComponent<TweenScale>().enabled = true;

        yield return new WaitForSeconds(0.45f);

        // With NameTagLevel 3 this gives "CharNameTag02", replacing the "CharNameTag01" set by
        // SetEarlyReward.
        string name = string.Format("CharNameTag{0:D2}", (NameTagLevel - 1));
        NameTagSp.spriteName = NameTagSp.spriteName = name;

        NameTagSp.GetComponent<TweenScale>().PlayReverse();

        if (!UserData.instance.isRefund)
        {
            LevelUpSp.gameObject.SetActive(true);
            LevelUpSp.GetComponent<TweenPosition>().enabled = true;
        }
    }

    /// <summary>
    /// Same pattern for the skill icon. The character info is read again through CharacterIndex to
    /// show the new level.
    /// </summary>
    IEnumerator SkillEffect()
    {
        yield return new WaitForSeconds(0.5f);
        SkillIconSp.GetComponent<TweenScale>().enabled = true;

        yield return new WaitForSeconds(0.45f);
        PacketSkill Skill = CharacterUtil.GetCharacterInfo(CharacterIndex).skill_list[0];

        SkillLevelLbl.text = string.Format("Lv. {0}", Skill.lv);
        SkillEffectSp.enabled = true;
        SkillIconSp.GetComponent<TweenScale>().PlayReverse();

        if (!UserData.instance.isRefund)
        {
            LevelUpSp.gameObject.SetActive(true);
            LevelUpSp.GetComponent<TweenPosition>().enabled = true;
        }
    }

    /// <summary>
    /// When Fyber ads are enabled, an ad plays only if the stored country allows free-item ads and
    /// playCount % 3 is 2. For example, playCount 5 shows the ad and playCount 6 skips it.
    /// </summary>
    public void OnClickItem()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string CountryCode = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (!AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.TYPE_FREE_ITEM, CountryCode) || remainder != 2)
            {
                ProcessOnClickItem(true);
            }
            else
            {
                // ProcessOnClickItem is passed to PublishADS as the callback, so the scene change
                // runs from there and not here.
                AdsSystem.Instance.PublishADS(ADS_Type.TYPE_FREE_ITEM, CountryCode, ProcessOnClickItem, null);
            }            
        }
        else
        {
            ProcessOnClickItem(true);
        }
    }

    /// <summary>
    /// Clears the popup flags and any pending early-reward request, marks the instance-item visit
    /// and ends the infinity tutorial before loading Shop3D.
    /// </summary>
    private void ProcessOnClickItem(bool success)
    {
        SingleObject<SceneMgr>.instance.isPopupOpen = false;
        SingleObject<SceneMgr>.instance.isNoBack = false;
        if (SingleObject<SceneMgr>.instance.isEarlyRewardReq == true)
        {
            SingleObject<SceneMgr>.instance.isEarlyRewardReq = false;
        }

        SingleObject<SceneMgr>.instance.isInstanceItem = true;
        SingleObject<SceneMgr>.instance.SetLoadingWindow(true);

        if (UserData.isInfinityTutorial)
        {
            UserData.isInfinityTutorial = false;
        }

        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Shop3D);
    }

    /// <summary>
    /// Same ad gating as OnClickItem, leading to ProcessOnClickExit.
    /// </summary>
    public void OnClickExit()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string CountryCode = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (!AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.TYPE_FREE_ITEM, CountryCode) || remainder != 2)
            {
                ProcessOnClickExit(true);
            }
            else
            {
                AdsSystem.Instance.PublishADS(ADS_Type.TYPE_FREE_ITEM, CountryCode, ProcessOnClickExit, null);
            }
        }
        else
        {
            ProcessOnClickExit(true);
        }
    }

    /// <summary>
    /// Clears the popup flags and hands control back to the in-game UI. In infinity mode or battle
    /// mode, a running tutorial advances to its next step; otherwise InGameUIMgr's exit handler
    /// runs.
    /// </summary>
    private void ProcessOnClickExit(bool success)    {
        SingleObject<SceneMgr>.instance.isPopupOpen = false;
        SingleObject<SceneMgr>.instance.isNoBack = false;
        if (SingleObject<SceneMgr>.instance.isEarlyRewardReq == true)
        {
            SingleObject<SceneMgr>.instance.isEarlyRewardReq = false;
        }

        if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
        {
            if (UserData.isInfinityTutorial)
            {
                SingleObject<InGameUIMgr>.instance.Tutorial.GoNextRunMode();
            }
            else
            {
                SingleObject<InGameUIMgr>.instance.OnClickEarlyRewardExit();
            }
        }
        else
        {
            if (UserData.isMissionTutorial)
            {
                SingleObject<InGameUIMgr>.instance.Tutorial.GoNextBattleMode();
            }
            else
            {
                SingleObject<InGameUIMgr>.instance.OnClickEarlyRewardExit();
            }
        }
    }

    /// <summary>
    /// Same ad gating, leading to the name-tag tab of the member scene.
    /// </summary>
    public void OnClickNameTag()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string CountryCode = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (!AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.TYPE_FREE_ITEM, CountryCode) || remainder != 2)
            {
                ProcessClickNameTag(true);
            }
            else
            {
                AdsSystem.Instance.PublishADS(ADS_Type.TYPE_FREE_ITEM, CountryCode, ProcessClickNameTag, null);
            }
        }           
        else
        {
            ProcessClickNameTag(true);
        }
    }

    private void ProcessClickNameTag(bool success)
    {
        SingleObject<SceneMgr>.instance.isPopupOpen = false;
        SingleObject<SceneMgr>.instance.isNoBack = false;
        // Tab 0 of the member scene, opened on the rewarded character.
        SingleObject<SceneMgr>.instance.MemeberTapIndex = 0;
        SingleObject<SceneMgr>.instance.MemberCharacterIndex = CharacterIndex;

        SingleObject<SceneMgr>.instance.SetLoadingWindow(true);
        SingleObject<SceneMgr>.instance.isInGameMemeber = true;
        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Member3D);
    }

    /// <summary>
    /// Same ad gating, leading to the star-grade tab of the member scene.
    /// </summary>
    public void OnClickStarGrade()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string CountryCode = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (!AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.TYPE_FREE_ITEM, CountryCode) || remainder != 2)
            {
                ProcessOnClickStarGrade(true);
            }
            else
            {
                AdsSystem.Instance.PublishADS(ADS_Type.TYPE_FREE_ITEM, CountryCode, ProcessOnClickStarGrade, null);
            }
        }
        else
        {
            ProcessOnClickStarGrade(true);
        }
    }

    private void ProcessOnClickStarGrade(bool success)
    {
        SingleObject<SceneMgr>.instance.isPopupOpen = false;
        SingleObject<SceneMgr>.instance.isNoBack = false;
        // Tab 1 of the member scene, opened on the rewarded character.
        SingleObject<SceneMgr>.instance.MemeberTapIndex = 1;
        SingleObject<SceneMgr>.instance.MemberCharacterIndex = CharacterIndex;

        SingleObject<SceneMgr>.instance.SetLoadingWindow(true);
        SingleObject<SceneMgr>.instance.isInGameMemeber = true;
        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Member3D);
    }

    /// <summary>
    /// Returns the popup to its unopened state so SetEarlyReward can reuse it, then may queue
    /// follow-up checks and deactivates the popup.
    /// </summary>
    public void OnClickClose()
    {
        SingleObject<SceneMgr>.instance.isPopupOpen = false;
        SingleObject<SceneMgr>.instance.isNoBack = false;
        RSignSp.enabled = true;
        // Puts the sign back at its start position before rewinding both of its tweens.
        RSignSp.transform.localPosition = new Vector3(-40, -36, 0);
        RSignSp.GetComponent<TweenPosition>().ResetToBeginning();
        RSignSp.GetComponent<TweenScale>().enabled = false;
        RSignSp.transform.localScale = Vector3.one;
        RSignSp.GetComponent<TweenScale>().ResetToBeginning();

        OpenLbl.enabled = true;

        OpenCollider.enabled = true;
        OpenCollider.gameObject.SetActive(true);
        LevelUpSp.gameObject.SetActive(false);
        LevelUpSp.transform.localPosition = new Vector3(0, -10, 0);
        LevelUpSp.GetComponent<TweenPosition>().enabled = false;
        LevelUpSp.GetComponent<TweenPosition>().ResetToBeginning();

        CharacterReward.SetActive(false);
        ItemReward.SetActive(false);
        StarGradeReward.SetActive(false);
        NameTagReward.SetActive(false);
        SkillReward.SetActive(false);

        // A pending trainer reward retry runs here only outside the in-game scene.
        if (UserData.instance.isTrainerRewardRetry)
        {
            if (!SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.InGame))
            {
                UserData.instance.TrainnerRewardCheck();
            }
        }
        // Outside the trainer league, a promotion result opens the rank-up popup after this one
        // closes.
        if(!UserData.instance.UserLeagueRanking.league.league_type.Equals(eLEAGUE_TYPE.TRAINER))
        {
            if (UserData.instance.UserLeagueRanking.league.promotion_type.Equals(eLEAGUE_PROMOTION_TYPE.PROMOTION))
            {
                SingleObject<SceneMgr>.instance.ShowRankUpPopup();
            }
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the refund panel with the gold or RCASH icon and the refunded amount. Any other money
    /// type keeps whatever sprite the icon already had.
    /// </summary>
    public void SetRefundReward()
    {
        if (UserData.instance.RefundType.Equals(eMONEY_TYPE.GOLD))
        {
            RewardIconSp.spriteName = "ShopGold00";
        }
        else if (UserData.instance.RefundType.Equals(eMONEY_TYPE.RCASH))
        {
            RewardIconSp.spriteName = "ShopCash00";
        }
        RefundValueLbl.text = UserData.instance.RefundValue.ToString();
        RefundReward.SetActive(true);
    }
}
