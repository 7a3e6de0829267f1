using System.Collections.Generic;

namespace GALBENO.PACKET 
{
    /// <summary>
	/// 사용자 레벨별 상승 수치 메타 정보 Hubris.MTB_USER_LVUP 테이블과 대응
	/// </summary>
	public class MTB_USER_LVUP
    {
        //user_lv, lvup_exp, max_stamina, character_max_lv
        public int user_lv { get; set; }
        /// <summary>
        /// The property names double as the field names the row is read by, so renaming one leaves
        /// that field unset.
        /// </summary>
        public int lvup_exp { get; set; }
        public int max_stamina { get; set; }
        public int character_max_lv { get; set; }
    }

    /// <summary>
    /// 사용자 레벨별 보상 메타 정보 Hubris.MTB_USER_LVUP_REWARD 테이블과 대응
    /// </summary>
    public class MTB_USER_LVUP_REWARD
    {
        // user_lv, reward_type, reward_sort, reward_count
        public int user_lv { get; set; }
        /// <summary>
        /// reward_type, reward_sort and reward_count together describe one reward. A level can have
        /// several rows with the same user_lv.
        /// </summary>
        public int reward_type { get; set; }
        public int reward_sort { get; set; }
        public int reward_count { get; set; }
    }

    /// <summary>
    /// 캐릭터 특성(skill) 메타 정보 Hubris.MTB_CHAR_LNK_SKILL 테이블과 대응
    /// </summary>
    public class MTB_CHAR_LNK_SKILL
    {
        // PID, CHAR_ID, SKILL_ID, ROUND_LV
        public int pid { get; set; }
        /// <summary>
        /// A skill row links one char_id to one skill_id at a given round_lv. Several rows can
        /// share a char_id.
        /// </summary>
        public int char_id { get; set; }
        public int skill_id { get; set; }
        public int round_lv { get; set; }
    }

    /// <summary>
    /// 캐릭터 레벨별 경험치 메타 정보 Hubris.MTB_CHAR_LVDATA 테이블과 대응
    /// </summary>
    public class MTB_CHAR_LVDATA
    {
        public int pid { get; set; }
        /// <summary>
        /// Each char_lv row holds the char_exp value for that level.
        /// </summary>
        public int char_lv { get; set; }
        public int char_exp { get; set; }
    }   

    /// <summary>
    /// 캐릭터 성급별 속성에 따른 메타 정보 Hubris.MTB_STAR_LVDATA 테이블과 대응
    /// </summary>
    public class MTB_STAR_LVDATA
    {
        public int pid { get; set; } //  PID
        public int star_lv { get; set; } //  STAR_LV
        /// <summary>
        /// The star_up_* columns are per-star-level bonuses keyed by star_lv. They are all int, so
        /// fractional values cannot be stored.
        /// </summary>
        public int need_lifestone { get; set; } //  NEED_LIFESTONE
        public int star_up_speed { get; set; } //  STAR_UP_SPEED
        public int star_up_hp { get; set; } //  STAR_UP_HP
        public int star_up_attack { get; set; } //  STAR_UP_ATTACK
        public int star_up_range { get; set; } //  STAR_UP_RANGE
        public int star_up_dash_speed { get; set; } //  STAR_UP_DASH_SPEED
        public int star_up_dash_time { get; set; } //  STAR_UP_DASH_TIME
        public int star_up_lucky { get; set; } //  STAR_UP_LUCKY
}  

    /// <summary>
    /// 테마별 캐릭터_라운드별 레벨 Hubris.MTB_ROUND_LVDATA 테이블과 대응
    /// </summary>
    public class MTB_ROUND_LVDATA
    {
        public int pid { get; set; }
        public int round_type { get; set; }
        /// <summary>
        /// lv1 to lv6 are six fixed columns per round_lv. Adding a seventh needs a new property,
        /// not a list index.
        /// </summary>
        public int round_lv { get; set; }//  ROUND_LV
        public int lv1 { get; set; } //  LV1
        public int lv2 { get; set; } //  LV2
        public int lv3 { get; set; } //  LV3
        public int lv4 { get; set; } //  LV4
        public int lv5 { get; set; } //  LV5
        public int lv6 { get; set; } //  LV6
    }

