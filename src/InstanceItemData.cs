/*
 * Shows one item icon with a check mark for the Main3D or Infinity3D scene. It lets the player
 * mark the item, chosen by Index, for use, or jump to the shop when none is owned. Awake runs
 * SetInstanceItemData, which picks the state from ownership, the mode's remembered use list and
 * ShopBuyItemList. OnEnable runs SetItemState, which pre-selects shop-bought items and dims or
 * resets unowned ones. OnClickItem steps through the states Zero, NonSelect and Select. The Select
 * and NonSelect steps add or remove Index in the active scene manager's UseItemList.
 */
using UnityEngine;
using GALBENO.PACKET;

public class InstanceItemData
    : MonoBehaviour
{
    public UISprite ItemIconSp;
    public UISprite CheckSp;

    /// <summary>
    /// Zero means none owned, so a tap opens the shop. NonSelect means owned but unmarked. Select
    /// means marked for use.
    /// </summary>
    public InstanceState State = InstanceState.Zero;
    private MTB_ITEM_MST ItemInfo = new MTB_ITEM_MST();
    /// <summary>
    /// Index is the item_idx that the meta item is looked up by, and the same value goes into the
    /// scene manager's UseItemList.
    /// </summary>
    public int Index = -1;

    private void Awake()
    {
        SetInstanceItemData();
    }

    /// <summary>
    /// The first block reads ItemInfo from the previous lookup, since ItemInfo is only refreshed
    /// further down. An item bought in the shop is forced to Select and its Index is added to
    /// UseItemList if missing. Ownership is then rechecked, and an unowned item is dimmed and reset
    /// to Zero.
    /// </summary>
    private void SetItemState()
    {
        if (UserData.instance.ShopBuyItemList.Contains(ItemInfo.item_idx))
        {
            if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Main3D))
            {
                State = InstanceState.Select;
                CheckSp.enabled = true;
                // ItemInfo was found by matching item_idx to Index, so checking item_idx and
                // adding Index refer to the same value.
                if (!MainMgr.instance.UseItemList.Contains(ItemInfo.item_idx))
                {
                    MainMgr.instance.UseItemList.Add(Index);
                }
            }
            else if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Infinity3D))
            {
                State = InstanceState.Select;
                CheckSp.enabled = true;
                if (!InfinityMgr.instance.UseItemList.Contains(ItemInfo.item_idx))
                {
                    InfinityMgr.instance.UseItemList.Add(Index);
                }
            }
        }

        ItemInfo = MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(Index));
        PacketReward_Item itemData = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(ItemInfo.item_idx));
        if (UserData.instance.UserInfo.user.item_list.Contains(itemData) &&
            itemData.cnt > 0)
        {
            if (ItemInfo.item_idx == 4)
            {
                Debug.Log("ZZZZZZZZZ");
            }
            ItemIconSp.alpha = 1.0f;
        }
        else
        {
            if (ItemInfo.item_idx == 4)
            {
                Debug.Log("ZZZZZZZZZ");
            }
            // A 0.4 alpha marks the icon as unavailable, and the item falls back to Zero whatever
            // the first block set.
            ItemIconSp.alpha = 0.4f;
            State = InstanceState.Zero;
            CheckSp.enabled = false;
        }
    }

    /// <summary>
    /// Unity calls Awake before OnEnable on first activation, so ItemInfo is already set from
    /// SetInstanceItemData when this first runs.
    /// </summary>
    private void OnEnable()
    {
        SetItemState();
    }

    public void SetInstanceItemData()
    {
        ItemInfo = MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(Index));
        PacketReward_Item itemData = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(ItemInfo.item_idx));

        if (UserData.instance.UserInfo.user.item_list.Contains(itemData) &&
            itemData.cnt > 0)
        {
            ItemIconSp.alpha = 1.0f;

            if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Main3D))
            { 
                // The starting mark comes from the remembered mission list, and a shop purchase
                // below overrides it to Select.
                if (UserData.instance.MissionUseItemList.Contains(ItemInfo.item_idx))
                {
                    State = InstanceState.Select;
                    CheckSp.enabled = true;
                }
                else
                {
                    State = InstanceState.NonSelect;
                    CheckSp.enabled = false;
                }

                if (UserData.instance.ShopBuyItemList.Contains(ItemInfo.item_idx))
                {
                    State = InstanceState.Select;
                    CheckSp.enabled = true;
                }
            }
            else if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Infinity3D))
            {
                if (UserData.instance.RunUseItemList.Contains(ItemInfo.item_idx))
                {
                    State = InstanceState.Select;
                    CheckSp.enabled = true;
                }
                else
                {
                    State = InstanceState.NonSelect;
                    CheckSp.enabled = false;
                }

                if (UserData.instance.ShopBuyItemList.Contains(ItemInfo.item_idx))
                {
                    State = InstanceState.Select;
                    CheckSp.enabled = true;
                }
            }
        }
        else
        {
            // Without at least one owned, the icon is dimmed and State is Zero, so a tap opens the
            // shop.
            ItemIconSp.alpha = 0.4f;
            State = InstanceState.Zero;
            CheckSp.enabled = false;
        }
    }

    public void OnClickItem()
    {
        switch (State)
        { 
            case InstanceState.Zero:
                SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, this.transform.position);
                // TapIdx is set before the scene change so the shop opens on that tab.
                GoodsMgr.instance.TapIdx = 4;
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Shop3D);
                break;
            case InstanceState.NonSelect:
                if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Main3D))
                {
                    State = InstanceState.Select;
                    CheckSp.enabled = true;
                    MainMgr.instance.UseItemList.Add(Index);
                }
                else if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Infinity3D))
                {
                    State = InstanceState.Select;
                    CheckSp.enabled = true;
                    InfinityMgr.instance.UseItemList.Add(Index);
                }
                break;
            case InstanceState.Select:
                if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Main3D))
                {
                    State = InstanceState.NonSelect;
                    CheckSp.enabled = false;
                    // Deselecting also removes the item from ShopBuyItemList below, so
                    // SetItemState will not force it back to Select on the next enable.
                    MainMgr.instance.UseItemList.Remove(Index);
                }
                else if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Infinity3D))
                {
                    State = InstanceState.NonSelect;
                    CheckSp.enabled = false;
                    InfinityMgr.instance.UseItemList.Remove(Index);
                }

                if (UserData.instance.ShopBuyItemList.Contains(ItemInfo.item_idx))
                {
                    UserData.instance.ShopBuyItemList.Remove(ItemInfo.item_idx);
                }
                break;
        }
    } 
}
