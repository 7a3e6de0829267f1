/*
 * Shows a confirmation dialog for one of two paid upgrades: a name tag grade-up or a costume star
 * grade-up. Each Set method fills its own info panel and hides the other. It then records the kind
 * in PopupType, shows the object and registers it with SceneMgr as the open popup. OnClickConfirm
 * reads PopupType to call the matching MemberMgr upgrade. OnClickCancel hides the dialog and
 * clears the scene's open-popup flag.
 */
using System;
using GALBENO.PACKET;
using UnityEngine;

public class ConfirmPopup : MonoBehaviour
{
    public enum ConfirmType
    {
        None,
        NameTag,
        StarGrade,
        Max
    }

    public ConfirmPopup.ConfirmType PopupType;

    public GameObject NameTagInfo;

    public UISprite CurNameTagSp;

    public UISprite NextNameTagSp;

    public UILabel CurLevelLbl;

    public UILabel NextLevelLbl;

    public UILabel NameTagValueLbl;

    public GameObject StarGradeInfo;

    public UISprite[] Stars;

    public UILabel CurACMaxLbl;

    public UILabel NextACMaxLbl;

    public UILabel CurACChargeLbl;

    public UILabel NextACChargeLbl;

    public UILabel StarGradeValueLbl;

    private void Start()
    {
        base.gameObject.SetActive(false);
    }

    public void SetNameTagPopup(int characteridx, int nametaggrade, int cashvalue)
    {
        this.PopupType = ConfirmPopup.ConfirmType.NameTag;
        // Sprite names use the grade minus one for the current tag and the grade for the next,
        // padded to two digits. The labels instead show the grade and grade plus one. For example,
        // grade 3 gives CharNameTag02 and CharNameTag03, labelled 3 and 4.
        this.CurNameTagSp.spriteName = string.Format("CharNameTag{0:D2}", nametaggrade - 1);
        this.NextNameTagSp.spriteName = string.Format("CharNameTag{0:D2}", nametaggrade);
        this.CurLevelLbl.text = nametaggrade.ToString();
        this.NextLevelLbl.text = (nametaggrade + 1).ToString();
        // The pattern adds group separators and keeps at least one digit, so 12500 becomes
        // "12,500" and 0 becomes "0".
        this.NameTagValueLbl.text = string.Format("{0:#,###0}", cashvalue);
        this.NameTagInfo.SetActive(true);
        this.StarGradeInfo.SetActive(false);
        base.gameObject.SetActive(true);
        SingleObject<SceneMgr>.instance.isPopupOpen = true;
        SingleObject<SceneMgr>.instance.CurPopup = base.gameObject;
    }

    public void SetStarGradePopup(int costumeidx, int stargrade, int cashvalue)
    {
        this.PopupType = ConfirmPopup.ConfirmType.StarGrade;
        // There are five star slots. For stargrade 2, slots 0 and 1 are solid, slot 2 shows with
        // its alpha tween running, and slots 3 and 4 are hidden.
        for (int i = 0; i < 5; i++)
        {
            if (i < stargrade)
            {
                this.Stars[i].gameObject.SetActive(true);
                // The tween is turned off and alpha forced to 1 so a star that was animating in an
                // earlier opening does not stay partly faded.
                this.Stars[i].GetComponent<TweenAlpha>().enabled = false;
                this.Stars[i].alpha = 1f;
            }
            else if (i == stargrade)
            {
                this.Stars[i].gameObject.SetActive(true);
                this.Stars[i].GetComponent<TweenAlpha>().enabled = true;
            }
            else
            {
                this.Stars[i].gameObject.SetActive(false);
            }
        }
        PacketCostume curCostume = CharacterUtil.GetCostumeInfo(costumeidx);
        // These rows are matched on the costume's star_grade read from CharacterUtil, not on the
        // stargrade argument. The next-level rows use that grade plus one.
        this.CurACMaxLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find((MTB_STAT_MST p) => p.cos_idx.Equals(costumeidx) && p.star_grade.Equals(curCostume.star_grade)).star_action.ToString();
        this.NextACMaxLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find((MTB_STAT_MST p) => p.cos_idx.Equals(costumeidx) && p.star_grade.Equals(curCostume.star_grade + 1)).star_action.ToString();
        this.CurACChargeLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find((MTB_STAT_MST p) => p.cos_idx.Equals(costumeidx) && p.star_grade.Equals(curCostume.star_grade)).star_recharge.ToString();
        this.NextACChargeLbl.text = MetaData.instance.mMetaCharacterData.meta_stat_list.Find((MTB_STAT_MST p) => p.cos_idx.Equals(costumeidx) && p.star_grade.Equals(curCostume.star_grade + 1)).star_recharge.ToString();
        this.StarGradeValueLbl.text = string.Format("{0:#,###0}", cashvalue);
        this.NameTagInfo.SetActive(false);
        this.StarGradeInfo.SetActive(true);
        base.gameObject.SetActive(true);
        SingleObject<SceneMgr>.instance.isPopupOpen = true;
        SingleObject<SceneMgr>.instance.CurPopup = base.gameObject;
    }

    public void OnClickCancel()
    {
        base.gameObject.SetActive(false);
        SingleObject<SceneMgr>.instance.isPopupOpen = false;
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, base.transform.position, 0f);
    }

    public void OnClickConfirm()
    {
        // With None or Max, the click does nothing.
        if (this.PopupType.Equals(ConfirmPopup.ConfirmType.NameTag))
        {
            MemberMgr.instance.NameGradeUp();
        }
        else if (this.PopupType.Equals(ConfirmPopup.ConfirmType.StarGrade))
        {
            MemberMgr.instance.StarGradeUp();
        }
    }
}
