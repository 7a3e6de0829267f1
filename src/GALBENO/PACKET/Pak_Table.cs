namespace GALBENO.PACKET
{
	public class MTB_TRAINING_REWARD_MST
	{

		public MTB_TRAINING_REWARD_MST() {}

		//훈련 보상 고유 번호
		public int tr_reward_idx { get; set; }
		//훈련 고유 번호
		public int training_idx { get; set; }
		//보상 종류
		public eITEM_MAIN_CATE reward_type { get; set; }
		//보상 고유 번호
		public int reward_idx { get; set; }
		//보상 수량
		public int reward_amount { get; set; }
	}

	public class MTB_EARLY_REWARD_MST
	{

		public MTB_EARLY_REWARD_MST() {}

		//빠른 시작 보상 버전
		public int version { get ; set ; }
		//빠른 시작 보상 고유번호
		public int s_reward_idx { get; set ;}
		//빠른 시작 보상 패키지 
		public int s_reward_pack_v {get; set ;}
	}

	public class MTB_EARLY_REWARD_DETAIL
	{
		public MTB_EARLY_REWARD_DETAIL(){}

		//빠른 시작 보상 상세 버전
		public int version {get; set;}
		//빠른 시작 보상 상세 고유 번호 
		public int	s_reward_detail_idx {get; set ;}
		//빠른 시작 보상 고유 번호
		public int 	s_reward_idx {get; set ;}
		//빠른 시작 보상 종류
		public eEARLY_REWARD_TYPE 	s_reward_type {get; set ;}
		//빠른 시작 보상 대상 고유 번호
		public int s_reward_target_idx {get; set;}
		//빠른 시작 보상 수량
		public int s_reward_amount {get; set;}

	}

}
