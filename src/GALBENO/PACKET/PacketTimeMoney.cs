/*
 * Time-money balance: current count, its maximum, a marked time and rf_time.
 */
namespace GALBENO.PACKET
{
    public class PacketTimeMoney
    {
        public PacketTimeMoney(){}
        public int cnt { get; set; }
        public int max_cnt { get; set; }
        public System.DateTime mark_time { get; set; }
        public int rf_time { get; set; }
    }
}
