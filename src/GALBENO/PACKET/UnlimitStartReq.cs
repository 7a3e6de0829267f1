/*
 * A Request subclass that starts an unlimit run with one character and costume; use_item_list
 * starts null, and every field defaults when left unset.
 */
using System.Collections.Generic;

namespace GALBENO.PACKET
{
    public class UnlimitStartReq : Request
    {
        public UnlimitStartReq()
        {

        }

        public int character_id { get; set; }
        public int costume_id { get; set; }
        public List<int> use_item_list { get; set; }
        public int theme_id { get; set; }
        public eGAME_MODE mode { get; set; }
    }
}
