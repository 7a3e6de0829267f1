/*
 * Shows a popup for a costume's name-tag grade change. Awake hides it at load.
 * NameGradeUpPopupInit fills the costume name, a background sprite chosen by the current grade,
 * and the tag_life values of the previous and current grade, then registers with SceneMgr and
 * shows itself. CloseNameGradeUpPopup hides it again.
 */
using UnityEngine;
using GALBENO.PACKET;
using System;

public class NameGradeUpPopup : MonoBehaviour
{
    public UISprite NameBackgroundSp;
    public UILabel NameLbl;
    public UILabel PreNameGradeLbl;
    public UILabel CurNameGradeLbl;
    public GEAnim Popup;

    void Awake()
    {
        Popup.MoveOut();
        gameObject.SetActive(false);
    }

    public void NameGradeUpPopupInit(int costumeid)
    {
        NameLbl.text = CharacterUtil.GetCostumeName(costumeid);

        int charid = CharacterUtil.GetCharacterIndex(costumeid);
        int NameGrade = CharacterUtil.GetCharacterInfo(costumeid).nametag_grade;

        // 각 캐릭터의 네임태그 배경설정
        switch (NameGrade)
        {
            // Each ENAMETAG grade maps to one sprite; any other grade keeps the sprite left by an
            // earlier call.
            case (int)ENAMETAG.ONE:
                NameBackgroundSp.spriteName = "CharNameTag00";
                break;

            case (int)ENAMETAG.TWO:
                NameBackgroundSp.spriteName = "CharNameTag01";
                break;

            case (int)ENAMETAG.THREE:
                NameBackgroundSp.spriteName = "CharNameTag02";
                break;

            case (int)ENAMETAG.FOUR:
                NameBackgroundSp.spriteName = "CharNameTag03";
                break;
        }

        // The previous value comes from the entry for NameGrade - 1. For grade 3, this line shows
        // grade 2's tag_life and the next line shows grade 3's; Find takes the first entry with
        // that grade.
        PreNameGradeLbl.text = MetaData.instance.mMetaCharacterData.meta_nametag_list.Find(p => p.tag_grade.Equals(NameGrade - 1)).tag_life.ToString();
        CurNameGradeLbl.text = MetaData.instance.mMetaCharacterData.meta_nametag_list.Find(p => p.tag_grade.Equals(NameGrade)).tag_life.ToString();

        SceneMgr.instance.isPopupOpen = true;
        SceneMgr.instance.CurPopup = gameObject;
        gameObject.SetActive(true);
        Popup.MoveIn();
    }

    public void CloseNameGradeUpPopup()
    {
        Popup.MoveOut();
        gameObject.SetActive(false);
    }
}
