namespace GALBENO.PACKET
{
    /// <summary>
    /// 미션 메인 정보
    /// </summary>
    public class MTB_MISSION_MST
    {
        public MTB_MISSION_MST() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 미션 번호
        /// </summary>
        public int mission_idx { get; set; }
        /// <summary>
        /// 미션 타이틀 텍스트
        /// </summary>
        public int mission_name_pack_v { get; set; }
        /// <summary>
        /// 미션 설명 텍스트
        /// </summary>
        public int mission_explain_pack_v { get; set; }
        /// <summary>
        /// 캐릭터 일러스트 이미지 번호
        /// </summary>
        public int mission_image { get; set; }
        /// <summary>
        /// 콘텐츠 오픈 조건
        /// </summary>
        public int mission_open_con { get; set; }
        /// <summary>
        /// 콘텐츠 오픈 가격 (0~9)
        /// </summary>
        public int mission_open_pay { get; set; }
    }

    /// <summary>
    /// 상세 보상 정보
    /// </summary>
    public class MTB_MISSION_DETAIL_MST
    {
        public MTB_MISSION_DETAIL_MST() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 유니크 키
        /// </summary>
        public int mission_data_idx { get; set; }
        /// <summary>
        /// 미션 키
        /// </summary>
        public int mission_idx { get; set; }
        /// <summary>
        /// 해당 키에 포함되는 종별
        /// </summary>
        public int mission_league { get; set; }
        /// <summary>
        /// 승리 항목
        /// </summary>
        public int mission_win_pack_v { get; set; }
        /// <summary>
        /// 승리 수
        /// </summary>
        public int mission_win_count { get; set; }
        /// <summary>
        /// 제한시간
        /// </summary>
        public int mission_timer { get; set; }
        /// <summary>
        /// 동일 미션키 합산 확률
        /// </summary>
        public double mission_chance { get; set; }
    }

    /// <summary>
    /// 보상 정보
    /// </summary>
    public class MTB_MISSION_REWARD_MST
    {
        public MTB_MISSION_REWARD_MST() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 유니크 값
        /// </summary>
        public int mission_reward_idx { get; set; }
        /// <summary>
        /// 미션 데이터 번호
        /// </summary>
        public int mission_data_idx { get; set; }
        /// <summary>
        /// 보상 대상 리그
        /// </summary>
        public eLEAGUE_TYPE mission_reward_league { get; set; }
        /// <summary>
        /// 누적 성공 횟수
        /// </summary>
        public int mission_standing { get; set; }
        /// <summary>
        /// 보상 종류
        /// 80001(골드)
        /// 80002(유료 다이아)
        /// 80008(아이템)
        /// </summary>
        public eITEM_MAIN_CATE mission_reward_type { get; set; }
        /// <summary>
        /// 아이템 번호(골드 = 0, 유료 다이아 = 0, 아이템 AI CREW번호...)
        /// </summary>
        public int mission_reward_target_idx { get; set; }
        /// <summary>
        /// 보상량
        /// </summary>
        public int mission_reward_amount { get; set; }
    }

    /// <summary>
    /// 맵 데이터
    /// </summary>
    public class MTB_MISSION_MAP_MST
    {
        public MTB_MISSION_MAP_MST() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 유니크 값
        /// </summary>
        public int mission_map_idx { get; set; }
        /// <summary>
        /// 미션 테마 복합 번호
        /// </summary>
        public int mission_idx { get; set; }
        /// <summary>
        /// 해당 종별
        /// </summary>
        public int mmap_league { get; set; }
        /// <summary>
        /// 해당 테마
        /// </summary>
        public int mmap_theme { get; set; }
        /// <summary>
        /// 맵 이름 번호
        /// </summary>
        public int mmap_name { get; set; }
        /// <summary>
        /// 해당 테마-종별의 선택 확률
        /// </summary>
        public double mission_chance { get; set; }
    }

    /// <summary>
    /// 보상 테이블
    /// </summary>
    public class MTB_MISSION_INSTANCE_MST
    {
        public MTB_MISSION_INSTANCE_MST() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 보상 종별
        /// </summary>
        public int m_instance_idx { get; set; }
        /// <summary>
        /// 아이템 번호
        /// </summary>
        public int item_idx { get; set; }
    }

    /// <summary>
    /// 퀴즈 테이블
    /// </summary>
    public class MTB_QUIZ_MST
    {
        public MTB_QUIZ_MST() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 유니크 번호
        /// </summary>
        public int quiz_idx { get; set; }
        /// <summary>
        /// 미션 번호
        /// </summary>
        public int mission_idx { get; set; }
        /// <summary>
        /// 해당 리그(미션))
        /// </summary>
        public int league { get; set; }
        /// <summary>
        /// 퀴즈 텍스트
        /// </summary>
        public int question { get; set; }
        /// <summary>
        /// 퀴즈 답안(ox 표시용 이미지)
        /// </summary>
        public int answer { get; set; }
        /// <summary>
        /// 퀴즈 출제 확률
        /// </summary>
        public double quiz_per { get; set; }
    }

