/*
 * Holds one costume entry as settable properties and performs no checks, so an unassigned int
 * reads 0 and an unassigned enum reads its zero value.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_COSTUME_MST
    {
        public MTB_COSTUME_MST()
        {

        }

        public int version { get; set; }
        public int costume_idx { get; set; }
        public int cha_idx { get; set; }

        public int cos_name_pack_v { get; set; }
        public int cos_image { get; set; }
        public int cos_state { get; set; }
        public int cos_grade { get; set; }
        public int cos_league { get; set; }

        public int cos_star { get; set; }
        public int cos_skill_1 { get; set; }
        public int cos_skill_2 { get; set; }

        /// <summary>
        /// Two separate eMONEY_TYPE and price pairs are stored here and below, and nothing in the
        /// class ties one pair to the other.
        /// </summary>
        public eMONEY_TYPE cos_nm_get_type { get; set; }
        public int cos_nm_get_price { get; set; }

        public int cos_achieve { get; set; }

        public eMONEY_TYPE cos_ac_get_type { get; set; }
        public int cos_ac_get_price { get; set; }
    }


}
