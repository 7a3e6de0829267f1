/*
 * Holds four int properties, theme_idx, theme_open, theme_image and theme_name_pack_v, with no
 * logic.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_THEMA_MST
    {
        public MTB_THEMA_MST()
        {

        }

        public int theme_idx { get; set; }
        public int theme_open { get; set; }
        public int theme_image { get; set; }

        public int theme_name_pack_v  { get; set; }
    }



}