    /// <summary>
    /// 테마별 캐릭터_라운드별 레벨 Hubris.MTB_OBS_MST 테이블과 대응
    /// </summary>
    public class MTB_OBS_MST
    {
        public int obs_idx { get; set; }
        /// <summary>
        /// The fields are ints as stored. Any scaling of speed or attack is applied by the code
        /// that reads them.
        /// </summary>
        public int move_start { get; set; }
        public int move_speed { get; set; }
        public int basic_attack { get; set; }
        public int level_attack { get; set; }
        public int revision_above { get; set; }
        public int revision_below { get; set; }
    }

    /// <summary>
    /// 스테이지 기본정보 Hubris.MTB_STAGE_MST 테이블과 대응
    /// </summary>
    public class MTB_STAGE_MST
    {
        public int stage_id { get; set; } //  StageID
        public int tema_id { get; set; } //   TemaID
    }

    public class MTB_STAGE_INFO
    {
        /// <summary>
        /// game_mode is an enum. The incoming value must map to a defined eSINARIO_MODE_TYPE member
        /// to be meaningful.
        /// </summary>
        public eSINARIO_MODE_TYPE game_mode { get; set; } //  EGameMode
        public int stage_id { get; set; } //  StageID
        public int need_stamina { get; set; } //  NeedStamina
        public eGAME_METHOD game_method { get; set; } //  EGameMethod
        public int mission_1 { get; set; } //  Mission1
        public int mission_2 { get; set; } //  Mission2
        public int npc_reward { get; set; } //  NpcReward
        public int char_exp { get; set; } // CharExp
        public int user_exp { get; set; } // User Exp
        public int reward_gold { get; set; } // 게임 결과에 추가 될 골드정보(배팅등)
        /// <summary>
        /// gold_ratio is double because the ratio can be fractional. An int property would not hold
        /// a value like 1.5.
        /// </summary>
        public double gold_ratio { get; set; } // 골드 획득 비율
        public int loading_field { get; set; } // 로딩 맵 번호 (Stage_테마번호.assetbundle )
        public int stage_no { get; set; }
        public int stage_seq { get; set; }    
        /// <summary>
        /// before_stage and next_stage hold stage_seq values, not stage_id values. For example,
        /// before_stage 4 points to the row with stage_seq 4.
        /// </summary>
        public int before_stage { get; set; }  // 이전 자신의 Seq
        /// <summary>
        /// next_stage skips stages marked Skip and takes the smallest remaining seq.
        /// </summary>
        public int next_stage { get; set; }    // 다음 자신 Seq(단 Skip 설정이 없는 값중 최소)
        public int revision_below { get; set; }
        public int mission_x_1 { get; set; }    // 미션 1N 획득하는 오브젝트 ID
        public int mission_x_2 { get; set; }    // 미션 2N 획득하는 오브젝트 ID
        public int mission_y_1 { get; set; }    // 미션 3N 획득하는 오브젝트 ID
        public int mission_y_2 { get; set; }    // 미션 4N 획득하는 오브젝트 ID
        public int add_item_set { get; set; }   // 게임 시작시 갖고 시작할 아이템
        /// <summary>
        /// time is in seconds, so 90 means a 90-second stage.
        /// </summary>
        public int time { get; set; }           // 스테이지 시간 초
        public int enemy_lv { get; set; }       // 몬스터 레벨
        public int npc_star_lv { get; set; }    // NPC 성급
        public int inteli_lv { get; set; }      // NPC 지원(도움)
        public int boss_id { get; set; }        // 보스 ID
        public int boss_cnt { get; set; }       // 보스 마리수
        public int opening_event { get; set; }  // 오프닝 이벤트
        public int ending_event { get; set; }   // 엔딩 이벤트
        public int minigame { get; set; }       // 사용하는 클릭(탭) 미니게임 ID
        /// <summary>
        /// mode_type picks one of 12 scenario modes. It is a plain int, separate from the game_mode
        /// enum.
        /// </summary>
        public int mode_type { get; set; }      // 12가지 시나리오 모드중 1가지 설정
        public int recommend_char { get; set; } // 추천 캐릭터 ID
        public int chaser_idx { get; set; }     // 추격자 리스트 ID
    }

