using System ;
using System.Collections.Generic ;

namespace GALBENO.PACKET
{
    /*****************************************************************************
     * reward info packet
     *****************************************************************************/

    public class RewardPacket
    {
		/// <summary>
		/// Defaults to NONE so a reward whose category was never filled in does not pass for a real
		/// category; derived reward packets set this to tell which subclass they are.
		/// </summary>
		public eITEM_MAIN_CATE	mainCate = eITEM_MAIN_CATE.NONE ;	//	아이템 타입
    }

    public class RewardPacket_Gold : RewardPacket
    {
        /// <summary>
        /// Gold balance after the reward, held as long because totals can pass the int range;
        /// AddGold is only the amount of this one reward.
        /// </summary>
        public long CurrentGold { get; set; }
        public int AddGold { get; set; }
    }

    public class RewardPacket_Gem : RewardPacket
    {
        /// <summary>
        /// Gem balance after the reward is long for the same reason as gold; AddGem is the delta
        /// for this reward alone.
        /// </summary>
        public long CurrentGem { get; set; }
        public int AddGem { get; set; }
    }

    public class RewardPacket_UserExp : RewardPacket
    {
        /// <summary>
        /// Level and experience after the reward, with the gained amounts beside them so the client
        /// can show both the result and the change.
        /// </summary>
        public int CurrentLevel { get; set; }
        public int AddLv { get; set; }
        public int CurrentExp { get; set; }
        public int AddExp { get; set; }
    }
    public class RewardPacket_Item : RewardPacket
    {
		public eITEM_SUB_CATE sub_cate {     //	아이템 소분류
			set ; get ;
		}
		public int item_id {	//	아이템 고유번호
			set ; get ;
		}
		public int cnt {		//	아이템 수량
			set ; get ;
		}
		/// <summary>
		/// Level of the rewarded item, for items that carry one; it has no comment of its own,
		/// unlike the fields above it.
		/// </summary>
		public int lv
		{
			set; get;
		}
    }

    public class RewardPacket_Character : RewardPacket
    {
		/// <summary>
		/// Per-owned-character unique id, long like every other pid; character_ID below is the
		/// character kind.
		/// </summary>
		public long pid {		//	케릭터 pid
			set ; get ;
		}
		public int character_ID {      	//	케릭터 고유 ID
			set ; get ;
		}
		public int lv {         	//	케릭터 레벨
			set ; get ;
		}
		public int exp {		 	//	케릭터 경험치
			set ; get ;
		}
		public int round_type {    	//	케릭터 라운드 타입
			set ; get ;
		}
		public int round_lv {    	//	케릭터 라운드 레벨
			set ; get ;
		}
		public int star_lv {     	//	케릭터 등급 ( 진화단계 )
			set ; get ;
		}
    }

    public class RewardPacket_Stamina : RewardPacket
    {
		/// <summary>
		/// Stamina count after the reward and the amount this reward added.
		/// </summary>
		public int CurrentStamina { set ; get ; }
		public int AddStamina { set ; get ; }
    }

    public class RewardPacket_SkillPoint : RewardPacket
    {
        /// <summary>
        /// Skill points after the reward and the amount this reward added.
        /// </summary>
        public int CurrentSP { set; get; }
        public int AddSP { set; get; }
    }

	public class packet_UserLV
	{
		//	유저 레벨
		public int lv { set ; get ; }
		//	경험치
		public int exp { set ; get ; }
		//	VIP
		public int vip_lv { set ; get ; }
		/// <summary>
		/// Gem amount still needed for the next VIP level, as sent with the user level.
		/// </summary>
		public int next_vip_gem { set ; get ; }
	}

	
	//	유저 재화 정보
	public class PAK_User_Money
	{
		//	골드
		public long gold_qty { set ; get ; }
		//	젬
		public long gem_qty { set ; get ; }
		//	스테미너 정보
		public PAK_TimeMoney stamina { set ; get ; }
		//	스킬 포인트 정보
		public PAK_TimeMoney skill_point { set ; get ; }
		//    정기결제 구독 형태 
		public int mpay_type { set; get ; }
		//    정기결제 구독 종료날짜 
		public DateTime mpay_end_date { set; get; }
		//  앱심사 인App심사 판별 플래그 (1 이면 심사중  앱인증시  0 으로 내려줌 )
		public int review_type { set; get; }
	}
    //   시간기본 재화
    public class PAK_TimeMoney
    {
		/// <summary>
		/// Current count of a currency that refills over time, such as stamina or skill points,
		/// with its cap in max_cnt.
		/// </summary>
		public int cnt { set ; get ; }
		public int max_cnt { set ; get ; }
		/// <summary>
		/// Reference time for refill timing, read together with rf_time; their unit and exact
		/// meaning are set on the server side.
		/// </summary>
		public DateTime mark_time { set ; get ; }
		public int rf_time { set ; get ; }
    }

