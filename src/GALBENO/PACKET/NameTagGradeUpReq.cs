/*
 * A Request subclass for a name tag grade change that also carries purchase data as strings;
 * os_type is a plain int here, whereas RegisterReq types it as eOS_TYPE.
 */
using System;

namespace GALBENO.PACKET
{

    public class NameTagGradeUpReq : Request
    {
        public NameTagGradeUpReq()
        {

        }

        public Int32 char_id { get; set; }
        public Int32 nametag_grade { get; set; }
        public Int32 os_type { get; set; }
        public String reserve_code { get; set; }
        public String ios_product_id { get; set; }
        public String google_signature_key { get; set; }
        public String purchase_key { get; set; }
    }
}
