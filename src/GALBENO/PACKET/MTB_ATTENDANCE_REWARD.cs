/*
 * Holds five settable values, attend_idx, attend_day and a reward type, index and amount, with no
 * logic or validation.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
	public class MTB_ATTENDANCE_REWARD
	{
		public MTB_ATTENDANCE_REWARD()
		{

		}

		public int attend_idx{get;set;}     
		public int attend_day{get;set;}     
		public eITEM_MAIN_CATE attend_reward_type{get;set;}  
		public int attend_reward_idx{get;set;}  
		public int attend_reward_amount{get;set;}
	}
}
