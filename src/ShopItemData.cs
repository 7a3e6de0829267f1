/*
 * Fills one row of the general shop list from a product record and handles its buy button.
 * SetShopItemData stores the record and the Count, and OnEnable redraws from them once they are
 * set. For gold or R products it shows a currency icon and the record's amount; for in-app
 * products it shows a GlobalData price and, for most of them, a bonus tag. OnClickBuy branches on
 * the stored product's kind. One branch checks a balance and opens ShopMgr's confirm popup, one
 * reserves an in-app purchase that ReserveInAppProcess completes, and one checks limits before
 * sending a store purchase request. GoShopRCash and GoShopGold switch the shop tab.
 */
using UnityEngine;
using GALBENO.PACKET;
using DG.Tweening;

public class ShopItemData : MonoBehaviour
{
    
    public UISprite ItemIconSp;
    public UISprite BackgroundSp;
    public UISprite SaleSp;
    public UILabel NameLbl;
    public UILabel DesLbl;
    
    public UISprite TypeIconSp;
    public UILabel CostLbl;
    public GameObject DC;
    public UILabel DCLbl;

    

    private MTB_PRODUCT_MST ProductInfo;

    //@ Current Number of Asset Item.
    private int CountNumber = -1;

    void OnEnable()
    {
        if (CountNumber == -1)
        {
            return;
        }

        SetShopItemData(ProductInfo, CountNumber);
    }

