/*
 * Fills one success-reward entry from a challenge reward record and moves it to the given local
 * position. Gold and cash get shop icons and L point gets an in-game icon. In infinity hell mode
 * the amount is scaled by the meta-data hell factor and truncated.
 */
using UnityEngine;

public class SuccessRewardSet : MonoBehaviour 
{
	public UISprite RewardIconSp;
	public UILabel Count;
	
	public void RewardSetInit(GALBENO.PACKET.MTB_CHALLENGE_REWARD_MST Reward, Vector3 t)
	{
		int perMoney = InGameManager.instance.GetAddictiveGoldRateByInstanceItem();

		switch(Reward.try_reward_type)
		{
		case GALBENO.PACKET.eITEM_MAIN_CATE.GOLD:
			RewardIconSp.spriteName = "ShopGold01";
			if(UserData.isInfinityHellMode == true)
			{
				// The int cast truncates, so amount 101 with factor 1.5 shows 151, not 151.5.
				Count.text = ((int)(Reward.try_reward_amount * (float)MetaData.instance.mMetaSystemData.meta_game_mgr.hell_plus_try_reward)).ToString();
			}
			else
			{
				Count.text = Reward.try_reward_amount.ToString();
			}
			break;
		case GALBENO.PACKET.eITEM_MAIN_CATE.RCASH:
			RewardIconSp.spriteName = "ShopCash01";
			if(UserData.isInfinityHellMode == true)
			{
				Count.text = ((int)(Reward.try_reward_amount * (float)MetaData.instance.mMetaSystemData.meta_game_mgr.hell_plus_try_reward)).ToString();
			}
			else
			{
				Count.text = Reward.try_reward_amount.ToString();
			}
			break;
		case GALBENO.PACKET.eITEM_MAIN_CATE.LPOINT:
			RewardIconSp.spriteName = "IngameIconLgp";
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
		
		// The position is set even for reward types that match no case.
		gameObject.transform.localPosition = t;
	}
}
