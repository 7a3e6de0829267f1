/// <summary>
/// The product kinds (product_kind) whose rows take their labels from the tables: Costome, the
/// costume packs (kind 3, ShopMgr.SetCostumeItem).
/// </summary>
public enum ShopTypeLBL
{
	Costome = 3
}
