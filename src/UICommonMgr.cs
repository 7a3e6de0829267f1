/*
 * Runs the shared in-game HUD. Every frame it copies the gold and action counts from
 * InGameManager. Once isStartCharge is set and the game has started, it fills a charge gauge that
 * grants one action each time it reaches full. The other public methods place the action buttons
 * from saved slots, play short coroutine effects and switch the auto-play visuals by league and
 * trainer level. Update reads InGameManager.instance without a null check, so the manager must
 * exist while this component is active.
 */
using UnityEngine;
using System.Collections;

public class UICommonMgr : MonoBehaviour 
{
	public GameObject BackJumpButton;
	public GameObject DashButton;
	public GameObject ItemButton;
	public GameObject AttackButton;
	public GameObject AutoButton;
	public GameObject AutoText;

	public UILabel Gold;
	public UILabel PlusGold;
	
	public GameObject[] BtnPos;
	
	public TweenScale ActionCount;
	public UILabel ACCountLbl;
	public UISprite ACChargeValueSp;
	public TweenAlpha ACEffect;
	public UISprite GetItemSp;
	public UISprite ActionItemSp;
	
	public bool isStartCharge = false;
	public float ACChargeVal = 0f;
	public float AllPassedTime = 0f;
	public GameObject PassiveAlarm;
	public float amount = 0f;
	public GameObject Crash;

	void Awake()
	{
		// The gold label shows 0 until the first Update copies the real count.
		Gold.text = 0.ToString();
	}
	
	void Start()
	{
		SetButtonPos();
	}
	
	/// <summary>
	/// The bonus shown is the instance-item gold rate, used only in the INFINITY method and only
	/// when it is not int.MaxValue. The truncated IncreaseGainGold passive value is added when
	/// positive, so 10 and 5.7 show +15%.
	/// </summary>
	public void SetPlusGold()
	{
		int per = 0;
		
		if(GameConnector.Instance.mStageInfo.MethdType == GALBENO.PACKET.eGAME_METHOD.INFINITY)
		{
			int temp = InGameManager.instance.GetAddictiveGoldRateByInstanceItem();
			
			if(temp != int.MaxValue)
			{
				per = temp;
			}
		}
		
		float passiveSkillValue = InGameManager.instance.Player.GetPassiveSkillValue(PassiveSkill.IncreaseGainGold);
		if(passiveSkillValue > 0)
		{
			per += (int)passiveSkillValue;
		}
		
		PlusGold.text = string.Format("+{0}%", per);
	}

	void Update ()
	{
		int temp = InGameManager.instance.GetMoneyCount();
		Gold.text = temp.ToString();
		
		// Both labels refresh every frame, whether or not the gauge is charging.
		ACCountLbl.text = InGameManager.instance.GetActionCount().ToString();
		
		if(isStartCharge && InGameManager.instance.bGameStart)
		{
			AllPassedTime += Time.deltaTime;
			
			// At the action cap the gauge is held at 0. If it was above 0.9 when the cap was hit,
			// the pop plays once as it clears.
			if(InGameManager.instance.GetActionCount() >= InGameManager.instance.GetMaxActionCount())
			{
				if(ACChargeValueSp.fillAmount > 0.9f) StartCoroutine(ActionCountEffect());
				
				ACChargeValueSp.fillAmount = 0f;
			}
			else
			{
				// The per-frame charge is ACChargeVal times the smoothed frame time, then raised
				// by each percentage bonus in turn. A base of 0.01 with passive 20 becomes 0.012,
				// and an instance item of 50 then makes it 0.018.
				amount = ACChargeVal * Time.smoothDeltaTime;
				
				// Without a Player the bonuses are skipped and only the base rate applies.
				if(InGameManager.instance.Player != null)
				{
					float multifyValue = InGameManager.instance.Player.GetPassiveSkillValue(PassiveSkill.FastRechargeActionCount);
					if(multifyValue != 0)
					{
						amount += ((amount / 100) * multifyValue);
					}

					int temp2 = InGameManager.instance.CheckInstanceItem(InstanceItem.IncreaseRechargeActionCountSpeed);
					if(temp2 != int.MaxValue)
					{
						amount += ((amount / 100) * temp2);
					}
				}

				ACChargeValueSp.fillAmount += amount;
				
				// A full gauge is clamped, plays the pop, adds one action and restarts at 0;
				// charge beyond 1 is dropped.
				if(ACChargeValueSp.fillAmount >= 1f)
				{
					ACChargeValueSp.fillAmount = 1f;
					
					StartCoroutine(ActionCountEffect());
					
					InGameManager.instance.PlusActionCount();
					
					ACChargeValueSp.fillAmount = 0f;
				}
			}
		}
	}
	
	/// <summary>
	/// The scale and alpha tweens play forward for 0.21 seconds, reverse for 0.21 seconds and are
	/// then disabled, for a pop of about 0.42 seconds.
	/// </summary>
	IEnumerator ActionCountEffect()
	{
		ActionCount.enabled = true;
		ActionCount.ResetToBeginning();
		ActionCount.PlayForward();

		ACEffect.enabled = true;
		ACEffect.ResetToBeginning();
		ACEffect.PlayForward();
		
		yield return new WaitForSeconds(0.21f);
		
		ActionCount.PlayReverse();
		ACEffect.PlayReverse();
		
		yield return new WaitForSeconds(0.21f);
		
		ActionCount.enabled = false;
		ACEffect.enabled = false;
	}

