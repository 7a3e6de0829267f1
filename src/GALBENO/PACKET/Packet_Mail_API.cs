namespace GALBENO.PACKET
{
    /// <summary>
    /// 우편 리스트
    /// </summary>
    public class RequestMailList : Request
    {
        public RequestMailList() { }
    }

    /// <summary>
    /// 우편 리스트
    /// </summary>
    public class ResponseMailList : Response
    {
        public ResponseMailList() { }
        public AppDataMailList app_data { get; set; }

    }

    /// <summary>
    /// 우편 리스트
    /// </summary>
    public class AppDataMailList
    {
        public AppDataMailList() { }
        /// <summary>
        /// 메일 데이터 리스트
        /// </summary>
        public System.Collections.Generic.List<MailList> mail_list { get; set; }
    }

    /// <summary>
    /// One mailbox entry, either league or notice.
    /// </summary>
    public class MailList
    {
        public MailList() { }
        /// <summary>
        /// eMAIL_TYPE
        /// 리그 or 공지
        /// </summary>
        public eMAIL_TYPE mail_type { get; set; }
        /// <summary>
        /// eMAIL_REWARD_TYPE
        /// </summary>
        public eMAIL_REWARD_TYPE mail_reward_type { get; set; }
        public long mail_id { get; set; }
        public string sender_id { get; set; }
        public string comment { get; set; }
        /// <summary>
        /// 랭킹 0이면 미리그 , 숫자 이상은 랭킹
        /// </summary>
        public int ranking { get; set; }
        /// <summary>
        /// 보낸 시간 
        /// </summary>
        public System.DateTime date { get; set; }
        public int season { get; set; }
        /// <summary>
        /// eLEAGUE_TYPE
        /// </summary>
        public eLEAGUE_TYPE league_type { get; set; }
        /// <summary>
        /// 읽은 시간 메일 = 읽음 - 유지기간 = 7일 , 공지사항 = 읽음
        /// </summary>
        public System.DateTime recv_date { get; set; }
        /// <summary>
        /// 유지 기간 
        /// </summary>
        public System.TimeSpan period_date { get; set; }
        /// <summary>
        /// 아이템 수령에 대한 데이터 
        /// </summary>
        public System.Collections.Generic.List<PacketGItemCate> mail_item_list { get; set; }
    }

    /// <summary>
    /// 아이템에 대한 데이터  종류 다양 + 수량
    /// </summary>
    public class PacketGItemCate
    {
        public PacketGItemCate() { }
        /// <summary>
        /// eITEM_MAIN_CATE
        /// </summary>
        public eITEM_MAIN_CATE main_cate { get; set; }
        public int item_id { get; set; }
        public int cnt { get; set; }
        public int lv { get; set; }
    }

    /// <summary>
    /// 우편 보상 
    /// </summary>
    public class RequestMailReward : Request
    {
        public RequestMailReward() { }
        /// <summary>
        /// Id of the mail to claim.
        /// </summary>
        public long mailbox_id { get; set; }
    }

    /// <summary>
    /// 우편 보상 리턴
    /// </summary>
    public class ResponseMailReward : Response
    {
        public ResponseMailReward() { }
        public AppDataMailReward app_data { get; set; }
    }

    public class AppDataMailReward
    {
        public AppDataMailReward() { }
        /// <summary>
        /// 보상 골드
        /// </summary>
        public long reward_gold { get; set; }
        /// <summary>
        /// 보상 다이아
        /// </summary>
        public long reward_rcash { get; set; }
        /// <summary>
        /// 로컬 포인트
        /// </summary>
        public long reward_lpoint { get; set; }
        /// <summary>
        /// 보상 부츠
        /// </summary>
        public int reward_rshoes { get; set; }
        /// <summary>
        /// 아이템 보상
        /// </summary>
        public System.Collections.Generic.List<PacketGItem> reward_item { get; set; }
        /// <summary>
        /// 코스튬 보상
        /// </summary>
        public System.Collections.Generic.List<int> reward_costume_id { get; set; }
        /// <summary>
        /// 코스튬 보상 정보
        /// </summary>
        public System.Collections.Generic.List<PacketCharacter> reward_costume_info { get; set; }

        /// <summary>
        /// Single claim also returns league state, the all-claim reply does not.
        /// </summary>
        public PacketLeague league { get; set; }
    }

    /// <summary>
    /// 우편 전체 보상 
    /// </summary>
    public class RequestMailAllReward : Request
    {
        public RequestMailAllReward() { }
    }

    /// <summary>
    /// 우편 전체 보상 리턴
    /// </summary>
    public class ResponseMailAllReward : Response
    {
        public ResponseMailAllReward() { }
        public AppDataMailAllReward app_data { get; set; }
    }

    /// <summary>
    /// Totals from claiming all mail at once.
    /// </summary>
    public class AppDataMailAllReward
    {
        public AppDataMailAllReward() { }
        /// <summary>
        /// 보상 골드
        /// </summary>
        public long reward_gold { get; set; }
        /// <summary>
        /// 보상 다이아
        /// </summary>
        public long reward_rcash { get; set; }
        /// <summary>
        /// 로컬 포인트
        /// </summary>
        public long reward_lpoint { get; set; }
        /// <summary>
        /// 보상 부츠
        /// </summary>
        public int reward_rshoes { get; set; }
        /// <summary>
        /// 아이템 보상
        /// </summary>
        public System.Collections.Generic.List<PacketGItem> reward_item { get; set; }
        /// <summary>
        /// 코스튬 보상
        /// </summary>
        public System.Collections.Generic.List<int> reward_costume_id { get; set; }
        /// <summary>
        /// 코스튬 보상 정보
        /// </summary>
        public System.Collections.Generic.List<PacketCharacter> reward_costume_info { get; set; }
    }

    /// <summary>
    /// 문의하기 메일 작성 
    /// </summary>
    public class RequestMailWrite : Request
    {
        public RequestMailWrite() { }
    }

    /// <summary>
    /// 문의하기 메일 작성 리턴
    /// </summary>
    public class ResponseMailWrite : Response
    {
        public ResponseMailWrite() { }
    }
}
