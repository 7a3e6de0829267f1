// 【[-숫자]】 connect server 쪽 오류
// 【[100이상]】 game connect server 쪽 오류
namespace GALBENO.PACKET
{
    /// <summary>
    /// 각 API가 공통으로 사용 하는 결과 코드 정의
    /// 요청 결과 code 값 = 숫자 형태의 string
    /// </summary>
    public class ResponseCode
    {
        #region 공용 오류 code
        /// <summary>
        /// Codes are numeric strings, so match them by string equality. "-1" and "-1000" are
        /// different codes, and comparing them as numbers would need a parse first.
        /// </summary>
        public const string SYSTEM_UNKNOWN_ERROR    = "-1000";  // 시스템 오류
        /// <summary>
        /// This is a separate code from REQUEST_PARAM_MISSING ("-1003"). Both mean a missing
        /// parameter, so a handler that cares about that case should check both values.
        /// </summary>
        public const string PARAMETER_MISSING       = "-1001";  // request parameter가 부족할 때
        public const string DB_QUERY_FAIL           = "-1002";  // selelct query 실패
        /// <summary>
        /// This shares its meaning with PARAMETER_MISSING but has its own value, so it cannot
        /// replace that constant.
        /// </summary>
        public const string REQUEST_PARAM_MISSING   = "-1003";  // 파라미터가 부족할 경우
        public const string DB_UNKNOWN_ERROR        = "-1004";  // DB 오류
        public const string LOG_DB_ERROR            = "-1005";  // logic DB 오류
        #endregion
        
        #region API - -100 부터 -200 까지
        /// <summary>
        /// The -100 to -135 values are server-side lookup and creation failures. The client can
        /// only report them; it cannot retry them away.
        /// </summary>
        public const string NOT_FOUND_USER_MST      = "-100";   // 해당 유저 정보가 없음
        public const string USER_INVEN_CREATE_FAIL  = "-101";   // 인벤토리 생성 실패
        public const string USER_VIP_LEVEL_FAIL     = "-102";   // 사용자 vip 파일 생성 실패
        public const string NOT_FOUND_INVENTORY_MST = "-103";   // 사용자 최초 인벤토리 정보가 없음
        public const string CREATE_USERID_FAIL      = "-104";   // 게스트 ID 생성 실패
        public const string CREATE_CHARACTER_FAIL   = "-105";   // 캐릭터 생성 실패
        public const string NOT_FOUND_USERID        = "-106";   // 해당 ID의 사용자 정보가 없음
        public const string TIME_UPDATE_FAIL        = "-107";   // 사용자의 누적 시간 갱신 실패
        public const string NOT_FOUND_CHARACTER_MST = "-108";   // 캐릭터 정보를 찾지 못함

        public const string NOT_FOUND_META_CHARACTER_MST = "-109";  // 메타에 캐릭터 정보를 찾지 못함
        /// <summary>
        /// This has the same comment text as NOT_FOUND_CHARACTER_MST ("-108") but a different
        /// value. Keep both, because the server may send either one.
        /// </summary>
        public const string NOT_FOUND_CHARACTER          = "-110";  // 캐릭터 정보를 찾지 못함
        public const string CREATE_MAILMST_FAIL          = "-111";  // 우편정보 생성실패
        public const string NOT_FOUND_FRIEND_MST         = "-112";

        public const string META_QUERY_FAIL     = "-113";   // Meta DB 실패
        public const string NOT_FOUND_MAILBOX   = "-114";   // MAILBOX 찾을수 없음 

        public const string AUTONICK_FAIL       = "-115";   // AUTONICK 실패