     public class MTB_CLEAR_REWARD
    {
        public int pid { get; set; } // PID
        /// <summary>
        /// Reward rows are keyed by game_mode plus stage_id. One stage can have several reward
        /// rows.
        /// </summary>
        public eSINARIO_MODE_TYPE game_mode { get; set; } // EGameMode
        public int stage_id { get; set; } // StageID
        public int take_condition { get; set; } // TakeCondition
        public int main_cate { get; set; } // EMainCate
        public int object_reward_id { get; set; } // ObjectRewardID
        public int value { get; set; }
        /// <summary>
        /// ratio_f and ratio_l are kept as two ints. They are not combined here.
        /// </summary>
        public int ratio_f { get; set; }
        public int ratio_l { get; set; }
    }

    public class MTB_RAND_MISSION
    {
        public int pid { get; set; } // PID
        public int stage_id { get; set; } // StageID
        /// <summary>
        /// ratio is an int weight for picking a random mission for the stage.
        /// </summary>
        public int ratio { get; set; } // Ratio
        public int value_x { get; set; } // ValueX
        public int value_y { get; set; } // ValueY
    }

    public class MTB_REVIVE_PRICE
    {
        /// <summary>
        /// Each row gives the gem cost of the revive_cnt-th revive. For example, revive_cnt 2 gives
        /// the price of the second revive.
        /// </summary>
        public int revive_cnt { get; set; } // ReviveCnt
        public int need_gem { get; set; } // NeedGem
    }

    // MTB_ADD_ITEM_SET
    public class MTB_ADD_ITEM_SET
    {
        public int idx { get; set; } // idx
        /// <summary>
        /// type maps to the MainObject column, not to a field named Type.
        /// </summary>
        public int type { get; set; } // MainObject
        /// <summary>
        /// Slots 1 to 7 line up across target_object_n, main_object_n and target_reward_n. Slot 3
        /// of each belongs together.
        /// </summary>
        public int target_object_1 { get; set; } // TargetObject1
        public int target_object_2 { get; set; } // TargetObject2
        public int target_object_3 { get; set; } // TargetObject3
        public int target_object_4 { get; set; } // TargetObject4
        public int target_object_5 { get; set; } // TargetObject5
        public int target_object_6 { get; set; } // TargetObject6
        public int target_object_7 { get; set; } // TargetObject7
        public int main_object_1 { get; set; } // MainObject1
        public int main_object_2 { get; set; } // MainObject2
        public int main_object_3 { get; set; } // MainObject3
        public int main_object_4 { get; set; } // MainObject4
        public int main_object_5 { get; set; } // MainObject5
        public int main_object_6 { get; set; } // MainObject6
        public int main_object_7 { get; set; } // MainObject7
        public int target_reward_1 { get; set; } // TargetReward1
        public int target_reward_2 { get; set; } // TargetReward2
        public int target_reward_3 { get; set; } // TargetReward3
        public int target_reward_4 { get; set; } // TargetReward4
        public int target_reward_5 { get; set; } // TargetReward5
        public int target_reward_6 { get; set; } // TargetReward6
        public int target_reward_7 { get; set; } // TargetReward7
        public int find_target_obj { get; set; } // 찾는 타겟 오브젝트 번호
        public int find_change_obj { get; set; } // 찾아서 바뀐 오브젝트 번호 (전체 찾기 후)
        /// <summary>
        /// find_cnt is the count that must be found before the target appears.
        /// </summary>
        public int find_cnt { get; set; } // 찾아서 타겟으로 나타나는 기준 값
    }

    // MTB_TEMA_OBJECT_MST
    public class MTB_TEMA_OBJECT_MST
    {
        public int object_idx { get; set; }
        public int field_idx { get; set; }
        public int main_object { get; set; }
        public int change_object { get; set; }
    }

