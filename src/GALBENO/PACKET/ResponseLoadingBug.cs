namespace GALBENO.PACKET
{
    /// <summary>
    /// 로딩 중 에러 리포트 
    /// 에러 데이터를 전송한다.
    /// </summary>
    public class ResponseLoadingBug : Response
    {
        public ResponseLoadingBug() { }
    }
}
