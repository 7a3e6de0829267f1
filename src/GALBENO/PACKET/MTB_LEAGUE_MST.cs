/*
 * Defines two plain holders of int properties, MTB_LEAGUE_MST and MTB_LEAGUE_REWARD_MST, and both
 * carry version and league_idx. Nothing here checks that a reward's league_idx matches any league
 * entry.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
	/// <summary>
	/// Five league_bonus_ values sit alongside league_min_point and league_rate. All are
	/// independent ints, and no relation between them is computed.
	/// </summary>
	public class MTB_LEAGUE_MST
	{
		public MTB_LEAGUE_MST()
		{

		}

		// `version`            
		public int version{get;set;}
		
		

		// `league_idx`         
		public int league_idx{get;set;}
		
		

		// `league_name_pack_v` 
		public int league_name_pack_v{get;set;}
		
		

		// `league_open`        
		public int league_open{get;set;}
		
		

		// `league_min_point`                 
		public int league_min_point{get;set;}
		
		

		// `league_rate`                     
		public int league_rate{get;set;}
		
		

		// `league_bonus_gold`  
		public int league_bonus_gold{get;set;}
		
		

		// `league_bonus_rcash` 
		public int league_bonus_rcash{get;set;}
		
		

		// `league_bonus_opoint`
		public int league_bonus_opoint{get;set;}
		
		

		// `league_bonus_lpoint`
		public int league_bonus_lpoint{get;set;}
		
		

		// `league_bonus_skillup` 

		public int league_bonus_skillup{get;set;}

	}

	// TB_LEAGUE_REWARD_MST
	public class MTB_LEAGUE_REWARD_MST
	{
		/// <summary>
		/// league_reward_kind and league_reward_type are plain ints here, unlike other reward
		/// holders in this namespace that type their reward field as eITEM_MAIN_CATE.
		/// </summary>
		public MTB_LEAGUE_REWARD_MST()
		{

		}

		// version            
		public int version{get;set;}
		
		// league_reward_idx  
		public int league_reward_idx{get;set;}
		
		// league_idx         
		public int league_idx{get;set;}
		
		// season_value   
		public int season_value{get;set;}
		
		// league_reward_kind 
		public int league_reward_kind{get;set;}
		
		// league_reward_type 
		public int league_reward_type{get;set;}
		
		// league_reward_target_idx 

		public int league_reward_target_idx{get;set;}

		// league_reward_amount 

		public int league_reward_amount{get;set;}

	}
}
