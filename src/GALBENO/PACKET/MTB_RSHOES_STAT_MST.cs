/*
 * Holds an int low and high pair, rhoses_range_low and rshoes_range_high, with a double value and
 * no logic.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_RSHOES_STAT_MST
    {
        public MTB_RSHOES_STAT_MST()
        {

        }

        public int rshoes_idx { get; set; }
        public int rhoses_range_low { get; set; }
        public int rshoes_range_high { get; set; }

        public double rshoes_value { get; set; }



    }



}
