/*
 * Holds a ranking reward entry of seven ints. ranking_field_idx shares its name and type with
 * MTB_RANKING_STANDARD_MST.ranking_field_idx, but nothing here links the two.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_RANKING_REWARD_MST 
    {
        public MTB_RANKING_REWARD_MST() {}

        public int version { get; set; }
        public int ranking_reward_idx { get; set; }
        public int ranking_field_idx { get; set; }

        public int ranking_reward_kind { get; set; }
        public int ranking_reward_type { get; set; }

        public int ranking_reward_target_idx { get; set; }
        public int ranking_reward_amount { get; set; }

    
    }
}