    /// <summary>
    /// 점액단지 메타밸류
    /// </summary>
    public class MTB_GOURD_MST
    {
        public MTB_GOURD_MST() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 유니크 값(1 ~ 4)
        /// </summary>
        public int atk_item_idx { get; set; }
        /// <summary>
        /// 아이템 이미지 번호(메타룰연동)
        /// </summary>
        public int atk_item_image { get; set; }
        /// <summary>
        /// 사냥 포인트 양 
        /// </summary>
        public int atk_item_power { get; set; }
        /// <summary>
        /// 사냥포인트의 60% 값
        /// </summary>
        public double atk_item_per { get; set; }
    }

    /// <summary>
    /// NPC 정보 마스터
    /// </summary>
    public class MTB_HUNTER_NPC
    {
        public MTB_HUNTER_NPC() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 유니크 값
        /// </summary>
        public int hnpc_idx { get; set; }
        /// <summary>
        /// 이미지 번호(메타룰연동)
        /// </summary>
        public int hnpc_img { get; set; }
        /// <summary>
        /// 태그 값(메타룰연동)
        /// </summary>
        public int hnpc_tag_idx { get; set; }
        /// <summary>
        /// 획득 포인트 양
        /// </summary>
        public int hnpc_point { get; set; }
    }

    /// <summary>
    /// 리그 NPC 정보 마스터
    /// </summary>
    public class MTB_HUNTER_LEAGUE_NPC
    {
        /// <summary>
        /// League NPC mix; up to four NPC indexes per league.
        /// </summary>
        public MTB_HUNTER_LEAGUE_NPC() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 알 껍데기 리그 번호(0 - 엘리트1 , 1 - 엘리트 2)
        /// </summary>
        public int league_idx { get; set; }
        /// <summary>
        /// 리그 별 발생 몬스터 합계(메타룰연동)
        /// </summary>
        public int hnpc_amount { get; set; }
        /// <summary>
        /// NPC 인덱스 값(메타룰연동)
        /// </summary>
        public int hnpc_idx_0 { get; set; }
        /// <summary>
        /// NPC 인덱스 값(메타룰연동)
        /// </summary>
        public int hnpc_idx_1 { get; set; }
        /// <summary>
        /// NPC 인덱스 값(메타룰연동)
        /// </summary>
        public int hnpc_idx_2 { get; set; }
        /// <summary>
        /// NPC 인덱스 값(메타룰연동)
        /// </summary>
        public int hnpc_idx_3 { get; set; }
    }

    /// <summary>
    /// Star grade chances per league.
    /// </summary>
    public class MTB_HUNTER_STAR
    {
        public MTB_HUNTER_STAR() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 유니크 값(0 - 엘리트1 , 1 - 엘리트 2)
        /// </summary>
        public int league_idx { get; set; }
        /// <summary>
        /// ai별 1성 확률(메타룰연동)
        /// </summary>
        public double star1_per { get; set; }
        /// <summary>
        /// ai별 2성 확률(메타룰연동)
        /// </summary>
        public double star2_per { get; set; }
        /// <summary>
        /// ai별 3성 확률(메타룰연동)
        /// </summary>
        public double star3_per { get; set; }
        /// <summary>
        /// ai별 4성 확률(메타룰연동)
        /// </summary>
        public double star4_per { get; set; }
        /// <summary>
        /// ai별 5성 확률(메타룰연동)
        /// </summary>
        public double star5_per { get; set; }
    }

    public class MTB_HUNTER_STAT
    {
        public MTB_HUNTER_STAT() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// NPC 별 성등급
        /// </summary>
        public int hnpc_star_grade { get; set; }
        /// <summary>
        /// NPC 별 공격 계수
        /// </summary>
        public int hnpc_ac { get; set; }
        /// <summary>
        /// NPC 별 반응 계수
        /// </summary>
        public double hnpc_rc { get; set; }
    }

    /// <summary>
    /// AI type chances per league.
    /// </summary>
    public class MTB_HUNTER_NPC_RATIO
    {
        public MTB_HUNTER_NPC_RATIO() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 유니크 값(0 - 엘리트1 , 1 - 엘리트 2)
        /// </summary>
        public int league_idx { get; set; }
        /// <summary>
        /// AI1 퍼센트 값
        /// </summary>
        public double ai1_per { get; set; }
        /// <summary>
        /// AI2 퍼센트 값
        /// </summary>
        public double ai2_per { get; set; }
        /// <summary>
        /// AI3 퍼센트 값
        /// </summary>
        public double ai3_per { get; set; }
        /// <summary>
        /// AI4 퍼센트 값
        /// </summary>
        public double ai4_per { get; set; }
        /// <summary>
        /// AI5 퍼센트 값
        /// </summary>
        public double ai5_per { get; set; }
    }
}
