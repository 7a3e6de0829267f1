/*
 * Defines three plain data holders whose only behavior is public get and set, each led by an int
 * version. MTB_CHALLENGE_MST and MTB_CHALLENGE_REWARD_MST both carry an int try_idx, and
 * MTB_CHALLENGE_MST and MTB_CHALLENGE_MENU_MST both carry task_idx. Nothing here checks that
 * matching values exist across them. try_app_per is the only double; every other numeric field is
 * an int.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_CHALLENGE_MST
    {
        public MTB_CHALLENGE_MST() { }
        
        public int version {get;set;}
        public int try_idx {get;set;}
        public int try_grade {get;set;}
        public int task_idx {get;set;}
        public int try_c_cnt {get;set;}
        public double try_app_per {get;set;}
    }


    public class MTB_CHALLENGE_MENU_MST
    {
        public MTB_CHALLENGE_MENU_MST() { }
        
        public int version {get;set;}
        public int task_idx {get;set;}
        public int task_pack_v {get;set;}
    }


    public class MTB_CHALLENGE_REWARD_MST
    {
        public MTB_CHALLENGE_REWARD_MST() { }
        
        public int version {get;set;}
        public int try_reward_idx {get;set;}
        public int try_idx {get;set;}
        public eITEM_MAIN_CATE try_reward_type {get;set;}
        public int try_reward_target_idx {get;set;}
        public int try_reward_amount {get;set;}
        public int try_reward_lval {get;set;}
    }

}
