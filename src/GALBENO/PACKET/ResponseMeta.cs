using System.Collections.Generic;
namespace GALBENO.PACKET
{
    /// <summary>
    /// System master tables sent at startup.
    /// </summary>
    public class MetaSystemData
    {
        /// <summary>
        /// 게임 설정 데이터
        /// </summary>
        public MTB_GAME_MGR meta_game_mgr { get; set; }
        /// <summary>
        /// 국가 코드 데이터
        /// </summary>
        public List<MTB_COUNTRY_MST> meta_country_list { get; set; }
        /// <summary>
        /// 메뉴 관련 데이터
        /// </summary>
        public List<MTB_MENU_MST> meta_menu_list { get; set; }
        /// <summary>
        /// 소셜 관련 데이터
        /// </summary>
        public List<MTB_SOCIAL_MST> meta_social_list { get; set; }
        /// <summary>
        /// 게임 테마 데이터
        /// </summary>
        public List<MTB_THEMA_MST> meta_thema_list { get; set; }
        /// <summary>
        /// 부츠 애니메이션 속도 관련 데이터
        /// </summary>
        public List<MTB_RSHOES_STAT_MST> meta_rshoes_stat_list { get; set; }
    }

    /// <summary>
    /// Character, costume, stat, name tag and costume price tables.
    /// </summary>
    public class MetaCharacterData
    {
        /// <summary>
        /// 캐릭터 데이터
        /// </summary>
        public List<MTB_CHAR_MST> meta_char_list { get; set; }
        /// <summary>
        /// 코스튬 데이터
        /// </summary>
        public List<MTB_COSTUME_MST> meta_costume_list { get; set; }
        /// <summary>
        /// 캐릭터,코스튬 능력치 데이터
        /// </summary>
        public List<MTB_STAT_MST> meta_stat_list { get; set; }
        /// <summary>
        /// 캐릭터 호칭/닉네임 데이터
        /// </summary>
        public List<MTB_NAMETAG_MST> meta_nametag_list { get; set; }
        /// <summary>
        /// 코스튬 가격 데이터
        /// </summary>
        public List<MTB_COSTUME_MONEY_MST> meta_costume_money_list { get; set; }
        /// <summary>
        /// 캐릭터 성급별 능력치 데이터 (the run's stats by star grade)
        /// </summary>
        public List<MTB_STAR_LVDATA> meta_star_lvdata_list { get; set; }
    }

    /// <summary>
    /// Store products and the item table.
    /// </summary>
    public class MetaStoreData
    {
        /// <summary>
        /// 상점 상품 데이터 (캐쉬템, 프리미엄, VIP 포함)
        /// </summary>
        public List<MTB_PRODUCT_MST> meta_product_list { get; set; }
        /// <summary>
        /// 포션, 부스팅, 강화 아이템 데이터
        /// </summary>
        public List<MTB_ITEM_MST> meta_item_data_list { get; set; }
    }

    /// <summary>
    /// Endless mode master tables.
    /// </summary>
    public class MetaUnlimitData
    {
        /// <summary>
        /// 무한모드 맵 속도 리스트
        /// </summary>
        public List<MTB_UNLIMIT_SPEED_MST> meta_unlimit_speed_list { get; set; }
        /// <summary>
        /// 무한모드 맵 리스트
        /// </summary>
        public List<MTB_UNLIMIT_MAP_MST> meta_unlimit_map_list { get; set; }
        /// <summary>
        /// 무한모드 챌린지 데이터
        /// </summary>
        public List<MTB_CHALLENGE_MST> meta_challenge_list { get; set; }
        /// <summary>
        /// 무한모드 챌린지 메뉴 리스트
        /// </summary>
        public List<MTB_CHALLENGE_MENU_MST> meta_challenge_menu_list { get; set; }
        /// <summary>
        /// 무한모드 챌린지 보상 데이터
        /// </summary>
        public List<MTB_CHALLENGE_REWARD_MST> meta_challenge_reward_list { get; set; }
        /// <summary>
        /// 무한모드 플래그 SI 보상 리스트
        /// </summary>
        public List<MTB_CORRECTION_MST> meta_correction_list { get; set; }
        /// <summary>
        /// 부활 패턴 (게임마다 결과가 달라진다)
        /// </summary>
        public List<MTB_REVIVAL_MST> meta_revival_list { get; set; }
        /// <summary>
        /// 미션 보상 아이템 리스트
        /// </summary>
        public List<MTB_UNLIMIT_INSTANCE_MST> meta_unlimit_instance_list { get; set;}

        /// <summary>
        /// 무한모드 죄회한 맵 데이터 가공
        /// </summary>
        public void SetUnlimitMapData()
        {
            if (meta_unlimit_speed_list != null)
            {
                for (int i = 0; i < meta_unlimit_speed_list.Count; ++i)
                    meta_unlimit_speed_list[i].SetData();
            }

            if (meta_unlimit_map_list != null)
            {
                for (int i = 0; i < meta_unlimit_map_list.Count; ++i)
                    meta_unlimit_map_list[i].SetData();
            }
        }
    }