	public class packet_GaCha
	{
		//	슈퍼랜덤 드로우 가능 횟수
		public int remain_n_cnt { set ; get ; }
		/// <summary>
		/// Time mark paired with the normal draw count, as sent by the server.
		/// </summary>
		public DateTime n_mktime { set ; get ; }
		//	슈퍼 프리미엄 드로우 가능 횟수
		public int remain_sp_cnt { set ; get ; }
		/// <summary>
		/// Time mark paired with the super premium draw count.
		/// </summary>
		public DateTime sp_mktime { set ; get ; }
	}

	//	케릭터 팩킷
	public class PAK_Character
	{
		//	유저가 대권 케릭터 인지 (리더전용)
		public int leader_type { set ; get ; }
		//	PID
		public long pid { set ; get ; }
		//	캐릭터 종류 고유번호
		public int character_id { set ; get ; }
		//	현재레벨
		public int lv { set ; get ; }
		//	현재 경험치
		public int exp { set ; get ; }
		//	현재성급
		public int star_lv  { set ; get ; }
		//	라운드 옵션 (
		public int round_lv { set ; get ; }
		//	스킬 정보 리스트
		public List<PAK_Skill> skill_list { set ; get ; }
		//	키 리스트 
		public List<PAK_Key> key_list { set ; get ; }
	}

	/// <summary>
	/// Owned item kind and the quantity held; subclasses add a level and then a pid for single
	/// owned instances.
	/// </summary>
	public class gitem
	{
		//	아이템 종류
		public int item_id { set ; get ; }
		//	소유 수량
		public int cnt { set ; get ; }
	}
	
	/// <summary>
	/// Item that also carries an enhancement level.
	/// </summary>
	public class gitem_lv : gitem
	{
		public int lv { set ; get ; }
	}
	
	/// <summary>
	/// Item with level that also has its own long pid, like owned characters.
	/// </summary>
	public class gitem_product : gitem_lv
	{
		public long pid { set ; get ; }
	}

	public class PAK_Skill
	{
		//	스킬 슬롯 번호 (폼 번호)
		public int idx { set ; get ; }
		//	스킬 고유 번호
		public int skill_id { set ; get ; }
		//	스킬 레벨
		public int lv { set ; get ; }
		//	키 셋팅 여부
		public bool	bUsed { set ; get ; }
	}

	public class PAK_Key
	{
		//	키 번호
		public int idx { set ; get ; }
		//	키 고유번호
		public int key_id { set ; get ; }		
		//	키 셋팅 여부
		public bool	bUsed { set ; get ; }
	}

	/************************************************
	 * 로긴/로칼 계정 조회
	 */

	public class ResponseFindLonginData : Response
	{
		//	로긴 아이디 + 패스워드가 있는 경우
		public FindUserInfo app_data { set ; get ; }
	}	

	public class FindUserInfo
	{
		//	유저 로칼 아이디 ( nick_id )
		public string user_id { set ; get ; }
		//	패스워드
		public string password { set ; get ; }
	}

	/************************************************
	 * 로긴 정보 입력
	 */

	public class ResponseInputLogin : Response
	{
		public InputUserInfo app_data { set ; get ; }
	}	

	public class InputUserInfo
	{
		public string user_id { set ; get ; }
		public string password { set ; get ; }
	}

	/************************************************
	 * 젬상점 정보를 요청해서 받는다.
	 */
	
	public class ResponseGemStore : Response
	{
		public AppDataGemStore app_data { set ; get ; }
	}	

	public class AppDataGemStore
	{
		public List<GemProduct> product_list { set ; get ; }
	}
	
	public class GemProduct
	{
		public int product_id { set ; get ; }
        public eITEM_MAIN_CATE main_cate { set; get; }
        public eLABEL_TYPE label_type { set; get; }
        /// <summary>
        /// True while the product still grants first_buy_gem on top of recv_gem for a first
        /// purchase.
        /// </summary>
        public bool is_first_buy { set ; get ; }
		public int recv_gem { set ; get ; }
		public int price_cash { set ; get ; }
		/// <summary>
		/// Extra gems given only while is_first_buy is true.
		/// </summary>
		public int first_buy_gem { set ; get ; }
	}
	
