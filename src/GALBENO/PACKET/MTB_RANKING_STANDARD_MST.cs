/*
 * Holds a ranking field with int low and high bounds, and this class does not decide whether the
 * bounds are inclusive.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_RANKING_STANDARD_MST
    {
        public MTB_RANKING_STANDARD_MST()
        {

        }

        public int version { get; set; }

        public int ranking_field_idx { get; set; }
        public int ranking_idx { get; set; }

        public int ranking_field_low { get; set; }
        public int ranking_field_high { get; set; }
    }

}
