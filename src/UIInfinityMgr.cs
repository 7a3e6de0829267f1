/*
 * Drives the infinity-mode HUD: it tracks the current challenge, pays its rewards, moves on to the
 * next challenge, and runs the timed revival offer. Awake sets level 1 and loads the first
 * challenge. ChallengeInit then resets the progress UI and lays out the reward icons. Update
 * measures progress each frame and starts ChallengeSuccessEffect once the clear value is reached;
 * that coroutine pays out, asks InGameManager for the next challenge and calls ChallengeInit
 * again. The revival window counts down in Update and ends the run when the bar empties, unless a
 * paid or ad revival reaches UnlimitRevivalProcess first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GALBENO.PACKET;

public class UIInfinityMgr : MonoBehaviour {

	/// <summary>
	/// Running totals for one run. ChallengeLevel starts at 1 in Awake and rises by one per cleared
	/// challenge; RPoint and LeaguePoint grow by each matching reward paid in
	/// ChallengeSuccessEffect.
	/// </summary>
	public class InfinityRewardInfo{
		public int ChallengeLevel { set; get; }
		public int Gold { set; get; }
		public int RPoint { set; get; }
		public int LeaguePoint { set; get; }
	}

	/// <summary>
	/// Stays null in the infinity tutorial because Awake returns before creating it; Update and
	/// ChallengeSuccessEffect also return early in the tutorial, so they do not read it then.
	/// </summary>
	public InfinityRewardInfo RewardInfo;

	public UILabel ChallengeLevelLbl;
	public UILabel RPointLbl;
	public UILabel LeaguePointLbl;
	
	//Ingame UI
	public UISprite MissionIcon;
	public UISprite CompletionIconSp;
	public UILabel MissionCurrentLbl;
	public UILabel MissoinCompletionLbl;
	public UISlider MissionProgress;
	public UILabel DistanceLbl;

	/// <summary>
	/// Progress toward the current challenge, refreshed each frame in Update;
	/// MissoinCompletionValue is the target, copied from ChallengeInfo.ClearValue in ChallengeInit.
	/// </summary>
	private int MissionCurrnetValue;
	private int MissoinCompletionValue;

	public GameObject ProgressInfo;
	public UISprite ProgressBarSp;

	public TweenPosition ChallengeSuccess; 
	public SuccessRewardSet[] SuccessReward;
	public TweenScale SuccessCheck;

	public TweenPosition ChallengeMSG;
	public UILabel ChallengeLbl;
	public RewardSet[] Reward;
	
	/// <summary>
	/// Local positions of reward icons for one, two or three rewards, picked by reward count in
	/// ChallengeInit; two rewards sit at x -100 and 100, three at -200, 0 and 200.
	/// </summary>
	private Vector3[] OneVector = new Vector3[1]{new Vector3(0, -58f, 0)};
	private Vector3[] TwoVector = new Vector3[2]{new Vector3(-100f, -58f, 0), new Vector3(100f, -58f, 0)};
	private Vector3[] ThreeVector = new Vector3[3]{new Vector3(-200f, -58f, 0), new Vector3(0, -58f, 0), new Vector3(200, -58f, 0)};

	/// <summary>
	/// Same layouts for the success banner, packed closer: two rewards at x -80 and 80, three at
	/// -160, 0 and 160.
	/// </summary>
	private Vector3[] SuccessOneVector = new Vector3[1] { new Vector3(0, -58f, 0) };
	private Vector3[] SuccessTwoVector = new Vector3[2] { new Vector3(-80f, -58f, 0), new Vector3(80f, -58f, 0) };
	private Vector3[] SuccessThreeVector = new Vector3[3] { new Vector3(-160f, -58f, 0), new Vector3(0, -58f, 0), new Vector3(160, -58f, 0) };

	/// <summary>
	/// Seconds of running play counted for a time challenge; each ChallengeInit sets it back to
	/// zero.
	/// </summary>
	private float PassedTime = 0f;

	public GameObject Challenge;

	/// <summary>
	/// try_index of each cleared challenge in clear order, appended in ChallengeSuccessEffect when
	/// a current challenge info exists.
	/// </summary>
	public List<int> SuccessChallengeList = new List<int> ();

	/// <summary>
	/// While true, Update skips progress tracking, so a met challenge starts its success coroutine
	/// only once; ChallengeInit clears it for the next challenge.
	/// </summary>
	public bool isChallengeSuccess = false;

	//부활 관련
	public GameObject RevivalWindow;
	public UIProgressBar RevivalProgress;
	public UILabel RevivalCostLbl;
	public UILabel RevivalBtnCostLbl;
	public UILabel HaveRCashLbl;
	public GameObject RevivalBtn;
	public GameObject ViewADBtn;

	/// <summary>
	/// True while a revival ad is showing; the revival countdown in Update halts while it is set.
	/// </summary>
	private bool isRevivalVideoOpen { get; set; }

	/// <summary>
	/// Revivals used this run; also the index into meta_revival_list for the next revival's cost.
	/// </summary>
	public int RevivalCount = 0;
	private bool isRevivalOpen = false;

	/// <summary>
	/// The paid revival button moves left when the ad button is shown beside it and is centred
	/// otherwise.
	/// </summary>
	private Vector3 RevivalBtnLeftPos = new Vector3(-165f, -192f, 0);
	private Vector3 RevivalBtnCenterPos = new Vector3(0f, -192f, 0);

	void Awake()
	{
		if (GameConnector.Instance.GameInfo.GameType.Equals (eGameType.InfinityMode)) {

			// In the tutorial the challenge HUD is hidden, and no challenge or reward state is set
			// up.
			if(UserData.isInfinityTutorial)
			{
				Challenge.SetActive(false);
				return;
			}



			RewardInfo = new InfinityRewardInfo ();
			RewardInfo.ChallengeLevel = 1;

			// The next challenge must be loaded before ChallengeInit, which reads its type and
			// clear value from GameConnector.
			InGameManager.instance.SetNextChallengeInfo ();
			
			Debug.Log ("GameConnector.Instance.GameInfo.MissionType = " + GameConnector.Instance.GameInfo.ChallengeInfo.ChallengeType);

			ChallengeInit ();
		} 
	}

	public void ChallengeInit()
	{
		MissoinCompletionValue = 0;
		MissionProgress.value = 0;
		MissionCurrentLbl.text = "0";

		isChallengeSuccess = false;

		PassedTime = 0f;

		ProgressInfo.SetActive (true);
		ProgressBarSp.spriteName = "IngameGauge00";
		CompletionIconSp.enabled = false;

		InGameManager.instance.ChallengeGoldReset ();
		// Player may still be null here, for example on the call from Awake; the distance counters
		// and ChallengeBootsCount are reset only when a player exists.
		if (InGameManager.instance.Player != null) {
			InGameManager.instance.Player.isDistanceInit = true;
			InGameManager.instance.Player.isNewRoad = false;
			InGameManager.instance.Player.PreMoveValue = 0;
			InGameManager.instance.Player.ChallengeWayLength = 0;
			InGameManager.instance.Player.ChallengeRunningLength = 0;
			InGameManager.instance.Player.SetPreDistance ();

			InGameManager.instance.ChallengeBootsCount = 0;
		}
	

		// Rewards for the challenge now loaded; both the preview icons and the success banner are
		// built from this one list.
		List<MTB_CHALLENGE_REWARD_MST> list = InGameManager.instance.GetReward ();

		for(int index = 0;index<Reward.Length;index++)
		{
			Reward[index].gameObject.SetActive(false);
		}

		Vector3[] vector = null;
		// Only counts of one to three select a layout. The Reward and SuccessReward arrays need at
		// least list.Count entries, because each reward fills the slot at its own index.
		switch(list.Count)
		{
			case 1:
				vector = OneVector;
				break;
			case 2:
				vector = TwoVector;
				break;
			case 3:
				vector = ThreeVector;
				break;
		}

		for(int index = 0;index<list.Count;index++)
		{
			Reward[index].RewardSetInit(list[index],vector[index]);
			Reward[index].gameObject.SetActive(true);
		}

		for (int index = 0; index < SuccessReward.Length; index++) {
			SuccessReward [index].gameObject.SetActive (false);
		}

		Vector3[] vector2 = null;
		switch(list.Count)
		{
		case 1:
			vector2 = SuccessOneVector;
			break;
		case 2:
			vector2 = SuccessTwoVector;
			break;
		case 3:
			vector2 = SuccessThreeVector;
			break;
		}
		for(int index = 0;index<list.Count;index++)
		{
			SuccessReward[index].RewardSetInit(list[index],vector2[index]);
			SuccessReward[index].gameObject.SetActive(true);
		}

		// Each challenge type sets its own icon and mission string and fills that string with the
		// clear value. For example, a Meter challenge with ClearValue 500 shows 500 as the target
		// and puts 500 into both mission labels.
		switch (GameConnector.Instance.GameInfo.ChallengeInfo.ChallengeType) {
		case eChallenge.Gold:
			MissionIcon.spriteName = "IngameMission00";
			MissoinCompletionValue = GameConnector.Instance.GameInfo.ChallengeInfo.ClearValue;
			MissoinCompletionLbl.text = string.Format ("{0}", MissoinCompletionValue);
			SingleObject<InGameUIMgr>.instance.MissionLbl.text = string.Format (StringUtil.GetString (30002), MissoinCompletionValue);
			ChallengeLbl.text = string.Format (StringUtil.GetString (30002), MissoinCompletionValue);
			break;
		case eChallenge.Time:
			MissionIcon.spriteName = "IngameMission04";
			MissoinCompletionValue = GameConnector.Instance.GameInfo.ChallengeInfo.ClearValue;
			MissoinCompletionLbl.text = string.Format ("{0}", MissoinCompletionValue);
			SingleObject<InGameUIMgr>.instance.MissionLbl.text = string.Format (StringUtil.GetString (30001), MissoinCompletionValue);
			ChallengeLbl.text = string.Format (StringUtil.GetString (30001), MissoinCompletionValue);
			break;
		case eChallenge.Meter:
			MissionIcon.spriteName = "IngameMission05";
			MissoinCompletionValue = GameConnector.Instance.GameInfo.ChallengeInfo.ClearValue;
			MissoinCompletionLbl.text = string.Format ("{0}", MissoinCompletionValue);
			SingleObject<InGameUIMgr>.instance.MissionLbl.text = string.Format (StringUtil.GetString (30000), MissoinCompletionValue);
			ChallengeLbl.text = string.Format (StringUtil.GetString (30000), MissoinCompletionValue);
			break;
		case eChallenge.Boots:
			MissionIcon.spriteName = "IngameMission01";
			MissoinCompletionValue = GameConnector.Instance.GameInfo.ChallengeInfo.ClearValue;
			MissoinCompletionLbl.text = string.Format ("{0}", MissoinCompletionValue);
			SingleObject<InGameUIMgr>.instance.MissionLbl.text = string.Format (StringUtil.GetString (30003), MissoinCompletionValue);
			ChallengeLbl.text = string.Format (StringUtil.GetString (30003), MissoinCompletionValue);
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		if(GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
		{
			if(UserData.isInfinityTutorial)
			{
				return;
			}



			// Distance with thousands separators; 12345 shows as "12,345 M" and 0 as "0 M".
			DistanceLbl.text = string.Format("{0:#,###0} M",InGameManager.instance.GetDistance());

			//부활 바
			if(isRevivalOpen && !isRevivalVideoOpen)
			{
				// The bar drains 0.2 per second, so a full bar empties in five seconds; the drain
				// stops while the ad video is open.
				RevivalProgress.value -= 0.2f * Time.deltaTime;
				
				//시간 종료
				if(RevivalProgress.value <= 0)
				{
					// Time is up: the window closes, the run ends and the result is requested.
					isRevivalOpen = false;
					isRevivalVideoOpen = false;
					RevivalWindow.SetActive(false);
					InGameManager.instance.Player.ProcessEndGameOnInfinityMode();
					SingleObject<InGameUIMgr>.instance.RequestUnlimitResult();
				}
			}


			// After a challenge is met, progress stops updating until ChallengeInit clears the
			// flag.
			if(isChallengeSuccess)return;

			//챌린지 미션 처리
			if (GameConnector.Instance.GameInfo.ChallengeInfo != null) 
			{
				switch (GameConnector.Instance.GameInfo.ChallengeInfo.ChallengeType) {
				case eChallenge.Gold:

					//HUD 현재 골드
					
					MissionCurrnetValue = InGameManager.instance.GetChallengeGoldCount ();
					MissionCurrentLbl.text = string.Format ("{0}", MissionCurrnetValue);
					// Ratio of current to target; 30 gold out of 120 gives 0.25. The float casts
					// avoid integer division, which would give 0.
					MissionProgress.value = (float)MissionCurrnetValue / (float)MissoinCompletionValue;

					if (MissionCurrnetValue >= MissoinCompletionValue) {
							MissoinCompletionLbl.text = string.Empty;
							CompletionIconSp.enabled = true;
							ProgressInfo.SetActive (false);
							ProgressBarSp.spriteName = "IngameGauge01";
							// StartCoroutine runs the coroutine synchronously up to its first
							// wait, so isChallengeSuccess is already true by the next frame and
							// the effect is not started twice.
							StartCoroutine (ChallengeSuccessEffect ());


					} 											

					break;
				case eChallenge.Time:
					if (InGameManager.instance.bGameStart) {
						// Time advances only while the game is running. Whole seconds are shown,
						// so 7.9 s reads 7.
						PassedTime += Time.deltaTime;

						MissionCurrnetValue = (int)PassedTime;
						MissionCurrentLbl.text = string.Format ("{0}", MissionCurrnetValue);
						MissionProgress.value = (float)MissionCurrnetValue / (float)MissoinCompletionValue;

						if (MissionCurrnetValue >= MissoinCompletionValue) {
							MissoinCompletionLbl.text = string.Empty;
							CompletionIconSp.enabled = true;
							ProgressInfo.SetActive (false);
							ProgressBarSp.spriteName = "IngameGauge01";
							StartCoroutine (ChallengeSuccessEffect ());
						} 					
					}
					break;

				case eChallenge.Meter:					
					MissionCurrnetValue = InGameManager.instance.GetChallengeDistance();

					MissionCurrentLbl.text = string.Format ("{0}", MissionCurrnetValue);
					MissionProgress.value = (float)MissionCurrnetValue / (float)MissoinCompletionValue;

					if (MissionCurrnetValue >= MissoinCompletionValue) {
						MissoinCompletionLbl.text = string.Empty;
						CompletionIconSp.enabled = true;
						ProgressInfo.SetActive (false);
						ProgressBarSp.spriteName = "IngameGauge01";
						StartCoroutine (ChallengeSuccessEffect ());
					}

					break;
					case eChallenge.Boots:					
					MissionCurrnetValue = InGameManager.instance.ChallengeBootsCount;

					MissionCurrentLbl.text = string.Format ("{0}", MissionCurrnetValue);
					MissionProgress.value = (float)MissionCurrnetValue / (float)MissoinCompletionValue;

					if (MissionCurrnetValue >= MissoinCompletionValue) {
						MissoinCompletionLbl.text = string.Empty;
						CompletionIconSp.enabled = true;
						ProgressInfo.SetActive (false);
						ProgressBarSp.spriteName = "IngameGauge01";
						StartCoroutine (ChallengeSuccessEffect ());
					}
					break;
					}
			}
		}

	}

	/// <summary>
	/// Pays out the cleared challenge and plays the success banner, then loads the next challenge
	/// and plays its intro message, taking about five and a half seconds in all.
	/// </summary>
	IEnumerator ChallengeSuccessEffect()
	{
		if(UserData.isInfinityTutorial)yield break;

		// Counts one challenge clear toward the Daily_Challenge achievement.
		AchievementProcess.Instance.CountAchievement (AchievementType.Daily_Challenge, 1);

		if (InGameManager.instance.GetCurChallengeInfo () != null) {
			SuccessChallengeList.Add (InGameManager.instance.GetCurChallengeInfo ().try_index);
		}

		List<MTB_CHALLENGE_REWARD_MST> list = InGameManager.instance.GetReward();
	
		for(int index = 0;index<list.Count;index++)
		{
			// Gold goes to InGameManager, while RCASH and LPOINT add to RewardInfo. Hell mode
			// multiplies each amount by the meta multiplier and truncates, so 100 with a
			// multiplier of 1.25 gives 125.
			switch (list[index].try_reward_type) {
			case eITEM_MAIN_CATE.GOLD:
				if(UserData.isInfinityHellMode)
				{
					InGameManager.instance.PlusChallengeRewardGold((int)(list[index].try_reward_amount*(float)MetaData.instance.mMetaSystemData.meta_game_mgr.hell_plus_try_reward));
				}
				else
				{
					InGameManager.instance.PlusChallengeRewardGold(list[index].try_reward_amount);
				}
					break;
			case eITEM_MAIN_CATE.RCASH:
				if(UserData.isInfinityHellMode)
				{
					RewardInfo.RPoint += (int)(list[index].try_reward_amount*(float)MetaData.instance.mMetaSystemData.meta_game_mgr.hell_plus_try_reward);
				}
				else
				{
					RewardInfo.RPoint += list[index].try_reward_amount;
				}
					break;
			case eITEM_MAIN_CATE.LPOINT:
				if(UserData.isInfinityHellMode)
				{
					RewardInfo.LeaguePoint += (int)(list[index].try_reward_amount*(float)MetaData.instance.mMetaSystemData.meta_game_mgr.hell_plus_try_reward);
				}
				else
				{
					RewardInfo.LeaguePoint += list[index].try_reward_amount;
				}
					break;
			}

			// Labels are refreshed after each reward, so they show the running totals.
			RPointLbl.text = RewardInfo.RPoint.ToString ();
			LeaguePointLbl.text = RewardInfo.LeaguePoint.ToString ();
		}

		// Set before the first wait, in the same frame as StartCoroutine, which blocks any
		// re-trigger from Update.
		isChallengeSuccess = true;


		ChallengeSuccess.enabled = true;
		ChallengeSuccess.PlayForward ();

		SuccessCheck.enabled = true;
		SuccessCheck.PlayForward ();

		// Banner and check mark play forward. After 0.5 s the check shrinks back, and one second
		// later the banner slides out to x 1000.
		yield return new WaitForSeconds (0.5f);

		ChallengeSuccess.enabled = false;
		SuccessCheck.PlayReverse ();
		yield return new WaitForSeconds (1f);

		ChallengeSuccess.ResetToBeginning ();
		ChallengeSuccess.from.x = 0;
		ChallengeSuccess.to.x = 1000;
		ChallengeSuccess.enabled = true;

		ChallengeSuccess.PlayForward ();
		
		yield return new WaitForSeconds (0.5f);
		
		// Rewinds the banner off-screen to x -1000 and restores the check's scale, so the next
		// success slides in from the left.
		ChallengeSuccess.ResetToBeginning ();
		ChallengeSuccess.transform.localPosition = new Vector3 (-1000, -400, 0);
		ChallengeSuccess.from.x = -1000;
		ChallengeSuccess.to.x = 0;
		SuccessCheck.transform.localScale = Vector3.one;
		

		// The next challenge is loaded before ChallengeInit re-reads its type, clear value and
		// rewards. ChallengeInit also clears isChallengeSuccess, so Update resumes tracking during
		// the message below.
		InGameManager.instance.SetNextChallengeInfo ();
		Debug.Log ("ChallengeType = " + GameConnector.Instance.GameInfo.ChallengeInfo.ChallengeType);

		ChallengeInit ();
		// After the first clear the label reads "Level 2".
		RewardInfo.ChallengeLevel++;
		ChallengeLevelLbl.text = string.Format ("Level {0}", RewardInfo.ChallengeLevel);
		yield return new WaitForSeconds (0.5f);
		
		// The challenge message slides in, holds for 2.5 s, slides out to x 1000 and is rewound to
		// x -1000, like the banner.
		ChallengeMSG.enabled = true;
		ChallengeMSG.PlayForward ();
		
		yield return new WaitForSeconds (0.5f);
		
		ChallengeMSG.enabled = false;
		
		yield return new WaitForSeconds (2f);
		
		ChallengeMSG.ResetToBeginning ();
		ChallengeMSG.from.x = 0;
		ChallengeMSG.to.x = 1000;
		ChallengeMSG.enabled = true;
		
		ChallengeMSG.PlayForward ();
		
		yield return new WaitForSeconds (0.5f);
		
		ChallengeMSG.ResetToBeginning ();
		ChallengeMSG.transform.localPosition = new Vector3 (-1000, -400, 0);
		ChallengeMSG.from.x = -1000;
		ChallengeMSG.to.x = 0;
	}

	//챌린지 미션 UI이벤트 연출용
	public IEnumerator ShowChallengeWindow()
	{
		// The tutorial branch waits two seconds, starts the resume count, and fires OnInGameStart
		// only after the message has held. The other branch resumes the game after one second,
		// clears the pause flags and fires OnInGameStart before the message shows.
		if (GameConnector.Instance.mStageInfo.MethdType == eGAME_METHOD.INFINITY && UserData.isInfinityTutorial)
		{
			yield return new WaitForSeconds (2f);
			StartCoroutine (SingleObject<InGameUIMgr>.instance.ResumeTimeCount ());

			yield return new WaitForSeconds (0.5f);
			
			ChallengeMSG.enabled = true;
			ChallengeMSG.PlayForward ();
			
			yield return new WaitForSeconds (0.5f);
			
			ChallengeMSG.enabled = false;
			
			yield return new WaitForSeconds (2f);

			if(InGameUIManager_EventHandlers.OnInGameStart != null)
			{
				InGameUIManager_EventHandlers.OnInGameStart();
			}
		}
		else
		{
			yield return new WaitForSeconds (1f);
			InGameManager.instance.ResumGame ();
			if (InGameUIManager_EventHandlers.OnClickResume != null)
			{
				InGameUIManager_EventHandlers.OnClickResume();
			}
			SingleObject<InGameUIMgr>.instance.isPause = false;
			SingleObject<InGameUIMgr>.instance.isResuming = false;
			if(InGameUIManager_EventHandlers.OnInGameStart != null)
			{
				InGameUIManager_EventHandlers.OnInGameStart();
			}
			
			ChallengeMSG.enabled = true;
			ChallengeMSG.PlayForward ();
			
			yield return new WaitForSeconds (0.5f);
			
			ChallengeMSG.enabled = false;
			
			yield return new WaitForSeconds (2f);
		}
		
		// Both branches end by sliding the message out and rewinding it to x -1000 for its next
		// showing.
		ChallengeMSG.ResetToBeginning ();
		ChallengeMSG.from.x = 0;
		ChallengeMSG.to.x = 1000;
		ChallengeMSG.enabled = true;
		
		ChallengeMSG.PlayForward ();

		yield return new WaitForSeconds (0.5f);

		ChallengeMSG.ResetToBeginning ();
		ChallengeMSG.transform.localPosition = new Vector3 (-1000, -400, 0);
		ChallengeMSG.from.x = -1000;
		ChallengeMSG.to.x = 0;
	}
	

	//부활
	public void ShowRevivalWindow()
	{
		// Revivals are capped by the number of meta_revival_list entries; with three entries, the
		// fourth call ends the run without an offer.
		if(RevivalCount >= MetaData.instance.mMetaUnlimitData.meta_revival_list.Count)
		{
			InGameManager.instance.Player.ProcessEndGameOnInfinityMode();
			SingleObject<InGameUIMgr>.instance.RequestUnlimitResult();
			return;
		}

		//광고: where ads are on, the ad button stands beside the paid one; else the paid one is centred
		bool ads = AdsSystem.Instance.CheckEnableAdsCountry (ADS_Type.Infinity_Revival, EncryptedPlayerPrefs.GetString("country"));
		ViewADBtn.SetActive(ads);
		RevivalBtn.transform.localPosition = ads ? RevivalBtnLeftPos : RevivalBtnCenterPos;

		
		// Current RCASH with thousands separators, shown for comparison with the cost.
		HaveRCashLbl.text = string.Format("{0:#,###0}",UserData.instance.UserInfo.user.money.rcash_qty);
		// The cost comes from the entry at RevivalCount, so each successive revival can have its
		// own price.
		RevivalCostLbl.text = MetaData.instance.mMetaUnlimitData.meta_revival_list[RevivalCount].revival_pay_amount.ToString();
		RevivalBtnCostLbl.text = MetaData.instance.mMetaUnlimitData.meta_revival_list[RevivalCount].revival_pay_amount.ToString();
		// A full bar restarts the five-second countdown in Update.
		RevivalProgress.value = 1f;
		isRevivalOpen = true;
		
		RevivalWindow.transform.localPosition = Vector3.zero;
		RevivalWindow.SetActive(true);
	}
	
	public void AfterReviveVideo(bool success)
	{
		RMDebug.Log("AfterReviveVideo");
		
		// A watched ad revives for free. A failed ad only clears the video flag, so the countdown
		// resumes with the window still open. Either way, the game is resumed.
		if(success)
		{
			UnlimitRevivalProcess();
		}
		else
		{
			isRevivalVideoOpen = false;
		}
		
		SingleObject<InGameUIMgr>.instance.OnClickResume();
	}
	
	public void OnReviveVideoCurrencyResponse(string trans_id, byte[] sidByte)
	{
		// Passes the ad transaction id and bytes on to the server request; the completion callback
		// only logs.
		NetManager.Instance.netproto.RequestAdsReward(trans_id, sidByte, true, 
            ()=>{
				RMDebug.Log("OnReviveVideoCurrencyResponse Action");
			}
            );
	}
	
	public void OnClickSkipRevival()
	{
		// Each skip press removes 0.2, one second of countdown; five presses empty a full bar, and
		// Update ends the run on the next frame.
		RevivalProgress.value -= 0.2f;
	}
	
	public void OnClickRevival()
	{
		// With too little RCASH a message pops up, and the window and its countdown carry on
		// unchanged.
		if(UserData.instance.UserInfo.user.money.rcash_qty < MetaData.instance.mMetaUnlimitData.meta_revival_list[RevivalCount].revival_pay_amount)
		{
			MsgPopupWindow.instance.Open (null, null, StringUtil.GetString (34002));
			return;
		}
		
		// The countdown stops before the server request so that the bar cannot run out while
		// waiting; the revival itself happens in the response callback.
		isRevivalOpen = false;
		isRevivalVideoOpen = false;

		LoadingCircle.instance.Show();
		NetManager.Instance.netproto.UnlimitRevivalReq(()=>{
			UnlimitRevivalProcess();
		});
	}
	
	public void UnlimitRevivalProcess()
	{
		Debug.Log("Revival !!");
		// Shared by the paid path and the ad path.
		InGameManager.instance.Player.ProcessResurrectionOnPurchase();
		
		// Moves to the next cost entry and counts toward the cap checked in ShowRevivalWindow.
		RevivalCount++;
		isRevivalOpen = false;
		isRevivalVideoOpen = false;
		RevivalWindow.SetActive(false);
	}

	public void OnClickAdBtn()
	{
		AdsSystem.Instance.PublishADS (ADS_Type.Infinity_Revival,EncryptedPlayerPrefs.GetString("country"),AfterReviveVideo,OnReviveVideoCurrencyResponse);
		// Pauses the revival countdown until AfterReviveVideo reports the result.
		isRevivalVideoOpen = true;
	}
}
