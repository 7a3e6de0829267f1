/*
 * Defines four plain holders: store entries, store refresh control, daily counters and gold jakpot
 * multipliers. All of their properties are ints or enums, and none of the holders has logic.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
	/// <summary>
	/// price and discount_price are separate fields, and nothing here derives one from the other
	/// through discount_ratio.
	/// </summary>
	public class MTB_ITEM_STORE
	{
		public MTB_ITEM_STORE ()
		{
		}

		public int pid{get;set;}
		public eITEM_STORE_TYPE store_type{get;set;}
		public int item_id{get;set;}
		public int item_qty{get;set;}
		public int create_ratio{get;set;}
		public eMONEY_TYPE price_type{get;set;}
		public int price{get;set;}
		public int discount_ratio{get;set;}
		public int discount_price{get;set;}
	}

	/// <summary>
	/// Shares the eITEM_STORE_TYPE store_type field with MTB_ITEM_STORE.
	/// </summary>
	public class MTB_ITEM_STORE_CONTROL
	{
		public MTB_ITEM_STORE_CONTROL ()
		{
		}

		public eITEM_STORE_TYPE store_type{get;set;}
		public int reflash_sec{get;set;}
		public int create_cnt{get;set;}
	}

	public class MTB_DAILY_ITEMS
	{
		public MTB_DAILY_ITEMS ()
		{
		}

		public int buy_cnt{get;set;}
		public int shoot_ticket{get;set;}
		public int rf_item_n_store{get;set;}
		public int rf_item_vip_store{get;set;}
		public int rf_vs_mode{get;set;}
		public int rf_team_work_mode{get;set;}
		public int hp_recovery_seq_mode{get;set;}
		public int rf_team_battle_mode{get;set;}
	}

	public class MTB_GOLD_JAKPOT
	{
		public MTB_GOLD_JAKPOT ()
		{
		}

		public int mul_value{get;set;}
		public int ratio{get;set;}
	}
}
