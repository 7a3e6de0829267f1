namespace BH
{
	/// <summary>
	/// Constants shared with the server's tables.
	/// </summary>
	public static class ConstDefine
	{
		/// <summary>
		/// How a product is paid for (product_buy_type): gold, R-cash or the app store.
		/// ShopItemData.OnClickBuy reads the same values as product_kind: 0 the gold products,
		/// 1 the R-cash products, 2 the shoes (ShopMgr's tabs).
		/// </summary>
		public enum PRODUCT_BUYTYPE
		{
			GOLD = 0,
			RCG = 1,
			INAPP = 2
		}
	}
}