	/// <summary>
	/// A nonzero InfinityMap pref or a TestMode of 1 hides the four action buttons and skips
	/// everything below. Otherwise each button moves to the BtnPos slot saved under its key, or to
	/// default slot 4, 5, 7 or 8. Saved values index BtnPos directly, so they must be valid
	/// indices. InfinityMode then hides the buttons, the auto button, the gauge and the item slot;
	/// other game types show them.
	/// </summary>
	public void SetButtonPos()
	{
		if(PlayerPrefs.GetInt("InfinityMap") != 0 || PlayerPrefs.GetInt("TestMode") == 1)
		{
			BackJumpButton.SetActive(false);
			DashButton.SetActive(false);
			ItemButton.SetActive(false);
			AttackButton.SetActive(false);
			return;
		}

		if(EncryptedPlayerPrefs.HasKey("BackJumpButtonPos"))
		{
			 BackJumpButton.transform.localPosition = BtnPos[EncryptedPlayerPrefs.GetInt("BackJumpButtonPos")].transform.localPosition;
		}
		else
		{
			BackJumpButton.transform.localPosition = BtnPos[4].transform.localPosition;
		}

		if(EncryptedPlayerPrefs.HasKey("DashButtonPos"))
		{
			DashButton.transform.localPosition = BtnPos[EncryptedPlayerPrefs.GetInt("DashButtonPos")].transform.localPosition;
		}
		else
		{
			DashButton.transform.localPosition = BtnPos[5].transform.localPosition;
		}

		if(EncryptedPlayerPrefs.HasKey("ItemButtonPos"))
		{
			ItemButton.transform.localPosition = BtnPos[EncryptedPlayerPrefs.GetInt("ItemButtonPos")].transform.localPosition;
		}
		else
		{
			ItemButton.transform.localPosition = BtnPos[7].transform.localPosition;
		}

		if(EncryptedPlayerPrefs.HasKey("AttackButtonPos"))
		{
			AttackButton.transform.localPosition = BtnPos[EncryptedPlayerPrefs.GetInt("AttackButtonPos")].transform.localPosition;
		}
		else
		{
			AttackButton.transform.localPosition = BtnPos[8].transform.localPosition;
		}

		if(GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
		{
			BackJumpButton.SetActive(false);
			DashButton.SetActive(false);
			ItemButton.SetActive(false);
			AttackButton.SetActive(false);
			AutoButton.SetActive(false);
			ActionCount.gameObject.SetActive(false);
			ActionItemSp.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			BackJumpButton.SetActive(true);
			DashButton.SetActive(true);
			ItemButton.SetActive(true);
			AttackButton.SetActive(true);
			AutoButton.SetActive(true);
			ActionCount.gameObject.SetActive(true);
			ActionItemSp.gameObject.transform.parent.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Setting this flag is what lets Update charge the gauge; the rate itself comes from
	/// ACChargeVal.
	/// </summary>
	public void SetActionCountValue(float val)
	{
		isStartCharge = true;
	}
	
	/// <summary>
	/// Ids 9801, 9803, 9804 and 9805 set the same sprite on the pickup pop and the held-item slot.
	/// Any other id keeps both previous sprites but still shows the slot and plays the pop.
	/// </summary>
	public void ShowGetItem(int id)
	{
		switch(id)
		{
		case 9801:
			GetItemSp.spriteName = "IngameItem03";
			ActionItemSp.spriteName = "IngameItem03";
			break;
			
		case 9803:
			GetItemSp.spriteName = "IngameItem02";
			ActionItemSp.spriteName = "IngameItem02";
			break;
			
		case 9804:
			GetItemSp.spriteName = "IngameItem01";
			ActionItemSp.spriteName = "IngameItem01";
			break;
			
		case 9805:
			GetItemSp.spriteName = "IngameItem05";
			ActionItemSp.spriteName = "IngameItem05";
			break;
			
		default:
			break;
		}

		ActionItemSp.enabled = true;

		StartCoroutine(ShowItem());		
	}
	
	/// <summary>
	/// The pickup sprite fades in through its alpha tween. After 1.8 seconds the tween is disabled,
	/// the sprite is hidden and its alpha is reset to 0.
	/// </summary>
	IEnumerator ShowItem()
	{
		GetItemSp.enabled = true;
		GetItemSp.GetComponent<TweenAlpha>().enabled = true;
		GetItemSp.GetComponent<TweenAlpha>().PlayForward();
		
		yield return new WaitForSeconds(1.8f);
		
		GetItemSp.GetComponent<TweenAlpha>().enabled = false;
		GetItemSp.enabled = false;
		GetItemSp.alpha = 0f;
	}
	
	/// <summary>
	/// Hides only the held-item slot; the pickup pop runs on its own timer.
	/// </summary>
	public void UseItem()
	{
		ActionItemSp.enabled = false;
	}
	
	/// <summary>
	/// The coroutine is stopped and started by name because StopCoroutine with a string only stops
	/// coroutines started with a string. A repeat call therefore cancels the pending hide and
	/// restarts the 1-second timer.
	/// </summary>
	public void ShowPassive()
	{
		StopCoroutine("PassiveEnd");
		
		PassiveAlarm.transform.localScale = Vector3.one;
		
		PassiveAlarm.GetComponent<TweenPosition>().ResetToBeginning();
		PassiveAlarm.GetComponent<TweenRotation>().ResetToBeginning();
		PassiveAlarm.GetComponent<TweenScale>().ResetToBeginning();
		
		PassiveAlarm.GetComponent<TweenPosition>().PlayForward();
		PassiveAlarm.GetComponent<TweenRotation>().PlayForward();
		PassiveAlarm.GetComponent<TweenScale>().PlayForward();
		
		StartCoroutine("PassiveEnd");
	}
	
	/// <summary>
	/// Hides the alarm by scaling it to zero, not by deactivating it; ShowPassive restores scale
	/// one.
	/// </summary>
	IEnumerator PassiveEnd()
	{
		yield return new WaitForSeconds(1.0f);
		
		PassiveAlarm.transform.localScale = Vector3.zero;
	}

	public void ShowCrash()
	{
		StartCoroutine(CrashEffect());
	}

	/// <summary>
	/// Fades Crash in over 0.2 seconds, starts the fade-out 0.8 seconds after the start and fades
	/// it out over 0.2 seconds. Overlapping calls are not cancelled.
	/// </summary>
	IEnumerator CrashEffect()
	{
		TweenAlpha.Begin(Crash, 0.2f, 1f);

		yield return new WaitForSeconds(0.8f);

		TweenAlpha.Begin(Crash, 0.2f, 0f);
	}

	/// <summary>
	/// Does nothing during the mission tutorial. In the trainer league only levels 1 and 2 are
	/// updated, from IsAutoNow, and other levels keep their visuals. Outside that league the
	/// player's auto-play flag decides.
	/// </summary>
	public void SetButtonAuto()
	{
		if(UserData.isMissionTutorial == true)
		{
			return;
		}
		if(UserData.instance.UserLeagueRanking.league.league_type.Equals(GALBENO.PACKET.eLEAGUE_TYPE.TRAINER))
		{
			if(InGameManager.instance.IsAutoNow(UserData.instance.TrainerLevel))
			{
				if(UserData.instance.TrainerLevel == GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL1 || UserData.instance.TrainerLevel == GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL2)
				{
					ControllAutoButton(true);
				}
			}
			else
			{
				if(UserData.instance.TrainerLevel == GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL1 || UserData.instance.TrainerLevel == GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL2)
				{
					ControllAutoButton(false);
				}
			}
		}
		else
		{
			if(InGameManager.instance.Player.GetAutoPlay())
			{
				ControllAutoButton(true);
			}
			else
			{
				ControllAutoButton(false);
			}			
		}
	}

	/// <summary>
	/// Does nothing during the mission tutorial. At trainer level 1, auto mode swaps the BackJump
	/// and Dash buttons to their NoneBackground children and shows AutoText. Levels 2 and 3 toggle
	/// only AutoText, and other trainer levels change nothing. Level 3 reaches this only through
	/// direct calls, since SetButtonAuto never passes it. The named children must exist, because
	/// Find returns null otherwise.
	/// </summary>
	public void ControllAutoButton(bool isAuto)
	{
		if(UserData.isMissionTutorial == true)
		{
			return;
		}
		if(UserData.instance.UserLeagueRanking.league.league_type.Equals(GALBENO.PACKET.eLEAGUE_TYPE.TRAINER))
		{
			if(UserData.instance.TrainerLevel == GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL1)
			{
				if(isAuto)
				{
					BackJumpButton.transform.Find("NoneBackground").gameObject.SetActive(true);
					BackJumpButton.transform.Find("Background").gameObject.SetActive(false);
					
					DashButton.transform.Find("NoneBackground").gameObject.SetActive(true);
					DashButton.transform.Find("Background").gameObject.SetActive(false);

					AutoText.SetActive(true);
				}
				else
				{
					BackJumpButton.transform.Find("NoneBackground").gameObject.SetActive(false);
					BackJumpButton.transform.Find("Background").gameObject.SetActive(true);
					
					DashButton.transform.Find("NoneBackground").gameObject.SetActive(false);
					DashButton.transform.Find("Background").gameObject.SetActive(true);

					AutoText.SetActive(false);
				}
			}
			else if(UserData.instance.TrainerLevel == GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL2 || UserData.instance.TrainerLevel == GALBENO.PACKET.eTRAINER_LEVEL.T_LEVEL3)
			{
				if(isAuto)
				{
					AutoText.SetActive(true);
				}
				else
				{
					AutoText.SetActive(false);
				}
			}
		}
		else
		{
			if(isAuto)
			{
				AutoText.SetActive(true);
			}
			else
			{
				AutoText.SetActive(false);
			}
		}
	}
}
