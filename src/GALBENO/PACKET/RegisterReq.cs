/*
 * Registration data outside the Request hierarchy with os_type typed as eOS_TYPE;
 * select_character_list starts null and must be created before characters are added.
 */
using System;
using System.Collections.Generic;

namespace GALBENO.PACKET
{

    public class RegisterReq
    {
        public RegisterReq()
        {

        }

        public String device_id { get; set; }
        public String device_model { get; set; }
        public eOS_TYPE os_type { get; set; }
        public String ipaddress { get; set; }
        public String country { get; set; }
        public String nickname { get; set; }
        public List<int> select_character_list { get; set; }
    }
}