	/************************************************
	 * 젬상품 구입 요청
	 */
	
	public class ResponseBuyGem : Response
	{
		public AppBuyGem app_data { set ; get ; }
	}

	public class AppBuyGem
	{
		/// <summary>
		/// Gem balance after the purchase; recv_gem and bonus_gem are the parts that were added.
		/// </summary>
		public long gem_qty { set ; get ; }
		public int recv_gem { set ; get ; }
		public int bonus_gem { set ; get ; }
		/// <summary>
		/// VIP level after the purchase, with the gems still needed for the next one.
		/// </summary>
		public int vip_lv { set ; get ; }
		public int next_vip_gem { set ; get ; }
	}

	/************************************************
	 * 골드 구입
	 */

	public class ResponseBuyGold : Response
	{
		public BuyGoldAppData app_data { set ; get ; }
	}

	public class BuyGoldAppData
	{
		/// <summary>
		/// Balances after the exchange are long; the int fields below are the amounts spent and
		/// received in this one purchase.
		/// </summary>
		public long gem_qty { set ; get ; }
		public long gold_qty { set ; get ; }
		public int  spell_gem_qty { set ; get ; }
		public int  recv_gold_qty { set ; get ; }
		public int  recv_add_gold { set ; get ; }
		/// <summary>
		/// When true, jakpot_ratio and recv_jakpot_gold describe the extra gold on top of
		/// recv_gold_qty and recv_add_gold.
		/// </summary>
		public bool is_jakpot { set ; get ; }
		public int  jakpot_ratio { set ; get ; }
		public int  recv_jakpot_gold { set ; get ; }
	}

	/************************************************
	 * 스테미너 구입
	 */

	public class ResponseBuyStamina : Response
	{
		public AppDataBuyStamina app_data { set ; get ; }
	}

	public class AppDataBuyStamina
	{
		/// <summary>
		/// Gem balance after paying, with stamina after the purchase and the amounts spent and
		/// gained.
		/// </summary>
		public long gem_qty { set ; get ; }
		public int  stamina_qty { set ; get ; }
		public int  spell_gem_qty { set ; get ; }
		public int  recv_stamina_qty { set ; get ; }
	}
	
	public class ResponseBuyVipStamina : Response
	{
		public AppDataBuyVipStamina app_data { set ; get ; }
	}
	
	public class AppDataBuyVipStamina
	{
		public long gold_qty { set ; get ; }
		public long gem_qty { set ; get ; }
		public int stamina_qty { set ; get ; }
		/// <summary>
		/// Tells which currency paid for this purchase, gold or gems; spell_money_qty is in that
		/// currency.
		/// </summary>
		public eMONEY_TYPE money_type { set ; get ; }
		public int spell_money_qty { set ; get ; }
		public int recv_stamina_qty { set ; get ; }
	}
	//	스테이지 관련 정보
	public class AppStageInfo
	{		
		//	스테이지번호
		public int stage_id{ set ; get ; }
		//	클리어 체크
		public bool stage_clear_check { set ; get ; }
		//	스테이지 최고 별 갯수
		public int stage_user_star { set ; get ; } 
		//	클리어한 미션 종류 리스트
		public List<eSINARIO_MISSION_TYPE> clear_mission_list{ set ; get ; }
		//	남은횟수
		public int stage_remain_number { set ; get ; }
	}

	//	랜드마크 정보
	public class AppDateThemeStageList
	{		
		//	테마 스테이지 정보 
		public List<AppTemaStageInfo>  theme_list { set ; get ; }
		//	노말 스테이지 정보 
		public List<AppTemaStageInfo> normal_list { set ; get ; }
		//	하드 스테이지 정보 
		public List<AppTemaStageInfo> hard_list { set ; get ; }
	}

	public class AppTemaStageInfo
	{
		//	테마번호
		public int theme_id { set ; get ; }
		//	테마 클리어 체크
		public bool theme_clear_check { set ; get ; }
		//	테마 랜드마크  마크 획득 상태
		public eRAND_MARK_STATE rand_mark_state { set ; get ; }
		//	테마 랜드마크  마크 획득 시간 (획득시점에 셋팅)
		public DateTime rand_mark_time   { set ; get ; }
		//	테마 총 별의 갯수
		public int theme_total_star { set ; get ; }
		//	테마 유저 별갯수 
		public int theme_user_star { set ; get ; }

