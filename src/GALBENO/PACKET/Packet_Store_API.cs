/*
 * Result of buying an item in the store: gold, paid-cash and boots balances, the free boosting
 * play count, and lists of the characters, costumes and items added by the purchase.
 */
namespace GALBENO.PACKET
{
    public class ResponseBuyItemOnStore : Response
    {
        public ResponseBuyItemOnStore(){}
        public BuyItemOnStoreResult app_data { get; set; }
    }

    public class BuyItemOnStoreResult
    {
        public BuyItemOnStoreResult(){}
        public int gold { get; set; }
        public RshoesInfo rshoes { get; set; }
        public int rcash { get; set; }
        /// <summary>
        /// 부스팅 무료 플레이 횟수
        /// </summary>
        public int play_count { get; set; }
        public System.Collections.Generic.List<PacketCharacter> addCharacter { get; set; }
        public System.Collections.Generic.List<AddCostumeInfo> AddCostume { get; set; }
        public AddItemInfo addItem { get; set; }
    }

    /// <summary>
    /// Boots count together with a mark_date.
    /// </summary>
    public class RshoesInfo
    {
        public RshoesInfo(){}
        public int count { get; set; }
        public System.DateTime mark_date { get; set; }
    }

    /// <summary>
    /// Groups added items under a user_id and an id; each ItemListInfo gives an item id, level and
    /// count.
    /// </summary>
    public class AddItemInfo
    {
        public AddItemInfo(){}
        public string user_id { get; set; }
        public System.Collections.Generic.List<ItemListInfo> item_list { get; set; }
        public string id { get; set; }
    }

    public class ItemListInfo
    {
        public ItemListInfo(){}
        public int item_id { get; set; }
        public int item_lv { get; set; }
        public int item_cnt { get; set; }
    }
}
