/*
 * Holds five settable values: version, a costume index and grade, an eITEM_MAIN_CATE return type
 * and an amount.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_COSTUME_MONEY_MST
    {
        public MTB_COSTUME_MONEY_MST()
        {

        }


        public int version { get; set; }
        public int return_cos_idx { get; set; }
        public int return_cos_grade { get; set; }

        public eITEM_MAIN_CATE return_type { get; set; }
        public int return_amount { get; set; }



    }



}