		//	스테이지 종보 리스트
		public List<AppStageInfo> stage_list { set ; get; }
	}

	//랜드마크 조회 응답패킷
	public class ResponseStageList : Response
	{
		public AppDateThemeStageList app_data { set ; get ; } 
	}

	/********************************
	 * 랜드 마크 보상 팩킷
	 */
	public class ResponseLandMarkReward : Response
	{
		public AppDataLandMarkReward app_data { set ; get ; } 
	}

	public class AppDataLandMarkReward
	{
		//	테마 랜드마크  마크 획득 시간
		public DateTime rand_mark_time { set ; get ; }
		//	보상으로 받은 젬 갯수
		public int get_gem { set ; get ; }
        //	현재 유저의 젬 갯수
        public long gem_qty { set; get; }
    }

	public class AppDateGameStart
	{
		/// <summary>
		/// Stamina state after entry cost is taken; this is packet_TimeMoney, not PAK_TimeMoney,
		/// though both have the same fields.
		/// </summary>
		public packet_TimeMoney stamina { set ; get ; }
	}

	//	게임 시작 응답
	public class ResponseGameStart : Response
	{
		public AppDateGameStart app_data { set ; get ; } 
	}

	public class packet_TimeMoney
	{
        /// <summary>
        /// Argument order differs from field order: MarkTime comes second but is stored as
        /// mark_time, the third field.
        /// </summary>
        public packet_TimeMoney(int Count, DateTime MarkTime, int MaxCnt, int RfTime)
        {
            cnt = Count;
            max_cnt = MaxCnt;
            mark_time = MarkTime;
            rf_time = RfTime;
        }

        public int cnt { set; get; }
        public int max_cnt { set; get; }
        public DateTime mark_time { set; get; }
        public int rf_time { set; get; }
    }



	public class AppDateClear
	{
		/// <summary>
		/// Ticket item used to clear the stage, with its item data as sent back.
		/// </summary>
		public RewardPacket_Item clear_ticket { set ; get ; }		//	사용한 티켓
		public ItemResultResponse reward_list { set ; get ; }		//	최초보상	Item List
	}
	public class ResponseClearTicket : Response
	{
		public AppDateClear app_data { set ; get ; } 
	}

	/******************************************
	 *
	 *	아이템 보상 관련 팩킷
	 */

	public class ItemResultResponse
	{
		/// <summary>
		/// All lists start empty rather than null, so a reward with no entries of one kind can
		/// still be iterated without a null check.
		/// </summary>
		public List<PacketReward_Character> char_list	=	new List<PacketReward_Character>() ;
		public List<PacketReward_Item>	 	item_list	=	new List<PacketReward_Item>() ;
		public List<PacketReward_Gold>		gold_list	=	new List<PacketReward_Gold>() ;
		public List<PacketReward_RCash>		rcash_list	=	new List<PacketReward_RCash>() ;
		public List<PacketReward_LPoint>	league_point_list	=	new List<PacketReward_LPoint>() ;
		public List<PacketReward_Rshoes> stamina_list = new List<PacketReward_Rshoes>();
	}

	/**
	 * 스킬포인트 구입
	 */
	public class ResponseBuySkillPoint : Response
	{
		public AppDataBuySkillPoint app_data { set ; get ; }
	}

	public class AppDataBuySkillPoint
	{
		/// <summary>
		/// Gem balance here is int, while other responses hold gem totals as long.
		/// </summary>
		public int gem_qty { set ; get ; }
		public int skillpoint { set ; get ; }
	}

	/**
	 * 스킬 레벨업
	 */
	public class ResponseSkillLevelUp : Response
	{
		/// <summary>
		/// The response body is the refilling-currency state after the level up, not a separate
		/// app-data class.
		/// </summary>
		public packet_TimeMoney app_data { set ; get ; }
	}

	/**
	 * 스킬 슬롯 변경
	 */
	public class ResponseKeySlot : Response
	{
	}

	/**
	 * 캐릭터 강화
	 */
	public class ResponseCharacterUpgrade : Response
	{
	}

	/**
	 * 캐릭터 진화
	 */
	public class ResponseCharacterEvolution : Response
	{
	}

