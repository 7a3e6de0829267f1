/*
 * Holds int indices and a check type plus a double cospack_cos_chance, which nothing here bounds
 * or normalizes.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_COSTUME_PACK_RATIO_MST
    {
        public MTB_COSTUME_PACK_RATIO_MST()
        {

        }


        public int version { get; set; }

        public int cospack_idx { get; set; }
        public int item_idx { get; set; }
        public int cospack_check_type { get; set; }
        public int cospack_cos_idx { get; set; }

        public double cospack_cos_chance { get; set; }
    }



}
