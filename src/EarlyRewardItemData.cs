/*
 * Fills a reward slot. It looks up the item's metadata by index for its localized name and builds
 * the icon name from the index padded to two digits. For example, index 7 gives "InstanceItem07"
 * and count 3 shows "x3".
 */
using GALBENO.PACKET;
using UnityEngine;

public class EarlyRewardItemData : MonoBehaviour
{
    public UISprite IconSp;
    public UILabel NameLbl;
    public UILabel CountLbl;

    public EarlyRewardItemData()
    {
    }
	
	public void SetEarlyRewardItemData(int itemidx, int count)
    {
        MTB_ITEM_MST itemInfo = MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p=>p.item_idx.Equals(itemidx));

        IconSp.spriteName = "InstanceItem" + string.Format("{0:D2}", itemidx);
        NameLbl.text = StringUtil.GetString(itemInfo.item_name_pack_v);
        CountLbl.text = string.Format("x{0}", count);
    }


}
