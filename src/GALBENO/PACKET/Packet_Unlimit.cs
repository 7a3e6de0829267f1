/*
 * Response packets for unlimit mode: start returns inventory items; result returns the
 * best-distance flag, distance ranking, rewards and league data; revival returns the paid-cash
 * balance and revival count.
 */
namespace GALBENO.PACKET
{
    public class ResponseUnlimitStart : Response
    {
        public ResponseUnlimitStart(){}
        public AppDataUnlimitStart app_data { get; set; }

    }

    public class AppDataUnlimitStart
    {
        public AppDataUnlimitStart(){}
        public System.Collections.Generic.List<PacketReward_Item> user_inven_list { get; set; }
    }

    public class ResponseUnlimitResult : Response
    {
        public ResponseUnlimitResult(){}
        public AppDataUnlimitResult app_data { get; set; }

    }

    public class AppDataUnlimitResult
    {
        public AppDataUnlimitResult(){}
        /// <summary>
        /// A flag, not a distance; the rank is held in distance_ranking.
        /// </summary>
        public bool best_distance { get; set; }
        public int distance_ranking { get; set; }
        public ItemResultResponse reward_list { get; set; }
        public PacketLeague league { get; set; }
    }

    public class ResponseUnlimitRevival : Response
    {
        public ResponseUnlimitRevival(){}
        public AppDataUnlimitRevival app_data { get; set; }

    }

    public class AppDataUnlimitRevival
    {
        public AppDataUnlimitRevival(){}
        public long rcash_qty { get; set; }
        public int revival_cnt { get; set; }
    }
}
