/*
 * Defines three plain holders with no logic. MTB_PET_MST and MTB_EMBLEM_MST share one layout:
 * image, name and explain packs, three get_con and get_value pairs, and eMONEY_TYPE buy and sell
 * prices. MTB_CONDITION_MST holds get_idx, get_explain and get_0 to get_2.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
	public class MTB_PET_MST
	{
		public MTB_PET_MST()
		{

		}

		public int version{get;set;}
		public int pet_idx{get;set;}
		public int pet_image{get;set;}
		public int pet_name_pack_v{get;set;}
		public int pet_explain_pack_v{get;set;}
		/// <summary>
		/// The three get_con and get_value values are separate numbered properties, such as
		/// pet_get_con_2 and pet_get_value_2, and pairing them by suffix is left to callers.
		/// </summary>
		public int pet_get_con_1{get;set;}
		public int pet_get_con_2{get;set;}
		public int pet_get_con_3{get;set;}
		public int pet_get_value_1{get;set;}
		public int pet_get_value_2{get;set;}
		public int pet_get_value_3{get;set;}
		public eMONEY_TYPE pet_buy_type{get;set;}
		public int pet_buy_amount{get;set;}
		public eMONEY_TYPE pet_sell_type{get;set;}
		public int pet_sell_amount{get;set;}

	}


	public class MTB_EMBLEM_MST
	{
		public MTB_EMBLEM_MST()
		{

		}

		public int version{get;set;}
		public int emblem_idx{get;set;}
		public int emblem_image{get;set;}
		public int emblem_name_pack_v{get;set;}
		public int emblem_explain_pack_v{get;set;}
		public int emblem_get_con_1{get;set;}
		public int emblem_get_con_2{get;set;}
		public int emblem_get_con_3{get;set;}
		public int emblem_get_value_1{get;set;}
		public int emblem_get_value_2{get;set;}
		public int emblem_get_value_3{get;set;}
		public eMONEY_TYPE emblem_buy_type{get;set;}
		public int emblem_buy_amount{get;set;}
		public eMONEY_TYPE emblem_sell_type{get;set;}
		public int emblem_sell_amount{get;set;}

	}

	/// <summary>
	/// get_0 to get_2 are three numbered ints, counted from 0 rather than the _1 to _3 numbering
	/// used above.
	/// </summary>
	public class MTB_CONDITION_MST
	{
		public MTB_CONDITION_MST()
		{

		}

		public int version{get;set;}
		public int get_idx{get;set;}
		public int get_explain{get;set;}
		public int get_0{get;set;}
		public int get_1{get;set;}
		public int get_2{get;set;}
	}
}
