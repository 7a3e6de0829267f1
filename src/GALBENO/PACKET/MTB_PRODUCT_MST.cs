/*
 * Holds one product entry made of int fields, an eITEM_MAIN_CATE get type and a buy window of two
 * DateTime values, with no logic.
 */
using System;

using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_PRODUCT_MST
    {
        public MTB_PRODUCT_MST()
        {

        }

        public int version { get; set; }

        public int product_idx { get; set; }
        public int product_image { get; set; }
        public int product_display { get; set; }
        public int product_type { get; set; }
        public int product_kind { get; set; }
        public int item_idx { get; set; }
        public int product_buy_type { get; set; }
        public int product_buy_amount { get; set; }

        public  eITEM_MAIN_CATE product_get_type { get; set; }

        public int cospack_default { get; set; }
        /// <summary>
        /// Unassigned, both read DateTime's default value, and the ordering between start and end
        /// is left to callers.
        /// </summary>
        public DateTime product_buy_start { get; set; }
        public DateTime product_buy_end { get; set; }

        public int set_count { get; set; }

    }



}
