/*
 * Builds and drives one row of an in-game item list: it shows a store product's icon, name,
 * description, price and the owned count, plus an on/off switch that marks the item for use in the
 * current mode. SetInGameItemData fills the row from the product record and the cached meta and
 * user data, and it re-applies any selection remembered in UserData for the Main3D or Infinity3D
 * scene. OnClickCehck toggles the switch and adds or removes the item in the active scene
 * manager's UseItemList and InGameItems. OnClickBuyItem checks currency and the holding cap, then
 * sends a purchase request. Its callback records the buy and refreshes the price and count labels
 * through SetItemInfo.
 */
using UnityEngine;
using GALBENO.PACKET;

public class InGameItemData
    : MonoBehaviour
{
    /// <summary>
    /// None shows the switch as Off and Select shows it as On; SetInGameItemData reads this state
    /// and OnClickCehck flips it.
    /// </summary>
    public enum ItemSelectState
    { 
        None = 0,
        Select,
        MAX
    }

    public UISprite IconSp;
    public UISprite BackgroundSp;
    public UILabel NameLbl;
    public UILabel DesLbl;
    public GameObject BuyButton;
    public UISprite CostTypeSp;
    public UILabel CostLbl;
    public GameObject HavaCount;
    public UILabel CountLbl;
    public UISprite OnSp;
    public UILabel SwitchLbl;
	public GameObject SwitchRound;
    public UISprite RunCheckSp;
    public UISprite BattleCheckSp;
    /// <summary>
    /// This state is kept between refreshes, so a row that was switched on keeps its On visuals
    /// when SetInGameItemData runs again, provided the item is still owned.
    /// </summary>
    public ItemSelectState State = ItemSelectState.None;
    private bool isHave = false;
    private bool isMissionItem = false;
    private bool isRunItem = false;

    /// <summary>
    /// These are local positions for the switch knob, mirrored around the centre: -35 on x is Off
    /// and +35 is On.
    /// </summary>
    private Vector3 OffPos = new Vector3(-35,0,0);
    private Vector3 OnPos = new Vector3(35,0,0);

    /// <summary>
    /// The product row from the last SetInGameItemData call; OnEnable and the buy flow reuse it.
    /// </summary>
    private MTB_PRODUCT_MST ItemStoreInfo = new MTB_PRODUCT_MST();
    private MTB_ITEM_MST ItemInfo = new MTB_ITEM_MST();

    /// <summary>
    /// A value of -1 means SetInGameItemData has not run yet; after that it holds the row index
    /// that was passed in.
    /// </summary>
    private int CountNumber = -1;

    private void OnEnable()
    {
        // Re-enabling the row redraws it from the stored product and index, so counts bought or
        // used elsewhere show up; before the first setup there is nothing to redraw.
        if (CountNumber == -1)
            return;

        SetInGameItemData(ItemStoreInfo, CountNumber);
    }

    public void SetInGameItemData(MTB_PRODUCT_MST res, int Count)
    {
        ItemStoreInfo = res;
        CountNumber = Count;

        // Every later lookup in this class, in user items, mission and unlimit meta, and the scene
        // manager lists, is keyed on the item_idx found here.
        ItemInfo = MetaData.instance.mMetaStoreData.meta_item_data_list.Find(p => p.item_idx.Equals(ItemStoreInfo.item_idx));

        // Rows alternate backgrounds by parity, for example Count 4 gives ShopList00 and Count 7
        // gives ShopList01.
        if ((Count % 2).Equals(0))
        {
            BackgroundSp.spriteName = "ShopList00";
        }
        else
        { 
            BackgroundSp.spriteName = "ShopList01";
        } 

        IconSp.spriteName = ResourceUtil.GetResourceName(ItemStoreInfo.product_image);
        NameLbl.text = StringUtil.GetString(ItemInfo.item_name_pack_v);

        // The localized explanation is used as a format string, and item_value_1 fills its {0}
        // placeholder.
        DesLbl.text = string.Format(StringUtil.GetString(ItemInfo.item_explain_pack_v), ItemInfo.item_value_1);
        // List.Find returns the default value when no entry matches, so the Contains check below
        // confirms that a real owned entry was found before cnt is read.
        PacketReward_Item HaveItemInfo = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(ItemInfo.item_idx));

        switch (ItemStoreInfo.product_buy_type)
        { 
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.GOLD:
                CostTypeSp.spriteName = "CommonIconGold";
                break;
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.RCG:
                CostTypeSp.spriteName = "CommonIconR";
                break;
        }

        // The custom format adds group separators, so an amount of 12500 shows as 12,500 and 0
        // shows as 0.
        CostLbl.text = string.Format("{0:#,###0}", ItemStoreInfo.product_buy_amount);
        if (UserData.instance.UserInfo.user.item_list.Contains(HaveItemInfo) &&
            HaveItemInfo.cnt > 0)
        {
            // The text is the localized string 164 followed by the count, for example "<text 164>
            // : 3".
            CountLbl.text = string.Format(StringUtil.GetString(164) + " : {0}", HaveItemInfo.cnt);
            isHave = true;
        }
        else
        {
            CountLbl.text = string.Format(StringUtil.GetString(164) + " : {0}", 0);
            isHave = false;
        }

        // With State None the switch is forced Off. With Select it is redrawn On only while the
        // user still holds at least one; if not, the switch visuals are left as they were.
        if (State.Equals(ItemSelectState.None))
        {
            OnSp.enabled = false;
			SwitchRound.transform.localPosition = OffPos;
            SwitchLbl.text = "Off";
        }
        else
        {
            PacketReward_Item UseItemInfo = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(ItemInfo.item_idx));

            if (UserData.instance.UserInfo.user.item_list.Contains(UseItemInfo) &&
                UseItemInfo.cnt > 0)
            {
                OnSp.enabled = true;
                SwitchRound.transform.localPosition = OnPos;
                SwitchLbl.text = "On";
            }
        }

        // The item counts as a mission item when it appears in the mission instance meta list.
        MTB_MISSION_INSTANCE_MST MissionItemInfo = MetaData.instance.mMetaMissionData.meta_mission_instance_list.Find(p => p.item_idx.Equals(ItemInfo.item_idx));
        if (MetaData.instance.mMetaMissionData.meta_mission_instance_list.Contains(MissionItemInfo))
        {
            isMissionItem = true;
        }

        // The item counts as a run item when it appears in the unlimit instance meta list.
        MTB_UNLIMIT_INSTANCE_MST UnlimitItemInfo = MetaData.instance.mMetaUnlimitData.meta_unlimit_instance_list.Find(p => p.item_idx.Equals(ItemInfo.item_idx));
        if (MetaData.instance.mMetaUnlimitData.meta_unlimit_instance_list.Contains(UnlimitItemInfo))
        {
            isRunItem = true;
        }

        // Both flags hide both check sprites. Run-only shows BattleCheckSp and mission-only shows
        // RunCheckSp. With neither flag set, the sprites keep their current state.
        if (isRunItem && isMissionItem)
        {
            RunCheckSp.enabled = false;
            BattleCheckSp.enabled = false;
        }
        else if (isRunItem && !isMissionItem)
        {
            RunCheckSp.enabled = false;
            BattleCheckSp.enabled = true;
        }
        else if (!isRunItem && isMissionItem)
        {
            RunCheckSp.enabled = true;
            BattleCheckSp.enabled = false;
        }

        // This step restores a selection remembered for the current mode. An item in the
        // remembered list that is still owned is switched on through OnClickCehck, which also
        // registers it with the scene manager. If it is no longer owned, it is dropped from the
        // list.
        if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Main3D))
        {
            if (State.Equals(ItemSelectState.None))
            {
                // The check applies only while the switch is Off, so a row that is already On is
                // not toggled back off by OnClickCehck.
                if (UserData.instance.MissionUseItemList.Contains(ItemInfo.item_idx))
                {
                    PacketReward_Item HaveItemInfoCount = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(ItemInfo.item_idx));
                    if (UserData.instance.UserInfo.user.item_list.Contains(HaveItemInfoCount) &&
                        HaveItemInfoCount.cnt > 0)
                    {
                        OnClickCehck();
                    }
                    else
                    {
                        UserData.instance.MissionUseItemList.Remove(ItemInfo.item_idx);
                    }
                }
                else
                {
                    // Removing an item that is absent from the list is a no-op on List, so this
                    // branch leaves the list unchanged.
                    UserData.instance.MissionUseItemList.Remove(ItemInfo.item_idx);
                }
            }
        }
        else if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Infinity3D))
        {
            // This branch is the same restore for Infinity3D, using RunUseItemList and InfinityMgr
            // in place of the mission list and MainMgr.
            if (State.Equals(ItemSelectState.None))
            {
                if (UserData.instance.RunUseItemList.Contains(ItemInfo.item_idx))
                {
                    PacketReward_Item HaveItemInfoCount = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(ItemInfo.item_idx));
                    if (UserData.instance.UserInfo.user.item_list.Contains(HaveItemInfoCount) &&
                        HaveItemInfoCount.cnt > 0)
                    {
                        OnClickCehck();
                    }
                    else
                    {
                        UserData.instance.RunUseItemList.Remove(ItemInfo.item_idx);
                    }
                }
                else
                {
                    UserData.instance.RunUseItemList.Remove(ItemInfo.item_idx);
                }
            }
        }
    }

    /// <summary>
    /// Purchase goes through three gates in order: enough currency of the product's buy type, then
    /// the holding cap, then the server request. Each failed gate shows a popup and returns before
    /// the loading circle appears.
    /// </summary>
    public void OnClickBuyItem()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, this.transform.position);

        switch (ItemStoreInfo.product_buy_type)
        {
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.GOLD:
                if (UserData.instance.UserInfo.user.money.gold_qty < ItemStoreInfo.product_buy_amount)
                {
                    // The popup's confirm callback sends the player to the gold purchase screen
                    // through GoShopGold.
                    MsgPopupWindow.instance.Open(GoShopGold, null, StringUtil.GetString(1007), (int)E_POPUP_BTN_CASE.TWO);
                    return;
                }
                break;
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.RCG:
                if (UserData.instance.UserInfo.user.money.rcash_qty < ItemStoreInfo.product_buy_amount)
                {
                    MsgPopupWindow.instance.Open(GoShopRCash, null, StringUtil.GetString(1006), (int)E_POPUP_BTN_CASE.TWO);
                    return;
                }
                break;
        }

        PacketReward_Item HaveItemInfo = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(ItemInfo.item_idx));
        // The request is refused when the owned count equals item_have_max from the system meta.
        if(UserData.instance.UserInfo.user.item_list.Contains(HaveItemInfo) &&
            HaveItemInfo.cnt == MetaData.instance.mMetaSystemData.meta_game_mgr.item_have_max)
        {
            AlarmWindow.instance.Open(StringUtil.GetString(1013));
            return;
        }


        LoadingCircle.instance.Show();

        // The route depends on the scene: Main3D reports a mission item buy, and any other scene
        // reports an unlimit item buy.
        eUSE_ROUTE RouteInfo = eUSE_ROUTE.NONE;
        if(SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Main3D))
        {
            RouteInfo = eUSE_ROUTE.MISSION_ITEM_BUY;
        }
        else
        {
            RouteInfo = eUSE_ROUTE.UNLIMIT_ITEM_BUY;
        }


        // BuyItemOnStoreProcess runs only when NetManager invokes the passed action, so no user
        // data or labels change here.
        NetManager.Instance.netproto.BuyItemOnStoreReq(ItemStoreInfo.product_idx, string.Empty, string.Empty,
                                                RouteInfo, gameObject,
                                                new System.Action(() =>
                                                {
                                                    BuyItemOnStoreProcess();
                                                }));
    }

    public void BuyItemOnStoreProcess()
    {
        // The guard keeps each item in ShopBuyItemList at most once. InstanceItemData reads that
        // list to pre-select bought items.
        if (!UserData.instance.ShopBuyItemList.Contains(ItemInfo.item_idx))
        {
            UserData.instance.ShopBuyItemList.Add(ItemInfo.item_idx);
        }

        // Only the price and count labels are refreshed here; the switch state is left alone.
        SetItemInfo();
        AlarmWindow.instance.Open(StringUtil.GetString(1009));
    }

    /// <summary>
    /// This method toggles the row between None and Select. Turning On requires at least one owned;
    /// if none is owned it shows string 1014 and the state is unchanged. In scenes other than
    /// Main3D and Infinity3D, only the row visuals change.
    /// </summary>
    public void OnClickCehck()
    {
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, this.transform.position);

        if (State.Equals(ItemSelectState.None))
        {
            PacketReward_Item HaveItemInfo = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(ItemInfo.item_idx));
            if (UserData.instance.UserInfo.user.item_list.Contains(HaveItemInfo) &&
                HaveItemInfo.cnt > 0)
            {
                State = ItemSelectState.Select;
                OnSp.enabled = true;
				SwitchRound.transform.localPosition = OnPos;
                SwitchLbl.text = "On";

                if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Main3D))
                {
                    // UseItemList receives item_idx, and the matching InGameItems entry, indexed
                    // by item_idx, is activated. The Off branch reverses both steps.
                    MainMgr.instance.UseItemList.Add(ItemInfo.item_idx);
                    MainMgr.instance.InGameItems[ItemInfo.item_idx].gameObject.SetActive(true);
                }
                else if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Infinity3D))
                {
                    InfinityMgr.instance.UseItemList.Add(ItemInfo.item_idx);
                    InfinityMgr.instance.InGameItems[ItemInfo.item_idx].gameObject.SetActive(true);
                }
            }
            else
            {
                AlarmWindow.instance.Open(StringUtil.GetString(1014));
            }
        }
        else
        {
            State = ItemSelectState.None;
            OnSp.enabled = false;
			SwitchRound.transform.localPosition = OffPos;
            SwitchLbl.text = "Off";

            if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Main3D))
            {
                MainMgr.instance.UseItemList.Remove(ItemInfo.item_idx);
                MainMgr.instance.InGameItems[ItemInfo.item_idx].gameObject.SetActive(false);
            }
            else if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Infinity3D))
            {
                InfinityMgr.instance.UseItemList.Remove(ItemInfo.item_idx);
                InfinityMgr.instance.InGameItems[ItemInfo.item_idx].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Redraws the cost icon, the price and the owned count the same way SetInGameItemData does,
    /// without touching the selection or check sprites.
    /// </summary>
    private void SetItemInfo()
    {
        PacketReward_Item HaveItemInfo = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(ItemInfo.item_idx));

        switch (ItemStoreInfo.product_buy_type)
        {
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.GOLD:
                CostTypeSp.spriteName = "CommonIconGold";
                break;
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.RCG:
                CostTypeSp.spriteName = "CommonIconR";
                break;
        }

        CostLbl.text = string.Format("{0:#,###0}", ItemStoreInfo.product_buy_amount);
        if (UserData.instance.UserInfo.user.item_list.Contains(HaveItemInfo) &&
            HaveItemInfo.cnt > 0)
        {
            CountLbl.text = string.Format(StringUtil.GetString(164) + " : {0}", HaveItemInfo.cnt);
            isHave = true;
        }
        else
        {
            CountLbl.text = string.Format(StringUtil.GetString(164) + " : {0}", 0);
            isHave = false;
        }
    }

    /// <summary>
    /// This is the confirm callback of the not-enough-gold popup opened in OnClickBuyItem.
    /// </summary>
    public void GoShopGold()
    {
        GoodsMgr.instance.OnClickBuyGold();
    }

    /// <summary>
    /// This is the confirm callback of the not-enough-RCG popup opened in OnClickBuyItem.
    /// </summary>
    public void GoShopRCash()
    {
        GoodsMgr.instance.OnClickBuyR();
    }
}
