/*
 * Response to an account lookup, returning the account's user_id, password and country as
 * app_data.
 */
namespace GALBENO.PACKET {
    /// <summary>
    /// 계정 찾기 리펀스
    /// </summary>
    public class ResponsePlatformSelect : Response
    {
        public ResponsePlatformSelect() { }
        public AppDataPlatFormSelect app_data { get; set; }
    }

    public class AppDataPlatFormSelect
    {
        public AppDataPlatFormSelect() { }
        public string user_id { get; set; }
        public string password { get; set; }
        public string country { get; set; }
    }
}
