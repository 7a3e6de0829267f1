/*
 * Holds three ints, social_idx, social_value and a name pack value, with no logic.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_SOCIAL_MST
    {
        public MTB_SOCIAL_MST()
        {

        }

        public int social_idx { get; set; }
        public int social_value { get; set; }

        public int social_name_pack_v { get; set; }

    }
}
