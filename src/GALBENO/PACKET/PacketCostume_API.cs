/*
 * Response to a costume purchase, holding the character data together with the gold and paid-cash
 * balances as they stand after the purchase.
 */
namespace GALBENO.PACKET
{
    public class ResponseCostumeBuy : Response
    {
        public ResponseCostumeBuy(){}
        public AppDataCharacter app_data { get; set; }
    }

    public class AppDataCharacter
    {
        public AppDataCharacter(){}
        public PacketCharacter character_info { get; set; }
        /// <summary>
        /// 구입시 변경된 재화값
        /// </summary>
        public long gold_qty { get; set; }
        public long rcash_qty { get; set; }
    }
}
