/*
 * Runs the player's action-count gauge and its pulse effects, but only in mission mode. Each frame
 * Update shows InGameManager's count. While charging is on, it grows the fill by rate times
 * smoothed delta, scaled up by the recharge passive and the recharge-speed instance item. When the
 * fill lands exactly on 1, it plays a scale-and-alpha pulse and resets. SetActionInfo derives the
 * rate and maximum count from the costume and RShoesEffect, and copies the rate into the shared
 * InGameUIMgr gauge. Awake hides the gauge's parent in infinity mode.
 */
using UnityEngine;
using System.Collections;
using GALBENO.PACKET;

public class ActionCountControllerPlayer : MonoBehaviour
{
	public UILabel    		ACCountLbl;
	public UISprite   		ACChargeValueSp;

	public TweenScale 		ActionCount;

	public TweenAlpha 		ACEffectRound;

	public GameObject 		ClickEffect;

	public GameObject 		ChargeEffect;

    public float      		ACChargeVal;

	public bool       		isStartCharge;

	public float amount;

	public ActionCountControllerPlayer()
	{}

	void Awake()
	{
		if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
		{
				ACChargeValueSp.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
				ACChargeValueSp.gameObject.transform.parent.gameObject.SetActive(true);
		}
	}

	void Update()
    {
        if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.MissionMode))
        {
            ACCountLbl.text = InGameManager.instance.GetActionCount().ToString();
            if (SingleObject<InGameUIMgr>.instance.Common.isStartCharge && InGameManager.instance.bGameStart)
            {
				if (InGameManager.instance.GetActionCount() >= InGameManager.instance.GetMaxActionCount())
				{
                    // At the cap, a fill that is nearly full still gets its pulse before being
                    // cleared. A fill of 0.95 plays the effect, while 0.5 does not.
                    if (ACChargeValueSp.fillAmount > 0.9f)
                    {
                        StartCoroutine(ActionCountEffect());
                    }
                    ACChargeValueSp.fillAmount=0;
					return;
				}
				amount = ACChargeVal * Time.smoothDeltaTime;
                if (InGameManager.instance.Player != null)
                {
                    float value = InGameManager.instance.Player.GetPassiveSkillValue(PassiveSkill.FastRechargeActionCount);
                    if (value != 0)
                    {
                        amount += amount / 100 * value;
                    }

                    int instanceItemValue = InGameManager.instance.CheckInstanceItem(InstanceItem.IncreaseRechargeActionCountSpeed);
                    // int.MaxValue is treated as no bonus. Any other value is a percentage, so 20
                    // turns 0.005 into 0.006.
                    if (instanceItemValue != int.MaxValue)
                    {
                        amount += amount/100 * instanceItemValue;
                    }
                }

                ACChargeValueSp.fillAmount += amount;
				
				// Only an exact 1.0 triggers the pulse and reset, so any fill value short of that
				// keeps accumulating.
				if (ACChargeValueSp.fillAmount.Equals(1.0f))
	            {
					StartCoroutine(ActionCountEffect());
	                ACChargeValueSp.fillAmount = 0;
                }
			}
		}

    }
    public void SetActionInfo(PacketDeck cos)
    {
		if (GameConnector.Instance.GameInfo.RShoesEffect <= 1.0d)
		{
			// An effect of 1 or less lengthens the recharge and shrinks the cap. With recharge 4
			// and effect 0.75, charge is 4 + 4 × 0.25 = 5, the rate is 0.2, and a maximum of 8
			// becomes (short)6.0 = 6, truncating toward zero.
			float charge = CharacterUtil.GetCostumeRechargeTime(cos) + CharacterUtil.GetCostumeRechargeTime(cos) * (float)(1 - GameConnector.Instance.GameInfo.RShoesEffect);
			ACChargeVal = (float)1 / charge;
        	InGameManager.instance.Player.Prop.MaxActionCount = (short)(CharacterUtil.GetCostumeMaxActionCount(cos) * GameConnector.Instance.GameInfo.RShoesEffect);
		}
		else
		{
			// An effect above 1 shortens the recharge and keeps the costume's maximum. With
			// recharge 4 and effect 1.25, charge is 4 − 4 × 0.25 = 3, giving a rate of about
			// 0.333.
			float charge  = CharacterUtil.GetCostumeRechargeTime(cos) - CharacterUtil.GetCostumeRechargeTime(cos) * ((float)GameConnector.Instance.GameInfo.RShoesEffect - 1);
			ACChargeVal = (float)1 / charge;
        	InGameManager.instance.Player.Prop.MaxActionCount = CharacterUtil.GetCostumeMaxActionCount(cos);
		}
        // The count starts full before instance-item processing, and both this gauge and the
        // shared one restart empty.
        InGameManager.instance.Player.Prop.ActionCount = InGameManager.instance.Player.Prop.MaxActionCount;

        InGameManager.instance.ProcessIncreaseActionCountInstanceItem();

        SingleObject<InGameUIMgr>.instance.Common.ACChargeVal=ACChargeVal;
        SingleObject<InGameUIMgr>.instance.Common.amount = 0;
        SingleObject<InGameUIMgr>.instance.Common.ACChargeValueSp.fillAmount = 0.0f;
        ACChargeValueSp.fillAmount = 0.0f;
    }

	/// <summary>
	/// Plays both tweens forward for 0.21 s and then back for 0.21 s, then disables them so they
	/// stop driving scale and alpha.
	/// </summary>
	IEnumerator ActionCountEffect()
	{
		ActionCount.enabled = true;
		ActionCount.ResetToBeginning();
		ActionCount.PlayForward();
		ACEffectRound.enabled = true;
		ACEffectRound.ResetToBeginning();
		ACEffectRound.PlayForward();
		yield return new WaitForSeconds(0.21f);
		ActionCount.PlayReverse();
		ACEffectRound.PlayReverse();
		yield return new WaitForSeconds(0.21f);
		ActionCount.enabled = false;
		ACEffectRound.enabled = false;
	}

	/// <summary>
	/// ACEffect and CEffect only activate their object and wait one second; nothing here
	/// deactivates it again.
	/// </summary>
	public IEnumerator ACEffect()
	{
		ClickEffect.SetActive(true);
		yield return new WaitForSeconds(1.0f);
	}

	public IEnumerator CEffect()
	{
		ChargeEffect.SetActive(true);
		yield return new WaitForSeconds(1.0f);
	}
}