	/**
	 * 리더 캐릭터 변경
	 */
	public class ResponseChangeLeader : Response
	{
	}

	/**
	 * 아이템 강화
	 */
	public class ResponseItemLvUp : Response
	{
		public AppDataItemLvUp app_data { set ; get ; }
	}

	public class AppDataItemLvUp
	{
		public long gold_qty { set ; get ; }
		public int spell_gold { set ; get ; }
		//	리셋된 아이템 정보
		public gitem_lv	item { set ; get ; }
	}

	//	판매 아이템리스트
	public class ResponseItemSell : Response
	{
		public AppDataItemCell app_data { set ; get ; }
	}

	//	판매 결과 획득 골드
	public class AppDataItemCell
	{
		//	골드 
		public long gold_qty { set ; get ; }
	}

	//	아이템 경험치 사용
	public class ResponseItemUseExp : Response
	{
	}

	//	친구 조회
	public class ResponseFriendList : Response
	{
		public AppDataFriendList app_data { set ; get ; }
	}
	
	//	친구 리스트
	public class AppDataFriendList
	{
		/// <summary>
		/// Friends of every kind arrive in one list, told apart by friend_type.
		/// </summary>
		public List<Friend>	friend_list { set ; get ; }
	}
	
	//	친구 정보
	public class Friend
	{
		public eFRIEND_LIST_TYPE	friend_type { set ; get ; }	//	친구 종류
		public string friend_id	{ set ; get ; }					//	친구 아이디
		public string	friend_nickname	{ set ; get ; }			//	친구 닉네임
		public PAK_Character	friend_leader { set ; get ; }	//	친구 리더 케릭터
		public int	friend_lv { set ; get ; }					//	친구 레벨
		/// <summary>
		/// Time the friend entered its current friend_type state.
		/// </summary>
		public DateTime mark_date { set ; get ; }				//	해당 친구 종류가 된 시간
	}

	//	친구 요창 받은 정보
	public class ResponseFriendRequest : Response
	{
		/// <summary>
		/// This response uses Friend directly, not AppDataFriendRequest below.
		/// </summary>
		public Friend app_data { set ; get ; }
	}

	//	친구 요창 받은 정보
	public class AppDataFriendRequest
	{
		public string friend_id { set ; get ; }				//	친구 아이디
		public string	friend_nickname	{ set ; get ; }		//	친구 닉네임
		public PAK_Character	friend_leader { set ; get ; }	//	친구 리더 케릭터
		public int	friend_lv { set ; get ; }				//	친구 레벨
	}

	//	친구 요청 거절
	public class ResponseFriendDeny : Response
	{
	}

	//	친구 요청 승낙
	public class ResponseFriendAccept : Response
	{
	}

	//	친구 설정안함 처리
	public class ResponseFriendBlock : Response
	{
	}

	//	설정 안함 친구 목록의 친구를 다시 설정하도록 처리
	public class ResponseFriendBlockClear : Response
	{
	}
	
	//	친구 삭제 처리
	public class ResponseFriendDelete : Response
	{
	}

	public class ResponseGiftGem : Response
	{
		/// <summary>
		/// Gifting gems reuses the gem purchase result shape.
		/// </summary>
		public AppBuyGem app_data { set ; get ; }
	}


	

	public class RequestRank : Request
	{
	}
	public class ResponseRank : Response
	{
		public AppDataRank app_data { set ; get ; }
	}

	public class AppDataRank
	{
		/// <summary>
		/// Time span of the ranking period, kept as a TimeSpan rather than an end date.
		/// </summary>
		public TimeSpan period_date { set; get; }
		public List<RankInfo> rank_list { set; get; }
	}

	public class RankInfo
	{
		public eRANK_TYPE type { set; get; }
		/// <summary>
		/// The user's own rank and score for this ranking type, apart from the listed users.
		/// </summary>
		public int my_ranking { set; get; }
		public int my_score { set; get; }
		public List<RankUser> user_list { set; get; }
	}

	public class RankUser
	{
		public int ranking { set; get; }
		public string nickname { set; get; }
		public string user_id { set; get; }
		public int value { set; get; }
		public int costume_id { set; get; }		//	코스튬 아이디
		public string country { set; get; }		//	국가 코드
	}




	public class RequestLeague : Request
	{
	}
	public class ResponseLeague : Response
	{
		public AppDataLeague app_data { set; get; }
	}