    /// <summary>
    /// Mission mode master tables.
    /// </summary>
    public class MetaMissionData
    {
        /// <summary>
        /// 기본 목록
        /// </summary>
        public List<MTB_MISSION_MST> meta_mission_list { get; set; }
        /// <summary>
        /// 상세 목록
        /// </summary>
        public List<MTB_MISSION_DETAIL_MST> meta_mission_detail_list { get; set; }
        /// <summary>
        /// 보상 목록
        /// </summary>
        public List<MTB_MISSION_REWARD_MST> meta_mission_reward_list { get; set; }
        /// <summary>
        /// 맵 목록
        /// </summary>
        public List<MTB_MISSION_MAP_MST> meta_mission_map_list { get; set; }
        /// <summary>
        /// 보상 리스트
        /// </summary>
        public List<MTB_MISSION_INSTANCE_MST> meta_mission_instance_list { get; set; }
        /// <summary>
        /// 제로미션 퀴즈 리스트
        /// </summary>
        public List<MTB_QUIZ_MST> meta_quiz_list { get; set; }
    }

    public class MetaItemData
    {
        /// <summary>
        /// 아이템 데이터
        /// </summary>
        public List<MTB_ITEM_MST> meta_item_data_list { get; set; }
    }

    /// <summary>
    /// Skill master data and per-level values.
    /// </summary>
    public class MetaSkillData
    {
        /// <summary>
        /// 스킬 데이터
        /// </summary>
        public List<MTB_SKILL_MST> meta_skill_list { get; set; }
        /// <summary>
        /// 스킬 레벨 데이터
        /// </summary>
        public List<MTB_SKILL_LVDATA> meta_skill_lvdata_list { get; set; }
    }

    /// <summary>
    /// 유저 메타 정보
    /// </summary>
    public class RequestUserMeta
    {
        public RequestUserMeta(){ }
    }

    public class ResponseSystemMeta : Response
    {
        public ResponseSystemMeta() { }
        public MetaSystemData app_data { get; set; }
    }


    /// <summary>
    /// 스테이지 메타 정보
    /// </summary>
    public class RequestStageMeta
    {
        public RequestStageMeta() { }
    }

    /// <summary>
    /// 무한모드 메타
    /// </summary>
    public class ResponseUnlimitMeta : Response
    {
        public ResponseUnlimitMeta() { }
        public MetaUnlimitData app_data { get; set; }
    }

    /// <summary>
    /// 캐릭터 메타 정보
    /// </summary>
    public class RequestCharacterMeta
    {
        public RequestCharacterMeta() { }
    }

    /// <summary>
    /// 캐릭터 메타
    /// </summary>
    public class ResponseCharacterMeta : Response
    {
        public ResponseCharacterMeta() { }
        public MetaCharacterData app_data { get; set; }
    }

    /// <summary>
    /// 상점 아이템 정보
    /// </summary>
    public class RequestStoreMeta
    {
        public RequestStoreMeta() { }
    }

    /// <summary>
    /// 상점 메타
    /// </summary>
    public class ResponseStoreMeta : Response
    {
        public ResponseStoreMeta() { }
        public MetaStoreData app_data { get; set; }
    }

    /// <summary>
    /// 아이템 메타 정보
    /// </summary>
    public class RequestItemMeta
    {
        public RequestItemMeta() { }
    }

    /// <summary>
    /// 아이템 메타
    /// </summary>
    public class ResponseItemMeta : Response
    {
        public ResponseItemMeta() { }
        public MetaItemData app_data { get; set; }
    }

    /// <summary>
    /// 스킬 메타 정보
    /// </summary>
    public class RequestSkillMeta
    {
        public RequestSkillMeta() { }
    }

    /// <summary>
    /// 스킬 메타
    /// </summary>
    public class ResponseSkillMeta : Response
    {
        public ResponseSkillMeta() { }
        public MetaSkillData app_data { get; set; }
    }

    /// <summary>
    /// 미션 메타 정보
    /// </summary>
    public class RequestMissionMeta
    {
        public RequestMissionMeta() { }
    }

    /// <summary>
    /// 미션 메타
    /// </summary>
    public class ResponseMissionMeta : Response
    {
        public ResponseMissionMeta() { }
        public MetaMissionData app_data { get; set; }
    }

    /// <summary>
    /// 컨텐츠 메타 정보
    /// </summary>
    public class RequestContentsMeta
    {
        public RequestContentsMeta() { }
    }

    /// <summary>
    /// 컨텐츠 메타
    /// </summary>
    public class ResponseContentsMeta : Response
    {
        public ResponseContentsMeta() { }
        public MetaContentsData app_data { get; set; }
    }
}