    public void SetShopItemData(MTB_PRODUCT_MST res, int Count)
    {
        ItemIconSp.spriteName = ResourceUtil.GetResourceName(res.product_image);
        ProductInfo = res;
        CountNumber = Count;
        // Alternates the background by parity: even counts use ShopList00 and odd counts use
        // ShopList01.
        if (Count % 2 == 0)
        {
            BackgroundSp.spriteName = "ShopList00";
        }
        else
        {
            BackgroundSp.spriteName = "ShopList01";
        }

        SaleSp.enabled = false;

        // The buy type decides how the price is drawn. Gold and R types show their icon and shift
        // the label 15 units right beside it. The amount uses thousands grouping, so 12500 shows
        // as 12,500 in a comma-separator culture and 0 shows as 0.
        switch (res.product_buy_type)
        {
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.GOLD:
                TypeIconSp.spriteName = "CommonIconGold";
                TypeIconSp.enabled = true;
                CostLbl.transform.localPosition = new Vector3(15f, 0f, 0f);
                CostLbl.text = string.Format("{0:#,###0}", res.product_buy_amount);
                DC.SetActive(false);
                break;
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.RCG:
                TypeIconSp.spriteName = "CommonIconR";
                TypeIconSp.enabled = true;
                CostLbl.transform.localPosition = new Vector3(15f, 0f, 0f);
                CostLbl.text = string.Format("{0:#,###0}", res.product_buy_amount);
                DC.SetActive(false);
                break;
            // In-app products hide the icon, put the label back at the origin and take their price
            // from GlobalData by product index. Indexes outside 100 to 106 leave CostLbl and the
            // DC tag as they were.
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.INAPP:
                TypeIconSp.enabled = false;
                CostLbl.transform.localPosition = new Vector3(0f, 0f, 0f);
                switch (res.product_idx)
                {
                    // Index 100 hides the bonus tag, while 101 to 106 show it.
                    case 100:                        
                        CostLbl.text = string.Format("{0}", GlobalData.instance.rcash_001_cost);
                        DC.SetActive(false);
                        break;
                    case 101:
                        CostLbl.text = string.Format("{0}", GlobalData.instance.rcash_002_cost);
                        DC.SetActive(true);
                        // The tag reads +N% followed by local string 183, with N taken from
                        // cospack_default; a value of 10 gives +10% and then that string.
                        DCLbl.text = string.Format("+{0}%" + StringUtil.GetString(183), res.cospack_default);
                        break;
                    case 102:
                        CostLbl.text = string.Format("{0}", GlobalData.instance.rcash_003_cost);
                        DC.SetActive(true);
                        DCLbl.text = string.Format("+{0}%" + StringUtil.GetString(183), res.cospack_default);
                        break;
                    case 103:
                        CostLbl.text = string.Format("{0}", GlobalData.instance.rcash_004_cost);
                        DC.SetActive(true);
                        DCLbl.text = string.Format("+{0}%" + StringUtil.GetString(183), res.cospack_default);
                        break;
                    case 104:
                        CostLbl.text = string.Format("{0}", GlobalData.instance.rcash_005_cost);
                        DC.SetActive(true);
                        DCLbl.text = string.Format("+{0}%" + StringUtil.GetString(183), res.cospack_default);
                        break;
                    case 105:
                        CostLbl.text = string.Format("{0}", GlobalData.instance.rcash_006_cost);
                        DC.SetActive(true);
                        DCLbl.text = string.Format("+{0}%" + StringUtil.GetString(183), res.cospack_default);
                        break;
                    case 106:
                        CostLbl.text = string.Format("{0}", GlobalData.instance.rcash_007_cost);
                        DC.SetActive(true);
                        DCLbl.text = string.Format("+{0}%" + StringUtil.GetString(183), res.cospack_default);
                        break;
                        
                }
                break;

        }
       
        // Only Item kind sets the name and description. Here item_value_1 is formatted with
        // thousands separators before it fills the localized template, so 5000 goes in as 5,000.
        switch (res.product_kind)
        {
            case (int)ShopTypeLBL.Item:
                NameLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[MetaData.instance.mMetaStoreData.meta_item_data_list.Find(x => x.item_idx.Equals(res.item_idx)).item_name_pack_v].string_value, (string.Format("{0:#,###0}", MetaData.instance.mMetaStoreData.meta_item_data_list.Find(x => x.item_idx.Equals(res.item_idx)).item_value_1)));
                DesLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[MetaData.instance.mMetaStoreData.meta_item_data_list.Find(x => x.item_idx.Equals(res.item_idx)).item_explain_pack_v].string_value, (string.Format("{0:#,###0}", MetaData.instance.mMetaStoreData.meta_item_data_list.Find(x => x.item_idx.Equals(res.item_idx)).item_value_1)));
                break;
        }
    }
    public void ReserveInAppProcess()
    {
        // Maps product indexes 100 to 106 to rcash_001 to rcash_007 for ShopMgr; any other index
        // starts nothing.
        switch (ProductInfo.product_idx)
        {
            case 100:
        
                ShopMgr.instance.BuyInApp("rcash_001");
                break;
            case 101:
                ShopMgr.instance.BuyInApp("rcash_002");
                break;
            case 102:
                ShopMgr.instance.BuyInApp("rcash_003");
                break;
            case 103:
                ShopMgr.instance.BuyInApp("rcash_004");
                break;
            case 104:
                ShopMgr.instance.BuyInApp("rcash_005");
                break;
            case 105:
                ShopMgr.instance.BuyInApp("rcash_006");
                break;
            case 106:
                ShopMgr.instance.BuyInApp("rcash_007");
                break;


        }
    }
    public void OnClickBuy()
    {
        // The click sound plays before any check, so it is heard even when the purchase is turned
        // down.
        SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position, 0);
        switch (ProductInfo.product_kind)
        {
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.GOLD:
                // If rcash_qty is below the product amount, a two-button popup offers GoShopRCash
                // and the method returns. Otherwise ShopMgr opens its confirm popup for this
                // product, passing this row's GameObject.
                if (UserData.instance.UserInfo.user.money.rcash_qty < ProductInfo.product_buy_amount)
                {
                    MsgPopupWindow.instance.Open(delegate () { GoShopRCash(); }, null, StringUtil.GetString(1006), (int)E_POPUP_BTN_CASE.TWO);
                    return;
                }

                ShopMgr.instance.ShowConfirmPopup(ProductInfo, gameObject);
                break;
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.RCG:
                // Stores the product as BoughtItem and tags the request as Cash before reserving.
                // ReserveInAppProcess is passed as the callback that turns the product index into
                // a store id.
                UserData.instance.BoughtItem = ProductInfo.product_idx;

                LoadingCircle.instance.Show();

                NetManager.Instance.netproto.ShopItem = ShopItemType.Cash;
                NetManager.Instance.netproto.ReserveInAppReq(UserData.instance.BoughtItem, gameObject,
                                                                 delegate ()
                                                                 {
                                                                     ReserveInAppProcess();
                                                                 });
                break;
            case (int)BH.ConstDefine.PRODUCT_BUYTYPE.INAPP:
                // The checks run in order. A count of 100 or more shows message 1026 first. A
                // gold_qty below the amount then offers GoShopGold. When both apply, only the
                // count message appears.
                if (UserData.instance.UserInfo.user.money.rshoes.cnt >= 100)
                {
                    AlarmWindow.instance.Open(StringUtil.GetString(1026));
                    return;
                }

                if (UserData.instance.UserInfo.user.money.gold_qty < ProductInfo.product_buy_amount)
                {
                    MsgPopupWindow.instance.Open(delegate () { GoShopGold(); }, null, StringUtil.GetString(1007), (int)E_POPUP_BTN_CASE.TWO);
                    return;
                }

                // The loading circle shows only after both checks pass. The request goes out with
                // empty strings and route NONE, and its callback shows message 1009.
                LoadingCircle.instance.Show();

                GALBENO.PACKET.eUSE_ROUTE EUseRoute = GALBENO.PACKET.eUSE_ROUTE.NONE;

                NetManager.Instance.netproto.BuyItemOnStoreReq(ProductInfo.product_idx, string.Empty, string.Empty, EUseRoute, gameObject, delegate ()
                {
                    AlarmWindow.instance.Open(StringUtil.GetString(1009));
                });
                break;
        }
    }
    
    public void GoShopRCash()
    {
        // Sets tab index 0, then runs ShopMgr's SetTap as a coroutine owned by this component.
        // Unity stops that coroutine if this row is deactivated or destroyed.
        GoodsMgr.instance.TapIdx = 0;

        StartCoroutine(ShopMgr.instance.SetTap());
    }

    public void GoShopGold()
    {
        // Works like GoShopRCash but selects tab index 1.
        GoodsMgr.instance.TapIdx = 1;

        StartCoroutine(ShopMgr.instance.SetTap());
    }
}