	public class AppDataLeague
	{
		public int league_max { set; get; }
		public int league_min { set; get; }
		/// <summary>
		/// League points are long, like the other running totals.
		/// </summary>
		public long next_league_point { set; get; }
		public long league_point { set; get; }
		public int first_win_count { set; get; }
		public int second_win_count { set; get; }
		public int third_win_count { set; get; }
		public int user_honor_count { set; get; }
		/// <summary>
		/// User standing as a fraction or percent, the only double in these packets.
		/// </summary>
		public double user_percent { set; get; }

		public int npc_first_count { set; get; }
		public int npc_second_count { set; get; }
		public int npc_third_count { set; get; }

		public TimeSpan period_date { set; get; }

		
		public List<HallOfFame> honor_list { set; get; }



		public PacketLeague league { set; get; }
	}

	public class HallOfFame
	{
		public int fame_no { set; get; }
		public List<HallOfFameUser> user_list { set; get; }
	}

	public class HallOfFameUser
	{
		public int ranking { set; get; }
		public string user_id { set; get; }
		public string nickname { set; get; }

		public ePLATFORM_TYPE platform_type { set; get; }
		public string platform_id { set; get; }

		public int costume_id { set; get; }

		//	국가 코드
		public string country { set; get; }
	}


	// 컨티뉴 패킷
	public class ResponseGameReload : Response
	{
		public AppDateReload app_data { set; get; }
	}

	public class AppDateReload
	{
		public long gem_qty { set; get; }
	}

	////////////////////////////////////////////////////티켓 컨티뉴
	public class AppDateTicketReload
	{
		public RewardPacket_Item use_ticket { set; get; }      //	사용된 아이템 정보
	}

	// 컨티뉴 패킷
	public class ResponseTicketGameReload : Response
	{
		public AppDateTicketReload app_data { set; get; }
	}
	public class ResponseGameResult : Response
	{
		public AppDateGameResult app_data{ set ; get ; }
	}

	public class AppDateGameResult
	{
		public int user_level	{ set ; get ; }		//	User 레벨
		public int user_exp	{ set ; get ; }			//	User 경험치
		public int user_get_exp	{ set ; get ; }		//	User 획득 경험치

        public long gem_qty { set; get; }
        public long gold_qty { set; get; }
		public int npc_clear_gold { set ; get ; }
		public int character_lv { set ; get ; } 		//	케릭터 레벨
		public int character_exp	{ set ; get ; }		//	케릭터 경험치
		public int character_get_exp { set ; get ; }	//	케릭터 획득 경험치

		public ItemResultResponse reward_list	{ set ; get ; }		//	최초보상	Item List

	}	

	/*--------------------------------
	 *	 [  과정 ] pvp
	 -------------------------------*/
	public class ResponsePvpEnter : Response
	{
		public	AppDataPvpEnter app_data { set ; get ; }
	}

	public class AppDataPvpEnter
	{
		/// <summary>
		/// Own deck is sent as character pids, long like PAK_Character.pid.
		/// </summary>
		public List<long> user_deck_list { set ; get ; }	//	내 덱 리스트
		public EnemyInfo			enemy { set ; get ; }	//	상대
		public int					ranking { set ; get ; }	//	내 랭킹
		public int					win_cnt { set ; get ; }	//	연승 카운트
	}

	public class EnemyInfo
	{
		public string				nickname { set ; get ; }	//	상대 유저명
		public int					lv { set ; get ; }			//	상대 유저 레벤
		/// <summary>
		/// Enemy characters carry their own stats and skills, since they are not in the user's own
		/// character list.
		/// </summary>
		public List<EnemyCharacter> deck_list { set ; get ; }	//	상대 케릭터
	}

	public class EnemyCharacter
	{
		public int		char_id { set ; get ; }				//	케릭터 번호
		public int		lv { set ; get ; }					//	레벨
		public int		star_lv { set ; get ; }				//	성급 ( 진화 단계 )
		public int		round_lv { set ; get ; }				//	라운딩
		public List<PAK_Skill>	skill_list { set ; get ; }	//	스킬 리스트
	}

	//	pvp 재섭틀
	public class ResponsePvpRefresh : Response
	{
		public	AppDataPvpRefresh app_data { set ; get ; }
	}

	public class AppDataPvpRefresh
	{
		public	long			gold_qty { set ; get ; }	// 결과로 보유한 골드
		public	EnemyInfo		enemy { set ; get ; }		// 새로운 상대의 정보
	}

