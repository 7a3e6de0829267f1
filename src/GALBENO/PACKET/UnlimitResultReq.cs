/*
 * A Request subclass that reports the outcome of an unlimit run through the character and costume
 * used, the counters gained and the theme. complete_try_idx_list starts null until assigned.
 */
using System;
using System.Collections.Generic;

namespace GALBENO.PACKET
{

    public class UnlimitResultReq : Request
    {
        public UnlimitResultReq()
        {

        }

        public System.Int32 character_id { get; set; }
        public Int32 costume_id { get; set; }

        /// <summary>
        /// distance is the only 64-bit field, so it holds values above Int32's 2147483647 limit,
        /// while run_time and the get_ counters stay 32-bit.
        /// </summary>
        public System.Int64 distance { get; set; }
        public Int32 run_time { get; set; }
        public Int32 get_gold { get; set; }
        public Int32 get_rshoes { get; set; }
        public Int32 get_rcash { get; set; }
        public Int32 theme_id { get; set; }
        public List<Int32> complete_try_idx_list { get; set; }
        public Boolean gold_item { get; set; }
        public eGAME_MODE mode { get; set; }
    }
}
