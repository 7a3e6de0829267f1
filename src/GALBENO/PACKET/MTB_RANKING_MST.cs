/*
 * Holds a version, a ranking index and two name and explain pack ints, with no behavior beyond get
 * and set.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_RANKING_MST
    {
        public MTB_RANKING_MST()
        {

        }

        public int version { get; set; }
        public int ranking_idx { get; set; }

        public int ranking_name_pack_v { get; set; }
        public int ranking_explain_pack_v { get; set; }

    }

}
