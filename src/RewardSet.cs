/*
 * Fills one reward entry from a challenge reward record and moves it to the given local position.
 * Gold, R cash and L point each get their own icon. In infinity hell mode the amount shown is
 * multiplied by the meta-data hell factor and truncated to an int.
 */
using UnityEngine;

public class RewardSet : MonoBehaviour 
{
	public UISprite RewardIconSp;
	public UILabel Count;
	
	public void RewardSetInit(GALBENO.PACKET.MTB_CHALLENGE_REWARD_MST Reward, Vector3 t)
	{
		int perMoney = InGameManager.instance.GetAddictiveGoldRateByInstanceItem();

		// RSHOES and any type other than GOLD, RCASH or LPOINT leave the icon and count unchanged.
		switch(Reward.try_reward_type)
		{
		case GALBENO.PACKET.eITEM_MAIN_CATE.GOLD:
			RewardIconSp.spriteName = "CommonIconGold";
			if(UserData.isInfinityHellMode == true)
			{
				// With amount 100 and factor 1.5 the label shows 150; the int cast truncates, so
				// 101 × 1.5 = 151.5 shows 151.
				Count.text = ((int)(Reward.try_reward_amount * (float)MetaData.instance.mMetaSystemData.meta_game_mgr.hell_plus_try_reward)).ToString();
			}
			else
			{
				Count.text = Reward.try_reward_amount.ToString();
			}
			break;
		case GALBENO.PACKET.eITEM_MAIN_CATE.RCASH:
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
		case GALBENO.PACKET.eITEM_MAIN_CATE.LPOINT:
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
		
		// The position is set for every reward type, including types that leave the icon
		// unchanged.
		gameObject.transform.localPosition = t;
	}
}
