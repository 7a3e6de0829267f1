/*
 * A Request subclass that describes a mission launch; deck_list and use_item_list both start null,
 * and the fully qualified name on deck_list is the same List type.
 */
using System;
using System.Collections.Generic;

namespace GALBENO.PACKET
{

    public class MissionStartReq : Request
    {
        public MissionStartReq()
        {

        }

        public System.Collections.Generic.List<int> deck_list { get; set; }
        public List<int> use_item_list { get; set; }
        public Int32 mission_id { get; set; }
        public Int32 theme_id { get; set; }
        public eGAME_MODE mode { get; set; }
    }
}
