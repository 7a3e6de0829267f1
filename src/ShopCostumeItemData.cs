/*
 * Fills one row of the costume shop list from a product record and starts that product's in-app
 * purchase. SetShopCostumeItemData stores the record and the Count it was given, and OnEnable
 * reuses them to redraw the row each time it is re-enabled; until the first call CountNumber stays
 * -1 and OnEnable does nothing. BuyCostume records the product in UserData, shows the loading
 * circle and sends a reserve request, handing over ReserveInAppProcess as the callback, which maps
 * the product index to a store product id for ShopMgr.
 */
using UnityEngine;
using GALBENO.PACKET;
using DG.Tweening;

public class ShopCostumeItemData : MonoBehaviour
{
    public UISprite ItemIconSp;
    public UISprite BackgroundSp;
    public UISprite SaleSp;
    public UILabel NameLbl;
    public UILabel DesLbl;
    public UILabel CostLbl;

    private MTB_PRODUCT_MST ProductInfo;

    //@ Current Number of Asset Item.
    private int CountNumber = -1;

    void OnEnable()
    {
        if (CountNumber == -1)
        {
            return;
        }

        // Redraws from the stored record, so the cost and the localized text are read again from
        // GlobalData and the metadata.
        SetShopCostumeItemData(ProductInfo, CountNumber);
    }

    public void SetShopCostumeItemData(MTB_PRODUCT_MST res, int Count)
    {
        ItemIconSp.spriteName = ResourceUtil.GetResourceName(res.product_image);
        ProductInfo = res;
        CountNumber = Count;
        // Even counts get ShopList00 and odd ones ShopList01, so rows 0, 1, 2 show 00, 01, 00.
        if (Count % 2 == 0)
        {
            BackgroundSp.spriteName = "ShopList00";
        }
        else
        {
            BackgroundSp.spriteName = "ShopList01";
        }

        SaleSp.enabled = false;

        // Only costume products set the name and description; other kinds leave the labels as they
        // were. The item is found by item_idx in the store metadata, its name or explain key
        // indexes the local string dictionary, and item_value_1 fills the {0} slot. If no item
        // matches, List.Find returns null and the member access throws.
        switch (res.product_kind)
        {
            case (int)ShopTypeLBL.Costome:
                NameLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[MetaData.instance.mMetaStoreData.meta_item_data_list.Find(x => x.item_idx.Equals(res.item_idx)).item_name_pack_v].string_value, (MetaData.instance.mMetaStoreData.meta_item_data_list.Find(x => x.item_idx.Equals(res.item_idx)).item_value_1));
                DesLbl.text = string.Format(ClientMetaData.Instance.MTB_LOCAL_STRING_DIC[MetaData.instance.mMetaStoreData.meta_item_data_list.Find(x => x.item_idx.Equals(res.item_idx)).item_explain_pack_v].string_value, (MetaData.instance.mMetaStoreData.meta_item_data_list.Find(x => x.item_idx.Equals(res.item_idx)).item_value_1));
                break;
        }

        // The price comes from GlobalData rather than from the product record: indexes 300 to 307
        // map to cospack_001 to cospack_008 costs, and any other index leaves CostLbl unchanged.
        switch (res.product_idx)
        {
            case 300:
                CostLbl.text = string.Format("{0}", GlobalData.instance.cospack_001_cost);
                break;
            case 301:
                CostLbl.text = string.Format("{0}", GlobalData.instance.cospack_002_cost);
                break;
            case 302:
                CostLbl.text = string.Format("{0}", GlobalData.instance.cospack_003_cost);
                break;
            case 303:
                CostLbl.text = string.Format("{0}", GlobalData.instance.cospack_004_cost);
                break;
            case 304:
                CostLbl.text = string.Format("{0}", GlobalData.instance.cospack_005_cost);
                break;
            case 305:
                CostLbl.text = string.Format("{0}", GlobalData.instance.cospack_006_cost);
                break;
            case 306:
                CostLbl.text = string.Format("{0}", GlobalData.instance.cospack_007_cost);
                break;
            case 307:
                CostLbl.text = string.Format("{0}", GlobalData.instance.cospack_008_cost);
                break;
        }
    }
    public void BuyCostume()
    {
        // BoughtItem is set first because the reserve request below reads it as the product id.
        UserData.instance.BoughtItem = ProductInfo.product_idx;

        LoadingCircle.instance.Show();

        NetManager.Instance.netproto.ShopItem = ShopItemType.Costume;
        // ReserveInAppProcess is not called here directly; it is passed as the callback of the
        // reserve request.
        NetManager.Instance.netproto.ReserveInAppReq(UserData.instance.BoughtItem, gameObject,
                                                         delegate ()
                                                         {
                                                             ReserveInAppProcess();
                                                         });
    }
    public void ReserveInAppProcess()
    {
        // Uses the same 300 to 307 mapping as the cost switch, here to cospack_001 to cospack_008
        // product ids; an unlisted index starts no purchase.
        switch (ProductInfo.product_idx)
        {
            case 300:
                ShopMgr.instance.BuyInApp("cospack_001");
                break;
            case 301:
                ShopMgr.instance.BuyInApp("cospack_002");
                break;
            case 302:
                ShopMgr.instance.BuyInApp("cospack_003");
                break;
            case 303:
                ShopMgr.instance.BuyInApp("cospack_004");
                break;
            case 304:
                ShopMgr.instance.BuyInApp("cospack_005");
                break;
            case 305:
                ShopMgr.instance.BuyInApp("cospack_006");
                break;
            case 306:
                ShopMgr.instance.BuyInApp("cospack_007");
                break;
            case 307:
                ShopMgr.instance.BuyInApp("cospack_008");
                break;
        }
    }
}
