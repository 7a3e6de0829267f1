/*
 * Login data that does not extend Request; the OS and platform codes are plain ints and every
 * string, including both account keys, starts null.
 */
using System;

namespace GALBENO.PACKET
{

    public class LoginReq
    {
        public LoginReq()
        {

        }

        public Int32 os_type { get; set; }
        public String user_id { get; set; }
        public String password { get; set; }
        public Int32 platform_type { get; set; }
        public String google_key { get; set; }
        public String facebook_key { get; set; }
    }
}
