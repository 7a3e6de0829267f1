/*
 * Defines a skill entry and a per-level skill entry. MTB_SKILL_LVDATA carries skill_idx and
 * skill_level, three double stats and two eMONEY_TYPE cost pairs, one for level-up and one for
 * time_up.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_SKILL_MST
    {
        public MTB_SKILL_MST()
        {

        }

        public int version { get; set; }

        public int skill_idx { get; set; }

        public int skill_image { get; set; }

        /// <summary>
        /// skill_category is typed eSKILL_CATEGORY_TYPE and skill_type is eSKILL_MONEY_TYPE, so the
        /// two accept values of different enums.
        /// </summary>
        public  eSKILL_CATEGORY_TYPE  skill_category { get; set; }

        public eSKILL_MONEY_TYPE   skill_type { get; set; }

        public int skill_name_pack_v { get; set; }
        public int skill_explain_pack_v { get; set; }
    }



    public class MTB_SKILL_LVDATA 
    {
        public MTB_SKILL_LVDATA() { }

        public int version {get;set;}
        public int skill_stat_idx {get;set;}
        public int skill_idx {get;set;}
        public int skill_level {get;set;}
        
        public double skill_stat_0 {get;set;}
        public double skill_stat_1 {get;set;}
        public double skill_stat_2 {get;set;}
        
        public eMONEY_TYPE skill_lv_up_type {get;set;}
        
        public int skill_lv_up_amount {get;set;}
        
        /// <summary>
        /// skill_lv_up_time is a bare int, and no unit is fixed in this class.
        /// </summary>
        public int skill_lv_up_time {get;set;}
        
        public eMONEY_TYPE time_up_type {get;set;}
        
        public int time_up_amount {get;set;}
    
    }


}