        public const string META_SKILL_LVDATA_FAIL = "-116";  // META_SKILL_LVDATA 가져오지 못함
        public const string META_CHAR_LNK_SKILL_FAIL = "-117";  // META_CHAR_LNK_SKILL 가져오기 실패
        public const string META_SKILL_FAIL = "-118";  // META_SKILL 가져오기 실패
        public const string META_ROUND_LVDATA_FAIL = "-119";  // META_ROUND_LVDATA 가져오기 실패
        public const string META_THEME_MST_FAIL = "-120";  // META_THEME_MST 가져오기 실패
        public const string NOT_FOUND_STAGE_MST = "-121";  // STAGE_MST 정보를 찾을수 없음
        public const string ALREADY_EXIST_STAGE_MST = "-122";   // 이미 STAGE_MST 에 등록된 정보
        public const string NOT_FOUND_USERLVUP = "-123";        // USERLVUP을 찾을수 없음
        public const string META_REVIVE_PRICE_FAIL 	= "-124";	// REVIVE_PRICE 가져오기 실패	
        public const string META_STAGE_MST_FAIL		= "-125";	// STAGE_MST 가져오기 실패	
        public const string META_DAILY_ITEMS_FAIL	= "-126";	// DAILY_ITEMS 가져오기 실패	
        public const string META_ITEM_TYPE_FAIL		= "-127";	// ITEM_TYPE 가져오기 실패	
        public const string NOT_FOUND_META_ITEM		= "-128";	// 메타에서 해당 아이템 찾을수 없음
        public const string META_ITEM_LVDATA_FAIL = "-129";     // META_ITEM_LVDATA 가져오지 못함
        public const string META_ITEM_CELL_MAX_FAIL = "-130";   // META_ITEM_CELL_MAX 가져오지 못함
        public const string META_STAR_LV_FAIL = "-131";         // META_STAR_LV 가져오기 실패
        public const string NOT_FOUND_ACHIEVEMENT_MST = "-132";  // 최대 레벨에서 도전과제 추가를 실패 한 경우.
        public const string META_ENJOY_FAIL = "-133";   // 애니정보 못읽음
        public const string NOT_FOUND_HAPPY_MST = "-134";  // HAPPY_MST 정보를 찾지 못함
        public const string NOT_FOUND_RANK_MST = "-135";  // META_RANK_MST 정보를 찾지 못함
        
        /// <summary>
        /// "-200" ends the -100 to -200 block. Values -136 to -199 have no constant here, so the
        /// client would see them as unknown codes.
        /// </summary>
        public const string FAILED_EXECUTE_DB_QUERY = "-200"; // DB 처리 실패
        #endregion

        #region 매직숍 응답 코드 -700 부터 -799까지
        public const string DAILY_STORE_META_FAIL   = "-700";   //데일리 스토어 000테이블 읽기 실패
        public const string DAILY_STORE_FAIL        = "-701";   //데일리 스토어 정보 읽기 실패
        public const string DAILY_STORE_UNKNOW_ERROR = "-702";  //데일리 스토어 알수 없는 에러
        public const string DAILY_STORE_META_ERROR  = "-703";   //데일리 스토어 메타 에러
        /// <summary>
        /// The name and the comment describe different things. Only the value "-704" decides which
        /// branch handles it.
        /// </summary>
        public const string VIP_STAMINA_OVER_COLIDX = "-704";   //데일리 스토어 정보 읽기 실패
        public const string MONEY_TYPE_FAIL     = "-705";     //해당 재화의 속성이 정의되지 않음
        public const string ITEM_STORE_MST_LOAD_FAIL  = "-706";    // 아이템 상점 정보 가져오기 실패
        public const string NOT_SELL_PRODUCT    = "-707";     //판매하지 않는 상품
        public const string WRONG_BUY_TYPE      = "-708";        //구입 타입 모순
        public const string WRONG_ITEM_TYPE     = "-709";        //아이템 타입 모존
        public const string NO_RATIO_VALUE_ON_COSTUME   = "-710"; // 코스튬에 레벨값이 없으니 비율 계산 불가
        public const string WRONG_RESERVE_IN_APP_CODE   = "-711"; // 인앱에 샵상품 코드 없음.
        #endregion 

