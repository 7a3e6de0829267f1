/*
 * Push key registration data outside the Request hierarchy; it carries user_id and auth_token
 * itself, and all of its strings start null.
 */
using System;

namespace GALBENO.PACKET
{
    public class RegisterPushKeyReq
    {
        public RegisterPushKeyReq()
        {

        }

        public String user_id { get; set; }
        public String auth_token { get; set; }
        public String push_key { get; set; }
        public Int32 platform_type { get; set; }
        public String country { get; set; }
    }
}
