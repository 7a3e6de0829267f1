/*
 * Fills one entry of a costume list: the portrait sprite, and either an owned marker or a price
 * with its currency icon. SetCostumeItemData must run before a click, because OnClickItem sends
 * the stored CostumeIndex to MemberMgr to switch the costume.
 */
using UnityEngine;
using GALBENO.PACKET;

public class CostumeItemData : MonoBehaviour {
    public UISprite IconSp;
    public GameObject NotOwned;
    public UISprite CostIconSp;
    public UILabel CostLbl;
    public GameObject Owned;
    
    /// <summary>
    /// Stays -1 until SetCostumeItemData runs.
    /// </summary>
    public int CostumeIndex = -1;

    public void SetCostumeItemData(int idx)
    {
        CostumeIndex = idx;

        // The index is zero-padded to four digits, so idx 7 gives "CharPic0007".
        IconSp.spriteName = string.Format("CharPic{0:D4}", idx);

        if (CharacterUtil.CheckMineCostume(idx))
        {
            Owned.SetActive(true);
            NotOwned.SetActive(false);
        }
        else
        {
            // The price is read from the costume master row whose costume_idx matches idx. This
            // lookup is only made for costumes the player does not own.
            MTB_COSTUME_MST CostumeInfo = MetaData.instance.mMetaCharacterData.meta_costume_list.Find(p => p.costume_idx.Equals(idx));

            // Each listed money type sets its own icon. Any other type leaves the cost icon and
            // label as they were.
            switch (CostumeInfo.cos_nm_get_type)
            {
                case eMONEY_TYPE.GOLD:
                    CostIconSp.spriteName = "CommonIconGold";
                    CostLbl.text = CostumeInfo.cos_nm_get_price.ToString();
                    break;
                case eMONEY_TYPE.RCASH:
                    CostIconSp.spriteName = "CommonIconR";
                    CostLbl.text = CostumeInfo.cos_nm_get_price.ToString();
                    break;
                case eMONEY_TYPE.CASH:
                    CostIconSp.spriteName = string.Empty;
                    CostLbl.text = CostumeInfo.cos_nm_get_price.ToString();
                    break;
            }

            Owned.SetActive(false);
            NotOwned.SetActive(true);
        }
    }

    public void OnClickItem()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);

        // MemberMgr receives whatever index was stored last.
        MemberMgr.instance.ChangeCostume(CostumeIndex);
    }
}
