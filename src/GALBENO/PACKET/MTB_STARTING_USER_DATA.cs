/*
 * Holds eight int starting values such as st_user_lv, st_gold and st_vip_lv, and all of them read
 * 0 until assigned.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
	public class MTB_STARTING_USER_DATA
	{
		public MTB_STARTING_USER_DATA()
		{

		}

		



		public int st_user_type{get;set;}
		public int st_user_lv{get;set;}
		public int st_user_exp{get;set;}
		public int st_gold{get;set;}
		public int st_gem{get;set;}
		public int st_stamina{get;set;}
		public int st_skillpoint{get;set;}
		public int st_vip_lv{get;set;}
	}
}