        #region -800 부터 -899까지: 친구/차단 목록 관련
        /// <summary>
        /// "-800" and "-801" are negative, so they never collide with the positive friend codes
        /// "801" to "808" below.
        /// </summary>
        public const string NOT_FOUND_REQUEST_LIST  = "-800";
        public const string NOT_FOUND_LIST          = "-801";
        #endregion

        #region -900 부터 -999까지: 소켓 연결 시작 중에 DB 정보 초기화
        public const string USER_ITEM_MST_NOT_FOUND = "-900"; // USER_ITEM_MST에서 유저 아이템 정보를 찾을수 없음
        public const string USER_ITEM_STORE_FAIL    = "-901";   // USER_ITEM_STORE_MST의 유저 아이템 보관함 정보 조회 실패
        public const string USER_STORE_ITEM_NOT_FOUND = "-902"; // USER_ITEM_MST에서 유저 보관함 아이템 정보를 찾을수 없음
        public const string ITEM_DATA_QUERY_FAIL    = "-903";   // 유저 아이템 정보 조회 실패
        #endregion


        #region 플랫폼 서버 인증 오류 코드 -904 부터 
        /// <summary>
        /// This shares the -9xx range with the -900 to -903 DB codes. Tell them apart by their
        /// exact value, not by the range.
        /// </summary>
        public const string PLATFORM_NOT_FOUND_USER = "-904";   // 플랫폼 서버에 사용자 정보를 찾지 못함
        #endregion

        #region 이메일 인증 코드 -910 부터 -912
        public const string FAILED_AUTH_PLATFORM_GOOGLE = "-910";   // 구글 계정 인증 실패
        public const string FAILED_AUTH_PLATFORM_FACEBOOK = "-911";   // 페이스북 계정 인증 실패
        /// <summary>
        /// The three login-provider failures sit at -910 to -912, apart from the positive "2008" to
        /// "2010" Google and Facebook codes.
        /// </summary>
        public const string FAILED_AUTH_TOKEN_ON_GAME         = "-912";  // 유니티 Firebase 토큰 인증 문제
        #endregion

        #region 인앱결제 검증 오류 코드 -920 부터 -929
        public const string FAILED_INAPP_PAYMENT = "-920";   // 올바르지 않은 아이템 결제
        #endregion

        #region -1 ~ -10 : result_type 값의 의미: UI 처리시 필요
        /// <summary>
        /// The -1 and -10 values are result_type markers for UI handling, not error numbers. "-10"
        /// (EXPRIER) means the client must drop the session.
        /// </summary>
        public const string NONE    = "-1";    // 없음
        /// <summary>
        /// The name is kept as spelled because callers reference this identifier.
        /// </summary>
        public const string EXPRIER = "-10";    // 강제 접속 종료 해야 함
        #endregion

        #region 사용자 정보 생성 code -1
        /// <summary>
        /// Positive codes are business-rule outcomes such as a duplicate or a shortage. The user
        /// can usually act on them, unlike the negative system failures.
        /// </summary>
        public const string DUPLICATE_USERID            = "100";    // 사용자 계정 명 중복
        public const string DUPLICATE_NICKNAME          = "101";    // 사용자 닉네임 중복
        public const string DUPLICATE_DEVICE_ID         = "102";    // 디바이스 ID 중복
        public const string DUPLICATE_USERID_NICKNAME   = "103";    // 사용자 계정 / 닉네임 중복
        public const string DUPLICATE_PHONE_NUM         = "104";    // phone_num 중복
        public const string INVALID_USERR_ID            = "105";    // 없는 유저ID
        public const string WORONG_PASSWORD             = "106";    // 비밀번호 틀림
        #endregion


        //MTB_MAIL_MST
        #region 메일 정보 응답 code -5
        public const string EMPTY_MAIL_LIST = "501";        // 보유중인 메일이 없습니다.
        #endregion

