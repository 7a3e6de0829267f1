/*
 * Holds one vip_lv entry with lv_need_gem and several daily buy counts and refresh maxima, all
 * ints with no logic.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
	public class MTB_VIP_LV_DATA
	{
		public MTB_VIP_LV_DATA()
		{

		}

		/// <summary>
		/// Nothing in this class relates one vip_lv entry to another, for example by requiring
		/// lv_need_gem to rise.
		/// </summary>
		public int vip_lv{get;set;}
		public int lv_need_gem{get;set;}
		public int character_add_max_lv{get;set;}
		public int daily_free_editor{get;set;}
		public int daily_buy_gold_cnt{get;set;}
		public int daily_buy_stamina_cnt{get;set;}
		public int daily_buy_skill_point_cnt{get;set;}
		public int daily_buy_hardmode_shooting_cnt{get;set;}
		public int store_daily_reflash_max{get;set;}
		public int vsmode_daily_reflash_max{get;set;}
		public int teamwork_mode_reflash_max{get;set;}
		public int seqmissionmode_daily_reflash_max{get;set;}
		public int teamvsmode_daily_reflash_max{get;set;}

	}
}
