/// <summary>
/// The product kinds (product_kind) whose rows take their labels from the tables: Item, the shoes
/// that the store sells as an item (kind 2, ShopMgr.SetRShoesItem; bought with BuyItemOnStoreReq),
/// and Costome, the costume packs (kind 3, ShopMgr.SetCostumeItem).
/// </summary>
public enum ShopTypeLBL
{
	Item = 2,
	Costome = 3
}