        //MTB_SYSTEM_SAND
        #region 상점 구매 응답 code -7
        public const string LACK_GOLD           = "700";        // 소지 골드 부족
        /// <summary>
        /// "701" and "705" both block a purchase, but they have different causes: a count limit
        /// versus today's limit.
        /// </summary>
        public const string NO_MORE_BUY_GOLD    = "701";        // 더 이상 구매 불가(횟수)
        public const string LACK_GEM            = "702";        // 소지 젬 부족
        public const string WRONG_PRODUCT_ID    = "703";        // 메타 정보와 맞지 않음
        public const string NOT_ENOUGH_LEVEL_CONDITION = "704"; // 레벨 조건 불만족
        public const string NO_MORE_BUY_TODAY   = "705";        // 더 이상 구매 불가(오늘)
        public const string LACK_RCASH          = "706";        // 소지 R캐쉬 부족
        #endregion

        //MTB_FRIEND_MST, BLOCK_MST
        #region 친구 기능 응답 code -8
        public const string EMPTY_FRIEND_LIST       = "801";    // 보유중인 친구가 없음
        /// <summary>
        /// The 80x friend codes mirror the -80x list codes only in their digits. They are separate
        /// values.
        /// </summary>
        public const string FULL_FRIEND_LIST        = "802";    // 더 이상 친구 추가 불가능함
        public const string ALREADY_FRIEND_REQUEST_LIST   = "803";    // 이미 친구 프로세서 진행 중임
        public const string ALREADY_FRIEND_LIST     = "804";    // 이미 친구에 추가 됨
        public const string ALREADY_FRIEND_BLOCK_LIST = "805";    // 이미 차단 되어있음
        public const string FULL_BLOCK_LIST         = "806";    // 차단목록에 더 이상 추가 불가
        public const string NOT_FOUND_FRIEND        = "807";    // 타인의 아이디를 입력
        public const string FAILD_USER_REQUEST    = "808";    // 스스로에게 친구 신청
        #endregion 

        //MTB_ITEM_MST
        #region 아이템 사용 응답 code -9
        public const string ITEM_DELETE_FAIL    = "900";    // MTB_ITEM_MST DB fail
        /// <summary>
        /// These are item codes 900 to 911. "900" and "905" are both delete failures but distinct
        /// values.
        /// </summary>
        public const string NOT_FOUND_ITEM      = "901";    // 해당 PID 정보를 찾을수 없음
        public const string ITEM_TYPE_INVAILD   = "902";    // 사용/교체 할수 없는 아이템
        public const string ITEM_OVER_CELL_CNT  = "903";    // 착용가능 셀 개수 초과
        public const string ITEM_OVER_USE_CNT   = "904";    // 사용가능 개수 초과
        public const string DELETE_ITEM_FAIL    = "905";    // 아이템 삭제 적용 실패
        public const string ITEM_LV_MAX         = "906";    // 더 이상 강화 불가
        public const string NOT_CELLS_ITEM      = "907";    // 착용중인 아이템이 없습니다 
        public const string RANDITEM_FAIL       = "908";    // 랜덤 상점리스트 정보가 없음
        public const string NOT_ENOUGH_TIME_ITEM_SHOP_RELOAD = "909";    // 상점 리로드 시간이 아직 지나지 않음
        public const string FAILD_ADD_ITEM      = "910";    // 아이템 추가에 실패
        public const string FAILD_USE_ITEM      = "911";    // 사용 불가능한 아이템입니다.
        #endregion

