/*
 * Holds one bag of game-wide settings as public get and set properties with no logic. Any consumer
 * reads whatever was assigned, and unassigned fields read 0. Almost every value is an int.
 * umode_get_rshoes_default and hell_plus_try_reward are doubles and are the only fields that can
 * carry fractions.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_GAME_MGR
    {
        public MTB_GAME_MGR()
        {

        }



        public int version { get; set; }

        /// <summary>
        /// Period, count and time fields are bare ints, and the code states no unit for them.
        /// </summary>
        public int user_delete_period { get; set; }
        public int max_attend_cnt { get; set; }
        public int update_attend_time { get; set; }
        public int mailbox_max_cnt { get; set; }
        public int mailbox_period_date { get; set; }

        public int costume_max_star_grade { get; set; }
        public int character_max_nametag_grade { get; set; }

        public int play_log_display_limit_time { get; set; }

        /// <summary>
        /// The *_max fields are plain ints, and no code in this class clamps other values against
        /// them.
        /// </summary>
        public int gold_max { get; set; }
        public int rcash_max { get; set; }
        public int rshoes_max { get; set; }
        public int rshoes_max_recovery { get; set; }
        public int rshoes_recovery_seconds { get; set; }

        public int unlimited_max_level_track_count { get; set; }
        public int unlimited_mission_reset_time { get; set; }
        public int unlimited_ranking_period_date { get; set; }
        public int unlimited_ranking_reset_time { get; set; }

        public int league_period_date { get; set; }
        public int league_reset_time { get; set; }
        public int league_start_time { get; set; }
        public int league_demotion_date { get; set; }

        public int outpoint_add_value { get; set; }
        public int item_have_max { get; set; }

        /// <summary>
        /// Four open-star thresholds, two for cha_ skills and two for cos_ skills, each an
        /// independent int.
        /// </summary>
        public int cha_skill1_open_star { get; set; }
        public int cha_skill2_open_star { get; set; }
        public int cos_skill1_open_star { get; set; }
        public int cos_skill2_open_star { get; set; }

        /// <summary>
        /// The umode_, mmode_ and user_start_ groups each carry one rcash, one rshoes and one gold
        /// value, in that order.
        /// </summary>
        public int umode_max_rcash { get; set; }
        public int umode_max_rshoes { get; set; }
        public int umode_max_gold { get; set; }
        
        public int mmode_max_rcash { get; set; }
        public int mmode_max_rshoes { get; set; }
        public int mmode_max_gold { get; set; }     
                
        public int user_start_rcash { get; set; }
        public int user_start_rshoes { get; set; }
        public int user_start_gold { get; set; }

        /// <summary>
        /// Three numbered mmode rshoes values are stored as separate properties rather than an
        /// array, so callers pick one by name.
        /// </summary>
        public int mmode_1_rshoes { get; set; }
        public int mmode_2_rshoes { get; set; }
        public int mmode_3_rshoes { get; set; }

        /// <summary>
        /// Both are counts stored as ints, and a negative value is not rejected here.
        /// </summary>
        public int init_character_count { get; set; }
        public int init_skillup_count { get; set; }

        public int promotion_win_count { get; set; }

        public int view_ranking_user { get; set; }
 
        public int daily_ach_refresh_time { get; set; }

        public int umode_distance_rshoes { get; set; }

        public double umode_get_rshoes_default { get; set; }


        public int ranking_daily_reward_time { get; set; }


        public int npc_daily_reward_time { get; set; }


        public double hell_plus_try_reward { get; set; }

        public int npc_play_reward { get; set; }
        public int npc_play_limit { get; set; }

        public int trainning_lv1 { get; set; }
        public int trainning_lv2 { get; set; }


        public int nametag_max_rcash { get; set; }
        public int skill_max_rcash { get; set; }
        public int skill_lv_up_max { get; set; }


    }



}
