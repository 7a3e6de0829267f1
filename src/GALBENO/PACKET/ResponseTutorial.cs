namespace GALBENO.PACKET
{
    /// <summary>
    /// 튜토리얼 응답
    /// </summary>
    public class ResponseTutorial : Response
    {
        public ResponseTutorial() { }
    }
}