        #region 스테이지 응답 code -10
        /// <summary>
        /// The stage block runs 1000 to 1014. The region label "-10" only reflects the leading
        /// digits.
        /// </summary>
        public const string NOT_ABLE_STAGE      = "1000";   //이전 스테이지 클리어를 하지 않음
        public const string OVER_RELOAD_CNT     = "1001";   //상점 리로드 제한 갯수 오버했음
        public const string NOT_FOUND_STAGE_INFO = "1002";  //유저에게 스테이지 정보를 찾을수 없음
        public const string NOT_FOUND_TEHME_STAGE_INFO = "1003"; // 유저에게 테마 진행정보를 찾을수 없음
        public const string NOT_FOUND_SINARIO_INFO = "1004";     // 시나리오 정보를 찾을수 없음
        public const string SINARIO_MODE_TYPE_MISS = "1005";    // 플레이 하려는 게임모드가 다름 
        public const string CLEAR_MISSION_ZERO = "1006";        // 클리어 미션 결과가 0임
        public const string NOT_CLEAR_MAIN_MISSION = "1007";        // 메인 미션을 클리어 하지 못함
        public const string ALREADY_EXIST_LANDMARK = "1008";        // 이미 같은 데이터가 있음
        public const string NOT_FOUND_LANDMARK_LIST = "1009";        // 랜드마크 신청내역 없음
        public const string NOT_ENOUGH_TIME_LANDMARK_REWARD = "1010"; // 받을수 있는 비전 보상이 없음
        public const string OVER_MAX_STAGE = "1011";    // 최대 스테이지 초과
        public const string NOT_ENOUGH_PLAY_COUNT = "1012"; // 남은 플레이 횟수 없음
        /// <summary>
        /// FAILD_RESULT_TYPE is spelled as declared, and callers depend on the identifier.
        /// </summary>
        public const string FAILD_RESULT_TYPE = "1013"; // 스테이지 클리어 조건 실패
        public const string ERROR_CHALLENGE_ID = "1014";    // 도전모드 Craete Id 에러
        #endregion

        #region 스태미나 응답 code -11
        /// <summary>
        /// Stamina and currency codes are 1100 to 1107. "1103" and "1105" share a comment but are
        /// distinct codes.
        /// </summary>
        public const string LACK_STAMINA        = "1100";   // 스태미너 포인트 부족
        public const string LACK_SKILLPOINT     = "1101";   // 기술포인트 포인트 부족
        public const string USER_EXP_FAIL       = "1102";   // 사용자 경험치 더하기 실패
        public const string ADD_GEM_FAIL        = "1103";   // Gem 추가 실패
        public const string BUY_GEM_FAIL        = "1104";   // Gem 구매 실패
        public const string ADD_ITEM_TYPE_FAIL  = "1105";   // Gem 추가 실패
        public const string OVER_DAILY_BUY_COUNT = "1106";    // 일일 구매 횟수 초과
        public const string ERROR_GET_MONEY     = "1107";   // 돈 수혈 하기 오류 
        #endregion

        #region 레벨업 및 출석 응답 code -20
        /// <summary>
        /// The region label says "-20", but the values are 2000 to 2011.
        /// </summary>
        public const string USER_LV_MAX         = "2000";   // 최대 레벨도달
        public const string ALREADY_DAILY_REWARD = "2001";  // 사용자가 이미 오늘 출석 보상을 받음
        public const string NOT_FOUND_ACTION    = "2002";   // DMUserDailyActionDic에 Action key가 없음
        public const string NOT_FOUND_DAILY_REWARD_ACTION = "2003";   // 사용자에게서 일일 보상 처리 오류
        public const string NOT_FOUND_DAILY_RESET_ACTION = "2004";   // 사용자에게서 일일 리셋 처리 오류
        public const string NOT_FOUND_ONCE_ACTION = "2005";   // 한번만 받는 item을 찾을수 없음
        public const string FAILD_ONCE_TYPE = "2006";   // 한번만 받는 item타입 오류
        /// <summary>
        /// The Google and Facebook failures here (2007 to 2010) are reported by the level-up and
        /// attendance flow, apart from the -910 to -912 login codes.
        /// </summary>
        public const string GOOGLE_TOKEN_USER_ID_NULL = "2007";   // 구글 토큰에서 유저 ID 에러
        public const string FAILD_GOOGLE_AUTH = "2008";   // 구글 인증 실패
        public const string NOT_MATCHED_FACEBOOK_API = "2009";   // 페이스북 apsID 에러
        public const string NOT_VALID_FACEBOOK_TOKEN = "2010";   // 페이스북 검증 실패
        public const string SAME_USER = "2011";  // 같은 유저

        #endregion

