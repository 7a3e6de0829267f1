/*
 * Reward payload: gold and paid-cash amounts, a list of granted items, and a costume gacha outcome
 * whose status code marks it as normal, grade-up or duplicate, together with the rewarded
 * costume's character info.
 */
namespace GALBENO.PACKET
{
    public class ResponseUserReward : Response
    {
        public ResponseUserReward() { }
        public AppDataUserReward app_data { get; set; }

    }

    public class AppDataUserReward
    {
        public AppDataUserReward() { }
        public int reward_gold { get; set; }
        public int reward_rcash { get; set; }
        /// <summary>
        /// 아이템 보상
        /// </summary>
        public System.Collections.Generic.List<PacketGItem> reward_item { get; set; }
        /// <summary>
        /// eGACHA_COSTUME_STATE
        /// 뽑기 결과 상태
        /// 80002 : 일반
        /// 80003 : 등업
        /// 80005 : 중복
        /// </summary>
        public eGACHA_COSTUME_STATE reward_costume_status { get; set; }
        public PacketCharacter reward_costume_info { get; set; }
    }
}