    // MTB_OBSTACLE_MST
    public class MTB_OBSTACLE_MST
    {
        public int idx { get; set; } // idx
        public int object_idx { get; set; } // ObjectIdx
        public int value { get; set; } // Value
        public int add_atk_point { get; set; } // AddAtkPoint
        public int exceed_correction { get; set; } // ExceedCorrection
        public int under_correction { get; set; } // UnderCorrection
    }

    // 아이템 타입/캐릭터별 강화 수치 등록 Hubris.MTB_ITEM_DATA 테이블과 대응
    public class MTB_ITEM_DATA
    {
        public int item_id { get; set; } // ItemID
        public eITEM_MAIN_CATE main_cate { get; set; } // MainCate
        /// <summary>
        /// The sub_cate values cover hand, foot, body, head and icon. It is also the key of
        /// MTB_ITEM_CELL_CNT.
        /// </summary>
        public eITEM_SUB_CATE sub_cate { get; set; } // 손, 발, 몸, 머리, 아이콘
        public int item_type { get; set; } // ItemType
        public int item_act_target { get; set; } // ItemActTarget
        public int value_x { get; set; } // ValueX
        public int value_y { get; set; } // ValueY
        public int cell_price { get; set; } // CellPrice
    }

    // 아이템 레벨에 따른 강화 수치 등록 Hubris.MTB_ITEM_LVUP 테이블과 대응
    public class MTB_ITEM_LVUP
    {
        public int item_id { get; set; } // ItemID
        public int item_lv { get; set; } // ItemLv
        public int lv_up_price { get; set; } // LvUpPrice
        /// <summary>
        /// val_x and val_y are double, unlike value_x and value_y on MTB_ITEM_DATA, because the
        /// level-up values can be fractional.
        /// </summary>
        public double val_x { get; set; } // ValX
        public double val_y { get; set; } // ValY
    }

    // 아이템에 등록된 캐릭터 리스트 Hubris.MTB_ITEM_LNK_CHAR 테이블과 대응
    public class MTB_ITEM_LNK_CHAR
    {
        public int item_id { get; set; } // ItemID
        public int char_id { get; set; } // CharID
    }

    // 아이템 셀 사용 Hubris.MTB_ITEM_CELL_CNT 테이블과 대응
    public class MTB_ITEM_CELL_CNT
    {
        public eITEM_SUB_CATE item_sub_cate { get; set; } // ItemSubCate
        /// <summary>
        /// cell_max caps how many items of one sub_cate can be equipped. Exceeding it matches
        /// ITEM_OVER_CELL_CNT ("903").
        /// </summary>
        public int cell_max { get; set; } // CellMax
    }

    // 캐릭터 중복 보상 Hubris.MTB_CHAR_DUPLICATE_REWARD 테이블과 대응
    public class MTB_CHAR_DUPLICATE_REWARD
    {
        public int char_star_lv { get; set; } // STAR_LV
        /// <summary>
        /// This is the lifestone amount granted for a duplicate character at each star level.
        /// </summary>
        public int lifestone_cnt { get; set; } // LIFESTONE_CNT

    }
    // 행운권 Hubris.MTB_LUCKY_MST 테이블과 대응
    public class MTB_LUCKY_MST
    {
        public int lucky_id { get; set; }
        public int menu_id { get; set; }
        public eMONEY_TYPE price_type { get; set; }
        public int price { get; set; }
        public int price_countinue { get; set; }
        /// <summary>
        /// reflash_sec is the free-draw cooldown in seconds. daily_free_max caps free draws per
        /// day.
        /// </summary>
        public int reflash_sec { get; set; }
        public int daily_free_max { get; set; }
        public int reward_pid { get; set; }
        public eLUCKY_TYPE lucky_type { get; set; }
    }

    /// <summary>
    /// 기타 컨텐츠 정보
    /// </summary>
    public class MetaEtcData
    {
        /// <summary>
        /// 출석부 보상 리스트
        /// MTB_ATTENDANCE_REWARD
        /// </summary>
        public List<MTB_ATTENDANCE_REWARD> meta_attendance_reward_list { get; set; }

