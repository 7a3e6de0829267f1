/*
 * Holds a country index and two strings, which stay null until assigned.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_COUNTRY_MST
    {
        public MTB_COUNTRY_MST()
        {

        }

        public int country_idx { get; set; }
        public string country_name { get; set; }
        public string language_pack { get; set; }
    }



}
