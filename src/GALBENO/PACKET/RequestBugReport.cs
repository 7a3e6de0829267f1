namespace GALBENO.PACKET
{
    /// <summary>
    /// 버그 리포트 
    /// 에러 데이터를 전송한다.
    /// </summary>
    public class RequestBugReport : Request
    {
        public RequestBugReport() { }

        /// <summary>
        /// Error text sent as one string.
        /// </summary>
        public string report_data { get; set; }
    }

    /// <summary>
    /// 버그 리포트 응답
    /// </summary>
    public class ResponseBugReport : Response
    {
        public ResponseBugReport() { }
    }
}
