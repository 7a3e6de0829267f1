namespace GALBENO.PACKET
{
    /// <summary>
    /// 각 API가 공통으로 사용 하는 결과 메세지 정의
    /// (※ msg는 code 결과와 일관성이 있는 메세지를 보내기 위한 용도)
    /// </summary>
    public class ResponseMsg
    {
        #region Error Msg
        /// <summary>
        /// The msg strings travel alongside a code and must stay consistent with it. Handlers
        /// compare these exact strings.
        /// </summary>
        public const string LoginOK = "LoginOK";
        public const string LoginFail = "LoginError";
        /// <summary>
        /// "OK" is the success text. It is not a ResponseCode value.
        /// </summary>
        public const string EndOK = "OK";       // 정상 처리중의 응답 코드
        public const string LogError = "LogError";
        /// <summary>
        /// "ExpireTime" pairs with the forced-disconnect handling of EXPRIER ("-10").
        /// </summary>
        public const string ExpireTime = "ExpireTime"; // 비정상 접속(시간 만료)
        #endregion
    }
}
