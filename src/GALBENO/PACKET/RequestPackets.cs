using System;

namespace GALBENO.PACKET
{
	/// <summary>
	/// Store purchase. reserve_code comes from ReserveInAppReq; os_type is eOS_TYPE as an int.
	/// </summary>
	public class BuyItemOnStoreReq : Request
	{
		public BuyItemOnStoreReq() { }
		public int product_idx { get; set; }
		public int os_type { get; set; }
		public string reserve_code { get; set; }
		public eUSE_ROUTE route_type { get; set; }
		public string payment_key { get; set; }
		public string ios_product_id { get; set; }
		public string google_signature_key { get; set; }
		public string purchase_key { get; set; }
	}

	/// <summary>
	/// Reserves a purchase before paying through the platform store.
	/// </summary>
	public class ReserveInAppReq : Request
	{
		public ReserveInAppReq() { }
		public int product_idx { get; set; }
		public ePLATFORM_TYPE platform_type { get; set; }
		public DateTime reserve_date { get; set; }
	}

	/// <summary>
	/// Links a platform account to the user.
	/// </summary>
	public class PlatformLoginReq : Request
	{
		public PlatformLoginReq() { }
		public ePLATFORM_TYPE platform_type { get; set; }
		public string platform_id { get; set; }
		public string accesskey { get; set; }
	}

	/// <summary>
	/// Keeps one of the two accounts met when linking.
	/// </summary>
	public class PlatformSelectReq : Request
	{
		public PlatformSelectReq() { }
		public ePLATFORM_TYPE platform_type { get; set; }
		public string platform_id { get; set; }
		public string accesskey { get; set; }
		public string select_user_id { get; set; }
		public string not_select_user_id { get; set; }
	}

	public class DailyRewardReq : Request
	{
		public DailyRewardReq() { }
	}

	public class LoadingBugReq : Request
	{
		public LoadingBugReq() { }
	}

	/// <summary>
	/// The bug report packet under the name NetProtoGame uses.
	/// </summary>
	public class BugReportReq : RequestBugReport
	{
		public BugReportReq() { }
	}

	public class TutorialReq : Request
	{
		public TutorialReq() { }
		public int game_mode { get; set; }
	}

	/// <summary>
	/// Claims a tutorial or trainer reward.
	/// </summary>
	public class UserRewardReq : Request
	{
		public UserRewardReq() { }
		public eEARLY_REWARD reward_type { get; set; }
	}

	/// <summary>
	/// Reports a watched ad.
	/// </summary>
	public class RequestADReward : Request
	{
		public RequestADReward() { }
		public string trans_id { get; set; }
		public byte[] sidByte { get; set; }
		public bool isRevive { get; set; }
		public eOS_TYPE os_type { get; set; }
	}

	/// <summary>
	/// Sent with no user fields.
	/// </summary>
	public class MetaSystemReq
	{
		public MetaSystemReq() { }
	}

	/// <summary>
	/// Element of MissionResultReq.npc_user_list: an opponent and its finishing rank.
	/// </summary>
	public class NpcUser
	{
		public NpcUser() { }
		public string user_id { get; set; }
		public eLEAGUE_TYPE league_type { get; set; }
		public int rank { get; set; }
	}

	/// <summary>
	/// Row of AppDataItemShop.cell_item_list; nothing reads its fields.
	/// </summary>
	public class Sale_Items
	{
		public Sale_Items() { }
	}
}
