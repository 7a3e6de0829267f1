/*
 * Groups lists of the holders in this namespace into one object, and SetAIData runs
 * MTB_AI_MST.SetData on each element of meta_ai_list. No list has an initializer, so each one is
 * null until assigned.
 */
using System.Collections.Generic;

namespace GALBENO.PACKET
{
    public class MetaContentsData
    {


        public List<MTB_ATTENDANCE_REWARD> meta_attend_list{get;set;}
        
        public List<MTB_ACHIEVEMENT_MST> meta_ach_mst_list{get;set;}
        public List<MTB_ACHIEVEMENT_REWARD> meta_ach_reward_list{get;set;}
        
        public List<MTB_EVENT_MST> meta_event_list{get;set;}

        public List<MTB_LEAGUE_MST> meta_league_list{get;set;}

        public List<MTB_TRAINING_MST> meta_training_list{get;set;}
        public List<MTB_TRAINING_REWARD_MST> meta_training_reward_list{get;set;}

        public List<MTB_AI_MST> meta_ai_list{get;set;}

        public List<MTB_EARLY_REWARD_MST> meta_early_reward_list{get;set;}
        public List<MTB_EARLY_REWARD_DETAIL> meta_early_reward_detail_list{get;set;}

        /// <summary>
        /// Call this once after meta_ai_list is filled. It does nothing when the list is null, each
        /// element must be non-null, and a second call appends every element's levels again,
        /// growing each list from 3 to 6 entries.
        /// </summary>
        public void SetAIData()
        {
            if(meta_ai_list != null)
            {
                for(int i=0;i<meta_ai_list.Count;i++)
                {
                    meta_ai_list[i].SetData();
                }
            }
        }
    }
}
