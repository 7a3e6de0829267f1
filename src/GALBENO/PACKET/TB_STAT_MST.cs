/*
 * Defines two plain holders. One is a star-grade stat entry with a double star_recharge and an
 * eMONEY_TYPE star-up cost. The other is a nametag grade entry with a tag_life value and an
 * eMONEY_TYPE tag-up cost.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_STAT_MST
    {
        public MTB_STAT_MST()
        {

        }

        public int version { get; set; }
        public int stat_idx { get; set; }
        public int cos_idx { get; set; }

        public int star_grade { get; set; }


        public int star_action { get; set; }
        /// <summary>
        /// star_recharge is the only double in this file, and every other number is an int.
        /// </summary>
        public double star_recharge { get; set; }

        public eMONEY_TYPE star_up_type { get; set; }

        public int star_up_amount { get; set; }

    }


    public class MTB_NAMETAG_MST
    {
        public MTB_NAMETAG_MST()
        {

        }


        public int version { get; set; }
        public int tag_idx { get; set; }
        public int tag_grade { get; set; }

        public int tag_name_pack_v { get; set; }

        public int tag_life { get; set; }

        public eMONEY_TYPE tag_up_type { get; set; }
        
        public int tag_up_amount { get; set; }
    }





}
