/*
 * Holds a menu index, a menu_realize value and two name and explain pack values, all ints with no
 * logic.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_MENU_MST
    {
        public MTB_MENU_MST()
        {

        }

        public int menu_idx { get; set; }
        public int menu_realize { get; set; }

        public int menu_name_pack_v { get; set; }
        public int menu_explain_pack_v { get; set; }

    }
}
