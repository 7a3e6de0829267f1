/*
 * Payload returned after platform login, wrapped as app_data: the user's id, nickname, league
 * data, paid-diamond and gold balances held as long, and sign-up date.
 */
namespace GALBENO.PACKET
{
    public class ResponsePlatformLogin : Response
    {
        public ResponsePlatformLogin()
        {

        }
        public AppDataPlatFormLogin app_data { get; set; }
    }

    public class AppDataPlatFormLogin
    {
        public AppDataPlatFormLogin() { }
        public string user_id { get; set; }
        public string nickname { get; set; }
        public PacketLeague league { get; set; }
        /// <summary>
        /// 유료 다이아 수량
        /// </summary>
        public long rcash { get; set; }
        public long gold { get; set; }
        public System.DateTime signup_date { get; set; }
    }
}
