namespace GALBENO.PACKET
{
    /// <summary>
    /// 업적
    /// </summary>
    public class RequestAchievementList : Request
    {
        public RequestAchievementList() { }
    }

    /// <summary>
    /// 업적
    /// </summary>
    public class ResponseAchievementList : Response
    {
        public ResponseAchievementList() { }
        public AppDataAchievementList app_data { get; set; }

    }

    public class AppDataAchievementList
    {
        public AppDataAchievementList() { }
        public System.Collections.Generic.List<Achievement_Info> achievement_list { get; set; }
    }

    /// <summary>
    /// One achievement's progress and claim state.
    /// </summary>
    public class Achievement_Info
    {
        public Achievement_Info() { }
        public eACHIEVEMENT_TYPE achievement_type { get; set; }
        public int achievement_id { get; set; }
        public int achievement_count { get; set; }
        public bool is_complete { get; set; }
        public bool is_reward { get; set; }
        /// <summary>
        /// True for achievements that are mirrored to Google Play Games.
        /// </summary>
        public bool is_google { get; set; }
        public System.DateTime complete_date { get; set; }
        public System.DateTime update_date { get; set; }
    }

    /// <summary>
    /// 업적 달성 
    /// </summary>
    public class RequestAchievementComplete : Request
    {
        public RequestAchievementComplete() { }
        public int achievement_id { get; set; }
    }

    /// <summary>
    /// 업적 달성
    /// </summary>
    public class ResponseAchievementComplete : Response
    {
        public ResponseAchievementComplete() { }
    }
    /// <summary>
    /// 업적 달성 (구글 플레이게임즈 업적)
    /// </summary>
    public class RequestAchievementGoogleComplete : Request
    {
        public RequestAchievementGoogleComplete() { }
        public int achievement_id { get; set; }
    }

    /// <summary>
    /// 업적 달성 (구글 플레이게임즈 업적)
    /// </summary>
    public class ResponseAchievementGoogleComplete : Response
    {
        public ResponseAchievementGoogleComplete() { }
    }
    /// <summary>
    /// 업적 보상
    /// </summary>
    public class RequestAchievementReward : Request
    {
        public RequestAchievementReward() { }
        /// <summary>
        /// Achievement to claim a reward for.
        /// </summary>
        public int achievement_id { get; set; }
    }

    /// <summary>
    /// 업적 보상 => 코스튬의 경우 지급시 상시 무료 뽑기권 리턴
    /// </summary>
    public class ResponseAchievementReward : Response
    {
        public ResponseAchievementReward() { }
        public AppDataAchievementReward app_data { get; set; }
    }

    public class AppDataAchievementReward
    {
        public AppDataAchievementReward() { }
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
        /// 아이템 보상 (구버전 사용X 나중에 필요에 따라 배열로 추가)
        /// 지금 사용중인건 reward_costume_id / reward_costume_info  임 ㅇㅇ
        /// </summary>
        public PacketGItem reward_item { get; set; }
        /// <summary>
        /// 보상으로 지급되는 코스튬 (뽑기권) - 1개씩만 오고 등업정보는 항상 0
        /// </summary>
        public int reward_costume_id { get; set; }
        /// <summary>
        /// Granted costume's character data; grade info is always 0.
        /// </summary>
        public PacketCharacter reward_costume_info { get; set; }
    }

    /// <summary>
    /// 업적 전체 보상
    /// </summary>
    public class RequestAchievementAllReward : Request
    {
        public RequestAchievementAllReward() { }
    }

    /// <summary>
    /// 업적 전체 보상
    /// </summary>
    public class ResponseAchievementAllReward : Response
    {
        public ResponseAchievementAllReward() { }
        public AppDataAchievementAllReward app_data { get; set; }
    }

    /// <summary>
    /// Claim-all reply: the refreshed achievement list plus summed rewards.
    /// </summary>
    public class AppDataAchievementAllReward
    {
        public AppDataAchievementAllReward() { }
        public System.Collections.Generic.List<Achievement_Info> achievement_list { get; set; }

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
        /// 보상으로 지급되는 코스튬 (뽑기권) - 1개씩만 오고 등업정보는 항상 0
        /// </summary>
        public System.Collections.Generic.List<int> reward_costume_id { get; set; }
        /// <summary>
        /// 코스튬 보상 정보
        /// </summary>
        public System.Collections.Generic.List<PacketCharacter> reward_costume_info { get; set; }
    }
}
