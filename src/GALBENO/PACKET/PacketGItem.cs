/*
 * Pairs an item id with how many of that item are granted.
 */
namespace GALBENO.PACKET
{
    public class PacketGItem
    {
        public PacketGItem(){}
        public int item_id { get; set; }
        /// <summary>
        /// 지급될 개수
        /// </summary>
        public int cnt { get; set; }
    }
}