        /// <summary>
        /// 도전과제(업적) 리스트
        /// </summary>
        public List<MTB_ACHIEVEMENT_MST> meta_achievement_list { get; set; }

        /// <summary>
        /// 도전과제(업적) 보상 리스트
        /// </summary>
        public List<MTB_ACHIEVEMENT_REWARD> meta_achievement_reward_list { get; set; }

        /// <summary>
        /// 도전의 탑 META 리스트
        /// </summary>
        public List<MTB_TOWER_MST> meta_tower_list { get; set; }

        /// <summary>
        /// 도전의 탑 META 리스트
        /// </summary>
        public List<MTB_TOWER_REWARD> meta_tower_reward_list { get; set; }

    }

    // 도전의 탑
    public class MTB_TOWER_MST
    {
        /// <summary>
        /// A tower row gates a game_mode by user_lv, with play_cnt plays allowed.
        /// </summary>
        public int pid { get; set; }
        public int user_lv { get; set; }
        public eGAME_MODE game_mode { get; set; }
        public int play_cnt { get; set; }
    }

    public class MTB_TOWER_REWARD
    {
        public int pid { get; set; }
        /// <summary>
        /// Tower rewards are keyed by event_id and tower_lv. goal_value is the threshold to earn
        /// value units.
        /// </summary>
        public int event_id { get; set; }
        public int tower_lv { get; set; }
        public int goal_value { get; set; }
        public eITEM_MAIN_CATE main_cate { get; set; }
        public int object_reward_id { get; set; }
        public int value { get; set; }
    }

    /// <summary>
    /// 기타 컨텐츠 정보
    /// </summary>
    public class MetaModeData
    {
        /// <summary>
        /// 모드 정보 리스트
        /// MTB_MODE_MST
        /// </summary>
        public List< MTB_MODE_MST > meta_mode_list { get; set; }

        /// <summary>
        /// 모드 보상 META 리스트
        /// </summary>
        public List<MTB_MODE_REWARD> meta_mode_reward_list { get; set; }

        /// <summary>
        /// 모드 랭킹 META 리스트
        /// </summary>
        public List<MTB_MODE_RANKING> meta_mode_ranking_list { get; set; }

        /// <summary>
        /// 모드 랭킹 보상 정보
        /// </summary>
        public List<MTB_MODE_RANK_REWARD> meta_mode_ranking_reward_list { get; set; }

    }


    // 챌린지 모드 정보
    public class MTB_MODE_MST
    {
        public int pid { get; set; }
        /// <summary>
        /// daliy_play_max is spelled as declared and must match the incoming field name.
        /// </summary>
        public int daliy_play_max { get; set; }
        public int price_type { get; set; }
        public int price { get; set; }
        public int revive_max { get; set; }
        public int demage_add { get; set; }
        public int speed_add { get; set; }

    }

    // 챌린지 모드 보상 정보
    public class MTB_MODE_REWARD
    {
        public int pid { get; set; }
        public int play_mode { get; set; }
        public int item_l_type { get; set; }
        public int object_reward_id { get; set; }
        public int value { get; set; }
        /// <summary>
        /// ratio is an int weight for picking a reward within a play_mode.
        /// </summary>
        public int ratio { get; set; }
    }

    // 챌린지 모드 랭킹
    public class MTB_MODE_RANKING
    {
        public int pid { get; set; }
        public int play_mode { get; set; }
        /// <summary>
        /// st_rank to max_rank is a rank band. For example, 1 to 10 covers ranks 1 through 10 of
        /// that play_mode.
        /// </summary>
        public int st_rank { get; set; }
        public int max_rank { get; set; }
    }

    // 챌린지 모드 보상 정보
    public class MTB_MODE_RANK_REWARD
    {
        /// <summary>
        /// Rank reward rows share pid and play_mode with MTB_MODE_RANKING bands.
        /// </summary>
        public int pid { get; set; }
        public int play_mode { get; set; }
        public int item_l_type { get; set; }
        public int object_reward_id { get; set; }
        public int value { get; set; }
    }


}
