namespace GALBENO.PACKET
{
    /// <summary>
    /// The account's currency balances; gold and paid currency are long, while the shoes are a
    /// refilling count with their own timer.
    /// </summary>
    public class PacketUserMoney
    {
        public PacketUserMoney(){}
        /// <summary>
        /// 게임 머니
        /// </summary>
        public long gold_qty { get; set; }
        /// <summary>
        /// 유료 머니
        /// </summary>
        public long rcash_qty { get; set; }
        /// <summary>
        /// 타임 머니
        /// </summary>
        public PacketTimeMoney rshoes { get; set; }
        /// <summary>
        /// eREVIW_TYPE
        /// 0 : 리뷰 없음
        /// 1 : 리뷰창 오픈
        /// 2 : 리뷰 완료
        /// 11 : 리뷰 보상
        /// </summary>
        public int review_type { get; set; }
    }
}
