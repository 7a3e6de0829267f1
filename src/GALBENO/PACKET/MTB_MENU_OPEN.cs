/*
 * Holds an eMENU_TYPE, an eLEVEL_TYPE and separate normal_lv and vip_lv ints, and nothing here
 * chooses between the two levels.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_MENU_OPEN
    {
        public MTB_MENU_OPEN()
        {

        }

        public eMENU_TYPE menu_type { get; set; }
        public eLEVEL_TYPE user_lv_type { get; set; }

        public int normal_lv { get; set; }
        public int vip_lv { get; set; }
    }
}
