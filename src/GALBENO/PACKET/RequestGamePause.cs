namespace GALBENO.PACKET
{
    /// <summary>
    /// 게임 중 일시정지 요청
    /// </summary>
    public class RequestGamePause : Request
    {
        public RequestGamePause() { }
    }

    /// <summary>
    /// 게임 중 일시정지 횟수 응답
    /// </summary>
    public class ResponseGamePause : Response
    {
        public ResponseGamePause() { }
    }
}