	public class ResponsePvpStart : Response
	{
		public AppDataPvpStart app_data { set ; get ; }
	}

	public class AppDataPvpStart
	{
		public int	play_cnt { set ; get ; }	//	PvP 플레이 횟수
	}
	//　・PVP 종료

	public class ResponsePvpResult : Response
	{
		public AppDataPvpResult app_data { set ; get ; }
	}

	public class AppDataPvpResult
	{
		public int user_level { set ; get ; }		// 내 레벨
		public int user_exp   { set ; get ; }		// 내 경험치
		public int user_get_exp { set ; get ; }		// 내 획득 경험치
        public long gem_qty { set; get; }
        public long gold_qty { set; get; }
        public int	 ranking { set ; get ; }		// 내 랭킹
		public int	 inc_ranking { set ; get ; }	// 내 랭킹 증가치

		/// <summary>
		/// Per-character experience after the match, matched to owned characters by char_pid.
		/// </summary>
		public List<CharacterInfo> deck_list { set ; get ; }	//	케릭터 리스트

		public ItemResultResponse	reward_list { set ; get ; }	// 보상 리스트
	}

	public class CharacterInfo
	{
		public long char_pid { set ; get ; }	//	캐릭터 유니크 번호
		public int	lv { set ; get ; }			//	레벨
		public int	exp { set ; get ; }			//	경험치
		public int	recv_exp { set ; get ; }	//	획득 경험치
	}


	//	팀전 유저가 이겼을 경우 준비 요청
	public class ResponseTeamPvpEnter : Response
	{
		/// <summary>
		/// Team PvP entry, refresh and start reuse the single PvP data shapes.
		/// </summary>
		public	AppDataPvpEnter app_data { set ; get ; }
	}
	//	팀전 유저가가 준비상태에서 상대 새로고침
	public class ResponseTeamPvpRefresh : Response
	{
		public	AppDataPvpRefresh app_data { set ; get ; }
	}
	//	팀전 유저 게임 시작
	public class ResponseTeamPvpStart : Response
	{
		public AppDataPvpStart app_data { set ; get ; }
	}






	

		

		

		/***	소모품 상점	***/
	public class ResponseItemShop : Response
	{
		public AppDataItemShop app_data { set ; get ; }
	}
	//　・소모품 상점 정보
	public class AppDataItemShop
	{
		public DateTime mark_time { set; get; }		// 소모품 상점 갱신시간
		/// <summary>
		/// Refresh period is given in minutes, counted from mark_time.
		/// </summary>
		public int refresh_period { set; get; }		// 소모품 상점 새로고침 주기(분 단위)
		public List<Sale_Items> cell_item_list { set; get; }	// 판매 아이템 리스트
		public long		user_gem_qty { set ; get ; }	//	현재 유저의 젬 수량
	}
	public class ResponseItemShopRefresh : Response
	{
		public AppDataItemShop app_data { set ; get ; }
	}

	public class ResponseItemBuy : Response
	{
		public AppDataItemBuy app_data { set ; get ; }
	}
	public class AppDataItemBuy
	{
		//	유저 보유 골드
		public long	 user_gold_qty { set ; get ; }

		//	유저 보유 젬
		public long	 user_gem_qty { set ; get ; }
	}

	public class ResponseBuyModeReset : Response
	{
		public AppDataBuyModeReset app_data { set ; get ; }
	}
	public class AppDataBuyModeReset
	{
		public long		gem_qty { set ; get ; }				//	현재 유저의 젬 수량
		public int		refresh_count { set ; get ; }		//	새로고침을 한 횟수

		/// <summary>
		/// Daily count state for PvP resets after this purchase.
		/// </summary>
		public DailyCount pvp_reset { set ; get ; }
	}

	//　・럭키 드로우
	public class ResponseLuckyExecute : Response
	{
		public LuckyResult app_data { set; get; }
	}

	public class LuckyResult
	{
		public long gem { set; get; }				//    보유한 젬
		public long gold { set; get; }              //    보유한 골드
		/// <summary>
		/// Ticket spent on the draw; the drawn rewards come in item_list.
		/// </summary>
		public RewardPacket_Item	 use_ticket { set; get; }      //	사용된 아이템 정보

		//	리셋된 아이템 정보
		public ItemResultResponse item_list { set; get; }
	}
}
