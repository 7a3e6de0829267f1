using UnityEngine;

public class RewardSet : MonoBehaviour 
{
	public UISprite RewardIconSp;
	public UILabel Count;
	
	public void RewardSetInit(GALBENO.PACKET.MTB_CHALLENGE_REWARD_MST Reward, Vector3 t)
	{
		// perMoney is computed but not read in this method.
		int perMoney = InGameManager.instance.GetAddictiveGoldRateByInstanceItem();

		// Type 2 and any type other than 0, 1 or 3 leave the icon and count unchanged.
		switch((int)Reward.try_reward_type)
		{
		case 0:
			RewardIconSp.spriteName = "CommonIconGold";
			if(UserData.isInfinityHellMode == true)
			{
				// In infinity hell mode the amount is scaled by the meta multiplier and then
				// truncated toward zero. For example, 15 with a multiplier of 1.5 gives 22.
				Count.text = ((int)(Reward.try_reward_amount * (float)MetaData.instance.mMetaSystemData.meta_game_mgr.hell_plus_try_reward)).ToString();
			}
			else
			{
				Count.text = Reward.try_reward_amount.ToString();
			}
			break;
		case 1:
			RewardIconSp.spriteName = "CommonIconR";
			if(UserData.isInfinityHellMode == true)
			{
				Count.text = ((int)(Reward.try_reward_amount * (float)MetaData.instance.mMetaSystemData.meta_game_mgr.hell_plus_try_reward)).ToString();
			}
			else
			{
				Count.text = Reward.try_reward_amount.ToString();
			}
			break;
		case 3:
			RewardIconSp.spriteName = "CommonIconLgp";
			if(UserData.isInfinityHellMode == true)
			{
				Count.text = ((int)(Reward.try_reward_amount * (float)MetaData.instance.mMetaSystemData.meta_game_mgr.hell_plus_try_reward)).ToString();
			}
			else
			{
				Count.text = Reward.try_reward_amount.ToString();
			}
			break;
		}
		
		gameObject.transform.localPosition = t;
	}
}