        #region 도전과제(업적) 응답 code -30
        /// <summary>
        /// The region label says "-30", but the values are 1200 to 1203, numerically below the
        /// 2000-series block above them.
        /// </summary>
        public const string NOT_FOUND_ACHIEVEMENT   = "1200";   // 해당 업적을 찾을 수 없음
        public const string NOT_COMPLETE_ACHIEVEMENT = "1201";  // 조건 을 만족하지 못함
        public const string ALREADY_REWARD_ACHIEVEMENT = "1202";    // 이미 보상을 수령함(일회성)
        public const string ALREADY_COMPLETE_ACHIEVEMENT = "1203";  // 이미 최대레벨에서 달성
        #endregion

        #region 기간 제한 상품 code -31
        public const string TIME_MONEY_UPDATE_FAIL = "1300";    // 기간 제한 상품 시간 갱신 실패
        public const string NOT_FOUND_DAILY_ITEM = "1301";    // DAILY_PID로 아이템 정보를 찾을수 없음
        public const string DAILY_ITEM_TYPE_MISS  = "1302";     // DAILY의 아이템 타입 오류
        #endregion

        #region 라운드 code -32
        /// <summary>
        /// The round block jumps from "1401" to "1403". There is no constant for 1402.
        /// </summary>
        public const string MISS_ROUND_LV       = "1400";   // 라운드 정보 찾을수 없음
        public const string ALREADY_MAX_LV      = "1401";   // 초월 완료
        public const string RANDOM_CHARCTER_RANGE_ERROR  = "1403";   // 캐릭터 랜덤 뽑기 하는 범위에 캐릭터가 없음
        public const string ALREADY_KEY_ITEM    = "1404";   // 라운드 업에 등록된 아이템이 아님
        public const string INVAILD_ROUND_KEY   = "1405";   // 등록된 요일 값이 아님  
        public const string CHAR_ROUND_LV_MAX   = "1406";   // 더 이상 초월 할 수 없음
        public const string NO_CHAR_ROUND_LVUP  = "1407";   // 초월 불가능한 캐릭터임
        public const string LACK_CHAR_LV        = "1408";   // 캐릭터 레벨이 부족함
        /// <summary>
        /// The deck codes 1409 to 1411 are team-battle start checks grouped under the round block.
        /// </summary>
        public const string DECK_COUNT_NOT_ENOUGH = "1409"; // 팀 배틀을 위한 캐릭터 수가 부족하여 시작할 수 없음
        public const string DECK_TEAMBATTLE_ERROR = "1410";     // 팀 배틀이 중복됨
        public const string NOT_FOUND_DECK = "1411";     // 유저가 가지고 있지 않은 Deck값으로 팀배틀을 시작함
        public const string ALREADY_SKILL_MAX_LV = "1412";    // 이미 스킬이 최대 레벨임
        public const string NOT_FOUND_COSTUME = "1413";    // 해당 캐릭터가 가지고 있는 아이템이 없음
        public const string FAILD_NAMETAG_GRADE_MATCH = "1414";    // 칭호의 등급이 캐릭터의 등급보다 높음
        public const string SKILL_LV_UP_ABLE_COUNT_EXCEED = "1415";     // 수련 횟수 초과
        public const string INVALID_STAR_GRADE = "1416"; // 요정승격 등급 ( 등급이 높을 수 없음 )
        public const string NOT_BUY_COSTUME_LEAGUE = "1417";    // 리그 코스튬을 구매하려하는 상황이 아님
        #endregion

