namespace GALBENO.PACKET
{
    /// <summary>
    /// Daily attendance reward reply.
    /// </summary>
    public class ResponseDailyReward : Response
    {
        public ResponseDailyReward() { }
        public AppDataDailyReward app_data { get; set; }
    }

    public class AppDataDailyReward
    {
        public AppDataDailyReward() { }
        /// <summary>
        /// 일간 횟수 프리미엄 사용자는  2*계산공식
        /// </summary>
        public int daily_count { get; set; }
        public PacketReward_Attend reward_item { get; set; }
        public PacketLeague league { get; set; }
    }

    /// <summary>
    /// Attendance reward whose item_idx meaning depends on the reward type.
    /// </summary>
    public class PacketReward_Attend : PacketReward
    {
        public PacketReward_Attend() { }
        /// <summary>
        /// 아이템 인덱스 ePACKET_REWARD_TYPE 에 따라서기 달라진다 
        /// </summary>
        public int item_idx { get; set; }
        /// <summary>
        /// Amount of the reward.
        /// </summary>
        public int value { get; set; }
    }
}
