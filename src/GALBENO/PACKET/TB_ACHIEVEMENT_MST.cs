/*
 * Defines an achievement entry, with enum state and type plus an int target value, and a reward
 * entry that carries an int achievement_idx of the same name.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
	public class MTB_ACHIEVEMENT_MST
	{
		public MTB_ACHIEVEMENT_MST()
		{
		}

		public int achievement_idx{get;set;}
		public eACHIEVEMENT_VIEW_TYPE achievement_state{get;set;}
		public int achievement_name_pack_v{get;set;}
		public int achievement_explain_pack_v{get;set;}
		public eACHIEVEMENT_TYPE achievement_type{get;set;}
		public int achievement_value{get;set;}
	}


	public class MTB_ACHIEVEMENT_REWARD
	{
		public MTB_ACHIEVEMENT_REWARD()
		{
			
		}

		public int achievement_reward_idx{get;set;}
		public int achievement_idx{get;set;}
		/// <summary>
		/// Unlike MTB_ATTENDANCE_REWARD.attend_reward_type, this type field is a plain int rather
		/// than eITEM_MAIN_CATE.
		/// </summary>
		public int achievement_reward_type{get;set;}       
		public int achievement_reward_target_idx{get;set;} 
		public int achievement_reward_amount{get;set;}  

	}
}