        #region 특성 및 스킬 강화 code -33
        public const string NO_SKILL_LIST       = "1500";   // 강화가능한 스킬이 없음
        public const string NOT_FOUND_SKILL     = "1501";   // 해당 스킬을 찾을수 없음
        public const string ERROR_SKILL_TARGET_TYPE = "1502";   // 서버에서 요청한 스킬의 대상타입과 스킬 요청의 대상타입이 안맞음
        public const string DISABLE_SKILL = "1503";   // 해당 스킬은 이 캐릭터에서 사용불가
        public const string ALREADY_SKILL_LV_UP = "1504";  // 해당 캐릭터의 스킬 레벨이 해당 파트의 스킬 레벨보다 높음
        public const string ERROR_SKILL_STATUS_LV_UP = "1505"; // 해당 캐릭터의 스킬 레벨이 해당 파트의 스킬 레벨보다 높음
        /// <summary>
        /// This is a time-window throttle on skill training. Retrying later can succeed, unlike
        /// "1415", which is a count cap.
        /// </summary>
        public const string SKILL_LV_UP_TIME_PERIOD_ERROR = "1506"; // 스킬 글자 N분에 10회 이상의 수련을 받았습니다. 잠시후에 시도 가능합니다.
        #endregion

        #region 아이템 5 종선물 및 루시키 겜블 code -34
        public const string NOT_FOUND_ENJOY_LIST    = "1600";   // Enjoy(아이템 5종 선물 , 루시키 겜블) 이벤트 대상 정보 없음
        public const string NOT_END_DRAW            = "1601";   // 한가지 게임을 끝내지 않았을때
        public const string ERROR_BETTING_VALUE     = "1602";   // 배팅 설정 값이 잘못됨
        /// <summary>
        /// The comment allows only 0, 1, 2 and 3 as the enjoy type. Any other type value is
        /// reported with this code.
        /// </summary>
        public const string FAILD_ENJOY_TYPE        = "1603";   // 0 또는 1.2.3 의 값만 사용할수 있습니다.
        #endregion


        #region 행운권 응답코드 code -36
        /// <summary>
        /// The lucky-ticket codes 1700 to 1707 split free limits (1700, 1703, 1704, 1707) from bad
        /// meta config (1705, 1706).
        /// </summary>
        public const string FREE_LUCKY_COUNT_ERROR  = "1700";   // 이미 모두 정한 횟수의 MAX 값을 채움
        public const string LUCKY_ITEM_LIST_FAIL    = "1701";   // 행운권 리스트를 가져오지 못함
        public const string NOT_FOUND_LUCKY_ACTION  = "1702";   // 사용자에게서 일일 라키키 뽑기 정보를 찾을수 없음
        public const string NOT_EXECUTE_FREE_LUCKY  = "1703";   // 행운권 뽑기 횟수를 초과함
        public const string NOT_PERIOD_FREE_LUCKY   = "1704";   // 무료용 행운권뽑기 시간이 아직 지나지 않음
        public const string FAILD_LUCKY_TYPE        = "1705";   // 행운권 잘못된 메타 type  ( 무료 , 유료 )
        public const string FAILD_LUCKY_PRICE_TYPE  = "1706";   // 행운권 잘못됨 - 가격CASH type
        public const string NOT_EXECUTE_VIP_FREE_LUCKY = "1707";    //목록에 해당하는 VIP레벨 아님
        #endregion

        #region 파티 code -37
        public const string NOT_REWARD_HAPPY_STEP  = "1800";   // 단계가 아님
        #endregion

        #region 랭킹 code -38
        public const string ALREADY_RANK_MST  = "1900";   // 랭킹 DB에 등록되어 있음
        #endregion
        #region 인게임 통신 버전 체크 code -800 ~ -1000
        /// <summary>
        /// The version-check values are 80000 to 99999, not the -800 to -1000 that the region label
        /// states.
        /// </summary>
        public const string R_CHECK = "80000";
        public const string SERVER_T_CHECK = "80001";
        public const string SERVER_E_CHECK = "80002";
        /// <summary>
        /// "99998" is a client-version check code next to the game-version mismatch. Its meaning is
        /// given only by this name.
        /// </summary>
        public const string GUMSU_CLIENT_VERSION = "99998";
        /// <summary>
        /// "99999" refuses the connection outright, so the client cannot continue until its game
        /// version matches.
        /// </summary>
        public const string NOT_MATCH_GAMEVERSION = "99999"; // 게임 버전이 맞지 않아 접속이 불가합니다.
        #endregion
    }
}
