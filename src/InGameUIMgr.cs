/*
 * Drives the in-game HUD and the windows that sit on top of a run: the countdowns, pause, the
 * result screen, button layout config, the rock-paper-scissors interlude and the first-play
 * reward. Awake picks between the Infinity and Quiz sub-managers from the game type, and most
 * later methods branch on that same type. Player input is not applied here; it is forwarded
 * through the static InGameUIManager_EventHandlers delegates, while pause and resume also go to
 * InGameManager. Result-screen buttons share one path: an optional ad check, then a first-play
 * reward check that can defer the action through ClickNextType, then a scene change that bumps
 * SceneMgr.playCount.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniExtensions;
using GALBENO.PACKET;

/// <summary>
/// Scene singleton reached through SingleObject&lt;InGameUIMgr&gt;.instance, which its own item
/// handler also uses.
/// </summary>
public class InGameUIMgr : SingleObject<InGameUIMgr>
{
	/// <summary>
	/// Shared HUD manager, used in both modes for the auto button, the item button, elapsed time
	/// and button placement.
	/// </summary>
	public UICommonMgr Common;
    /// <summary>
    /// Infinity-mode HUD; it is active only when the game type is InfinityMode.
    /// </summary>
    public UIInfinityMgr Infinity;
    /// <summary>
    /// Mission-mode HUD; Awake activates it and calls QuizMgrInit in MissionMode.
    /// </summary>
    public UIQuizMgr Quiz;
    public UITutorialMgr Tutorial;

    /// <summary>
    /// Countdown label; the coroutines toggle its parent object, not the label itself.
    /// </summary>
    public UILabel ReadyTime;

    /// <summary>
    /// Pause overlay, moved to the local origin each time it opens.
    /// </summary>
    public GameObject PauseWindow;
    /// <summary>
    /// Result panel shared by both modes; the two SetXResultWindow methods fill it in differently.
    /// </summary>
    public GameObject ResultWindow;

    /// <summary>
    /// Shown on the Infinity result when the server marks the distance as a new best.
    /// </summary>
    public UISprite NewSp;

    public GameObject FacebookShareBtn;

    public GameObject ReplayBtn;

    /// <summary>
    /// Shown only on a mission result whose league promotion_type is PROMOTION.
    /// </summary>
    public GameObject LeagueUpMark;

    public UISprite RankIconSp;
    public UILabel RankLbl;
    public UISprite RankEffectSp;

    public UILabel InfinityDistanceLbl;
    
    public UILabel LeaguePointLbl;
	public UILabel RPointLbl;
    public UILabel GoldLbl;
	public UILabel OtherLbl;

    public UILabel RankingText;
    public UILabel RankingLbl;
    /// <summary>
    /// Shows the absolute size of a rank change; the arrows and color give the direction.
    /// </summary>
    public UILabel VariationRankingLbl;
    public GameObject RankingUpArrow;
    public GameObject RankingDownArrow;

    /// <summary>
    /// Mission-only highlight whose TweenAlpha and TweenScale are enabled when the league ranking
    /// improves.
    /// </summary>
    public GameObject RankingUpObj;

    public GameObject RPSWindow;

    // event
    public GEAnim MissionDialog;
    /// <summary>
    /// Mission prompt that DialogMoveIn slides in and out on fixed timers.
    /// </summary>
    public UILabel MissionLbl;

    public GameObject Dummy;

    // Config
    public GameObject ConfigWindow;
    /// <summary>
    /// The four movable action buttons that OnClickButtonConfig parents into BtnPos slots.
    /// </summary>
    public GameObject BackJumpButton;
    public GameObject DashButton;
    public GameObject ItemButton;
    public GameObject AttackButton;
    /// <summary>
    /// Slot indexes in BtnPos, found by InitButtonPos and saved by OnClickConfigOK.
    /// </summary>
    private int BackJumpBtnPos;
    private int DashBtnPos;
    private int ItemBtnPos;
    private int AttackBtnPos;
    /// <summary>
    /// Candidate slots for the action buttons; with no saved layout the defaults are slots 4, 5, 7
    /// and 8, so the array needs at least nine entries.
    /// </summary>
    public GameObject[] BtnPos;

    private float DragSensitivity = 3f;

    /// <summary>
    /// Set by OnClickPause; cleared only after a resume countdown or DialogMoveIn's direct resume.
    /// </summary>
    [HideInInspector]
    public bool isPause = false;
    /// <summary>
    /// Guards OnClickResume so a second tap during the three-second countdown starts no second
    /// coroutine.
    /// </summary>
    [HideInInspector]
    public bool isResuming = false;

    public GameObject m_AutoButton;
    public UISprite AutoBackgroundSp;
    public UILabel AutoLbl;

    public GameObject AutoEffect;

    public GameObject TrainingLevel1Info;
    public GameObject TrainingLevel2Info;
    public GameObject TrainingLevel3Info;

    public UISprite CharacterSkillUpSp;

    [HideInInspector]
    public bool isResult = false;
    [HideInInspector]
    public bool isClickButton = false;

    public EarlyRewardMgr EarlyRewardWindow;

    /// <summary>
    /// Remembers which result button was tapped while the first-play reward window is shown, so
    /// OnClickEarlyRewardExit can repeat that action. It starts as Exit.
    /// </summary>
    private ClickButtonType ClickNextType = ClickButtonType.Exit;

    public GameObject TrainerLevelUpWindow;
    public UILabel TrainerDesLbl;

	// Use this for initialization
	void Awake ()
    {
        if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
        {
            Infinity.gameObject.SetActive(true);
            Quiz.gameObject.SetActive(false);
            if (GameConnector.Instance.GameInfo.CharacterType != null)
            {
                // Only logs the first costume id when CharacterType is set.
                Debug.Log(GameConnector.Instance.GameInfo.CharacterType[0]);
            }
            MissionDialog.gameObject.SetActive(false);
        }
        else if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.MissionMode))
        {
            Infinity.gameObject.SetActive(false);
            Quiz.gameObject.SetActive(true);
            Quiz.QuizMgrInit();
            if (UserData.isMissionTutorial)
                return;
            
            // Only the TRAINER league changes the auto button; every other league gets the off
            // sprite and a disabled auto button.
            if (UserData.instance.UserLeagueRanking.league.league_type.Equals(eLEAGUE_TYPE.TRAINER))
            {
                Debug.Log("UserData.instance.TrainerLevel = " + UserData.instance.TrainerLevel);
                // Trainer levels 1 and 2 allow auto play, and each shows its own hint panel. Any
                // other trainer level shows the level 3 hint with auto disabled.
                if (UserData.instance.TrainerLevel.Equals(eTRAINER_LEVEL.T_LEVEL1) ||
                    UserData.instance.TrainerLevel.Equals(eTRAINER_LEVEL.T_LEVEL2))
                {
                    AutoBackgroundSp.spriteName = "IngameAuto01";
                    if (UserData.instance.TrainerLevel.Equals(eTRAINER_LEVEL.T_LEVEL1))
                    {
                        TrainingLevel1Info.SetActive(true);
                    }
                    else if (UserData.instance.TrainerLevel.Equals(eTRAINER_LEVEL.T_LEVEL2))
                    {
                        TrainingLevel2Info.SetActive(true);
                    }

                    Common.ControllAutoButton(true);
                }
                else
                {
                    AutoBackgroundSp.spriteName = "IngameAuto00";
                    TrainingLevel3Info.SetActive(true);
                    Common.ControllAutoButton(false);
                }
            }
            else
            {
                AutoBackgroundSp.spriteName = "IngameAuto00";
                Common.ControllAutoButton(false);
            }
        }

        UserData.instance.ShopBuyItemList.Clear();
    }

    /// <summary>
    /// Entry point for the opening prompt. A tutorial run of either mode shows the tutorial message
    /// instead. Otherwise Infinity gets its challenge window and Mission gets the dialog, with the
    /// training hints from Awake hidden.
    /// </summary>
    public void ShowMissionWindow()
    {
        if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
        {
            if (UserData.isInfinityTutorial)
                StartCoroutine(ShowTutorialMSG());
            else
                StartCoroutine(Infinity.ShowChallengeWindow());
        }
        else
        {
            if (UserData.isMissionTutorial)
            {
                StartCoroutine(ShowTutorialMSG());
            }
            else
            {
                StartCoroutine(DialogMoveIn());
                TrainingLevel1Info.SetActive(false);
                TrainingLevel2Info.SetActive(false);
                TrainingLevel3Info.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits 1.5 s, then resets both the Infinity and Mission tutorial steps to STEP_1 whatever the
    /// mode, and shows the first message.
    /// </summary>
    IEnumerator ShowTutorialMSG()
    {
        yield return new WaitForSeconds(1.5f);
        SingleObject<TutorialMgr>.instance.CurInfinityTutorial = TutorialMgr.eInfinityTutorialStep.STEP_1;
        SingleObject<TutorialMgr>.instance.CurMissionTutorial = TutorialMgr.eMissionTutorialStep.STEP_1;
        Tutorial.ShowMSG();
    }

    /// <summary>
    /// Times the mission prompt. In the tutorial branch the dialog appears, the resume countdown
    /// starts a second later, and OnInGameStart fires once the dialog leaves, about 5.5 s in.
    /// Otherwise the game resumes after 1 s without a countdown, the pause flags clear, and the
    /// dialog then shows for 3 s.
    /// </summary>
    IEnumerator DialogMoveIn()
    {
        if (InGameManager.instance.IsMissionMode() && UserData.isMissionTutorial)
        {
            yield return new WaitForSeconds(2.0f);
            MissionDialog.MoveIn();
            yield return new WaitForSeconds(1.0f);
            // The countdown runs as its own coroutine, so the dialog keeps its timing while
            // ResumeTimeCount resumes the game three seconds later.
            StartCoroutine(ResumeTimeCount());
            yield return new WaitForSeconds(2.0f);
            MissionDialog.MoveOut();
            yield return new WaitForSeconds(0.5f);
            
            var _event = InGameUIManager_EventHandlers.OnInGameStart;
            if (_event != null)
                _event.Invoke();
        }
        else
        {
            yield return new WaitForSeconds(1.0f);
            // Same steps as the end of ResumeTimeCount, done directly, so the pause flags must be
            // cleared here as well.
            InGameManager.instance.ResumGame();
            var _event = InGameUIManager_EventHandlers.OnClickResume;
            if (_event != null)
                _event.Invoke();
            isPause = false;
            isResuming = false;

            var _InGameStartEvent = InGameUIManager_EventHandlers.OnInGameStart;
            if (_InGameStartEvent != null)
                _InGameStartEvent.Invoke();

            MissionDialog.MoveIn();
            yield return new WaitForSeconds(3.0f);
            MissionDialog.MoveOut();
        }
    }

    /// <summary>
    /// Runs for both values of paused. OnClickPause's guards decide whether anything happens, and
    /// returning to the app never resumes by itself.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        OnClickPause();
    }

    /// <summary>
    /// Pauses only once and only after the game has started, so taps before the start or repeated
    /// taps do nothing. isPause stays true until a resume completes.
    /// </summary>
    public void OnClickPause()
    {
        if (isPause)
            return;

        if (!InGameManager.instance.bGameStart)
            return;

        PauseWindow.transform.localPosition = Vector3.zero;

        PauseWindow.SetActive(true);
        InGameManager.instance.PauseGame(true);
        isPause = true;

        var _event = InGameUIManager_EventHandlers.OnClickPause;
        if (_event != null)
            _event.Invoke();
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, this returns when the game is not paused during
    /// either tutorial. Outside a tutorial an unpaused call still starts a countdown.
    /// </summary>
    public void OnClickResume()
    {
        if (!isPause && UserData.isInfinityTutorial ||
            !isPause && UserData.isMissionTutorial)
            return;

        if (isResuming)
            return;

        // Set before the coroutine starts and cleared only at its end, which makes the three
        // seconds a single resume.
        isResuming = true;

        PauseWindow.SetActive(false);

        StartCoroutine(ResumeTimeCount());
    }

    /// <summary>
    /// Ad gate shared by every result button. When ads are enabled for the stored country, an ad
    /// plays when playCount % 3 == 2, for example on play counts 2, 5 and 8. The Process method is
    /// then called back from the ad system; otherwise it is called directly with true.
    /// </summary>
    public void OnClickExit()
    {
        if(AdsSystem.Instance.enableFyber)
        {
            string country = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.Run, country) && remainder == 2)
                AdsSystem.Instance.PublishADS(ADS_Type.Run, country, new AfterAdsDelegete(ProcessClickExit), null);
            else
                ProcessClickExit(true);
        }
        else
        {
            ProcessClickExit(true);
        }
    }
    /// <summary>
    /// The success argument is ignored. While the first-play reward is unclaimed, an exit from the
    /// result screen shows the reward first and remembers Exit. An exit from the pause menu skips
    /// the reward and leaves at once.
    /// </summary>
    public void ProcessClickExit(bool success)
    {
        if (UserData.m_DisableBackButton)
            UserData.m_DisableBackButton = false;

        if (GetFirstClear())
        {
            ClickNextType = ClickButtonType.Exit;
            if (!isPause)
                CheckFirstReward();
            else
                ExitGame();
        }
        else
        {
            ExitGame();
        }
    }
    /// <summary>
    /// Ends a first tutorial by clearing its flags, then loads the mode's home scene. Infinity
    /// returns to Infinity3D, and anything else goes to Main3D with isMissionDirect set.
    /// </summary>
    void ExitGame()
    {
        if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
        {
            if (UserData.isNotFirstTutorial)
            {
                UserData.isNotFirstTutorial = false;
                UserData.isInfinityTutorial = false;
            }
        }
        else if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.MissionMode))
        {
            if (UserData.isNotFirstTutorial)
            {
                UserData.isNotFirstTutorial = false;
                UserData.isMissionTutorial = false;
            }
        }

        SingleObject<SceneMgr>.instance.SetLoadingWindow(true);
        if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
        {
            SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Infinity3D);
        }
        else
        {
            SingleObject<SceneMgr>.instance.isMissionDirect = true;
            SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Main3D);
        }

        // Incremented after the scene change is requested; the ad gate's modulo reads this
        // counter.
        SingleObject<SceneMgr>.instance.playCount++;
    }

    public void OnClickCharacter()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string country = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.Run, country) && remainder == 2)
                AdsSystem.Instance.PublishADS(ADS_Type.Run, country, new AfterAdsDelegete(ProcessOnClickCharacter), null);
            else
                ProcessOnClickCharacter(true);
        }
        else
        {
            ProcessOnClickCharacter(true);
        }
    }
    /// <summary>
    /// ClickNextType is not assigned here, so closing the reward window repeats whichever action
    /// was stored last, Exit by default.
    /// </summary>
    public void ProcessOnClickCharacter(bool success)
    {
        if (GetFirstClear())
        {
            CheckFirstReward();
        }
        else
        {
            // isInGameMemeber tells the member scene it was opened from a run. Mission also sets
            // isMissionDirect; both modes open Member3D.
            SingleObject<SceneMgr>.instance.isInGameMemeber = true;
            SingleObject<SceneMgr>.instance.SetLoadingWindow(true);
            if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
            {
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Member3D);
            }
            else
            {
                SingleObject<SceneMgr>.instance.isMissionDirect = true;
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Member3D);
            }
        }
    }

    public void OnClickNameTag()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string country = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.Run, country) && remainder == 2)
                AdsSystem.Instance.PublishADS(ADS_Type.Run, country, new AfterAdsDelegete(ProcessClickNameTag), null);
            else
                ProcessClickNameTag(true);
        }
        else
        {
            ProcessClickNameTag(true);
        }
    }
    /// <summary>
    /// Opens the member scene on tab 0, focused on the costume of the deck entry at the player's
    /// current character offset.
    /// </summary>
    public void ProcessClickNameTag(bool success)
    {
        if (GetFirstClear())
        {
            ClickNextType = ClickButtonType.NameTag;
            CheckFirstReward();
        }
        else
        {
            SingleObject<SceneMgr>.instance.MemeberTapIndex = 0;
            // Indexes the mission run's deck even in Infinity mode, so GetCharacterOffset must be
            // a valid index into MissionRunUserInfo.User.deck_list.
            SingleObject<SceneMgr>.instance.MemberCharacterIndex = GameConnector.Instance.MissionRunUserInfo.User.deck_list[InGameManager.instance.Player.GetCharacterOffset()].costume_id;
            SingleObject<SceneMgr>.instance.SetLoadingWindow(true);
            SingleObject<SceneMgr>.instance.isInGameMemeber = true;

            if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
            {
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Member3D);
            }
            else
            {
                SingleObject<SceneMgr>.instance.isMissionDirect = true;
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Member3D);
            }
        }
    }

    public void OnClickStarGrade()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string country = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.Run, country) && remainder == 2)
                AdsSystem.Instance.PublishADS(ADS_Type.Run, country, new AfterAdsDelegete(ProcessClickStarGrade), null);
            else
                ProcessClickStarGrade(true);
        }
        else
        {
            ProcessClickStarGrade(true);
        }
    }
    /// <summary>
    /// Same as the name tag path but opens member tab 1.
    /// </summary>
    public void ProcessClickStarGrade(bool success)
    {
        if (GetFirstClear())
        {
            ClickNextType = ClickButtonType.StarGrade;
            CheckFirstReward();
        }
        else
        {
            SingleObject<SceneMgr>.instance.MemeberTapIndex = 1;
            SingleObject<SceneMgr>.instance.MemberCharacterIndex = GameConnector.Instance.MissionRunUserInfo.User.deck_list[InGameManager.instance.Player.GetCharacterOffset()].costume_id;
            SingleObject<SceneMgr>.instance.SetLoadingWindow(true);
            SingleObject<SceneMgr>.instance.isInGameMemeber = true;

            if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
            {
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Member3D);
            }
            else
            {
                SingleObject<SceneMgr>.instance.isMissionDirect = true;
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Member3D);
            }
        }
    }

    public void OnClickItem()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string country = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.Run, country) && remainder == 2)
                AdsSystem.Instance.PublishADS(ADS_Type.Run, country, new AfterAdsDelegete(ProcessClickItem), null);
            else
                ProcessClickItem(true);
        }
        else
        {
            ProcessClickItem(true);
        }
    }
    /// <summary>
    /// Goes to the shop with isInstanceItem set. Unlike the other result actions it has no
    /// first-play reward check and does not change playCount.
    /// </summary>
    public void ProcessClickItem(bool success)
    {
        SingleObject<SceneMgr>.instance.isInstanceItem = true;
        SingleObject<SceneMgr>.instance.SetLoadingWindow(true);
        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Shop3D);
    }
    
    public void OnClickRanking()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string country = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.Run, country) && remainder == 2)
                AdsSystem.Instance.PublishADS(ADS_Type.Run, country, new AfterAdsDelegete(ProcessClickRanking), null);
            else
                ProcessClickRanking(true);
        }
        else
        {
            ProcessClickRanking(true);
        }
    }
    /// <summary>
    /// isDircetRanking sends the ranking scene straight to its list; RankingMission is false for
    /// Infinity and true for every other mode.
    /// </summary>
    public void ProcessClickRanking(bool success)
    {
        if (GetFirstClear())
        {
            ClickNextType = ClickButtonType.Ranking;
            CheckFirstReward();
        }
        else
        {
            SingleObject<SceneMgr>.instance.isDircetRanking = true;
            SingleObject<SceneMgr>.instance.SetLoadingWindow(true);

            if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
            {
                SingleObject<SceneMgr>.instance.RankingMission = false;
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Ranking3D);
            }
            else
            {
                SingleObject<SceneMgr>.instance.RankingMission = true;
                SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Ranking3D);
            }
        }
    }

    /// <summary>
    /// Toggles the player's auto play, then syncs the auto sprite, the tutorial highlight effects
    /// and Common's auto button. Turning auto on at trainer level 1 hides the back jump and dash
    /// hints, and shows the item hint when the item button is usable. Turning it off hides all four
    /// hints.
    /// </summary>
    public void OnClickAuto()
    {
        if (InGameManager.instance.Player != null)
        {
            // The toggle comes first because every branch below reads the new state from
            // GetAutoPlay.
            InGameManager.instance.Player.ToggleAutoPlay();
            if (InGameManager.instance.Player.GetAutoPlay())
            {
                AutoBackgroundSp.spriteName = "IngameAuto01";
                if (Tutorial != null)
                    if (UserData.instance.TrainerLevel == eTRAINER_LEVEL.T_LEVEL1)
                    {
                        if (Tutorial.BackJumpEffect != null)
                        {
                            if (Tutorial.GetBackJumpEffectVisible())
                                Tutorial.SetBackJumpEffectVisible(false);
                        }
                        if (Tutorial.DashEffect != null)
                        {
                            if (Tutorial.GetDashEffectVisible())
                                Tutorial.SetDashEffectVisible(false);
                        }
                    }
					if(Common.ActionItemSp.enabled)
					{
						Tutorial.SetItemEffectVisible(true);
					}
            }
            else
            {
                AutoBackgroundSp.spriteName = "IngameAuto00";
                if (Tutorial.BackJumpEffect != null)
                {
                    if (Tutorial.GetBackJumpEffectVisible())
                        Tutorial.SetBackJumpEffectVisible(false);
                }
                if (Tutorial.DashEffect != null)
                {
                    if (Tutorial.GetDashEffectVisible())
                        Tutorial.SetDashEffectVisible(false);
                }
                if (Tutorial.ItemEffect != null)
                {
                    if (Tutorial.GetItemEffectVisible())
                        Tutorial.SetItemEffectVisible(false);
                }
                if (Tutorial.AttackEffect != null)
                {
                    if (Tutorial.GetAttackEffectVisible())
                        Tutorial.SetAttackEffectVisible(false);
                }
            }
            Common.SetButtonAuto();
        }
    }
	/// <summary>
	/// Shows a countdown from time down to 1 after a 1 s delay, one number a second. The panel's
	/// BoxCollider is off meanwhile, so taps on it are not handled. With time 0 or less the panel
	/// appears and hides at once, still after that delay.
	/// </summary>
	public IEnumerator ShutterTimeCount(int time)
	{
		yield return new WaitForSeconds(1.0f);

		ReadyTime.gameObject.transform.parent.gameObject.SetActive(true);
        BoxCollider col = ReadyTime.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>();
        if (col != null)
            col.enabled = false;

		int count = time;
		while(count > 0)
		{
			ReadyTime.text = count.ToString();
			yield return new WaitForSeconds(1.0f);
			count--;
		}
        if (col != null)
            col.enabled = true;
		ReadyTime.gameObject.transform.parent.gameObject.SetActive(false);
	}

    /// <summary>
    /// Three-second resume countdown with a tick sound per number. It is the only path that ends a
    /// pause started by OnClickPause, resuming the game, firing OnClickResume and clearing both
    /// pause flags.
    /// </summary>
    public IEnumerator ResumeTimeCount()
    {
        ReadyTime.text = "3";
        ReadyTime.gameObject.transform.parent.gameObject.SetActive(true);
        SoundPlayer.Instance.PlaySound("ingame_count_effect_01", 1f, this.transform.position, 0.0f);
        yield return new WaitForSeconds(1.0f);
        ReadyTime.text = "2";
        SoundPlayer.Instance.PlaySound("ingame_count_effect_01", 1f, this.transform.position, 0.0f);
        yield return new WaitForSeconds(1.0f);
        ReadyTime.text = "1";
        SoundPlayer.Instance.PlaySound("ingame_count_effect_01", 1f, this.transform.position, 0.0f);
        yield return new WaitForSeconds(1.0f);
        ReadyTime.gameObject.transform.parent.gameObject.SetActive(false);

        InGameManager.instance.ResumGame();
        var _event = InGameUIManager_EventHandlers.OnClickResume;
        if (_event != null)
            _event.Invoke();
        isPause = false;
        isResuming = false;
    }

    /// <summary>
    /// The same 3-2-1 display without sound or any resume, for callers that handle the game state
    /// themselves.
    /// </summary>
    public IEnumerator TimeCount()
    {
        ReadyTime.text = "3";
        ReadyTime.gameObject.transform.parent.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        ReadyTime.text = "2";
        yield return new WaitForSeconds(1.0f);
        ReadyTime.text = "1";
        yield return new WaitForSeconds(1.0f);
        ReadyTime.gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void OpenRevivalWindow()
    {
    }
	
	/// <summary>
	/// In mission mode, sends the run's result to the server. The player's record gives rank and
	/// out count, the first three deck costumes and the out list are added, and two NPC entries are
	/// built. The completion callback is empty, and the loading circle shown before the request is
	/// not hidden here.
	/// </summary>
	public void OpenResultWindow(bool isSuccess)
	{
        if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.MissionMode))
        {
            MissionResultReq mresultReq = new MissionResultReq();

            // The player is found by controller type, not by position; the NPC ranks below come
            // from records 1 and 2.
            CharacterRecord cr = InGameManager.instance.GetCharacterRecordList().Find(p => p.m_ControllerType.Equals(ControllerType.Player));

            mresultReq.ranking = cr.m_Rank;
            mresultReq.mission_id = GameConnector.Instance.GameInfo.MissionDataIdx;
            mresultReq.play_time = (int)Common.AllPassedTime;
            mresultReq.theme_id = (int)GameConnector.Instance.GameInfo.ThemeType;
            mresultReq.out_count = cr.m_OutCount;

            List<int> d = new List<int>();
            // Requires user_deck_list to hold at least three entries and NPCList at least two.
            d.Add(UserData.instance.UserInfo.user.user_deck_list[0].costume_id);
            d.Add(UserData.instance.UserInfo.user.user_deck_list[1].costume_id);
            d.Add(UserData.instance.UserInfo.user.user_deck_list[2].costume_id);
            mresultReq.deck_list = d;

            mresultReq.out_list = InGameManager.instance.GetOutCharacterList();

            UnityEngine.Debug.Log("InGameManager.instance.GetCharacterRecord(0).m_Rank = " + InGameManager.instance.GetCharacterRecord(0).m_Rank);
            List<NpcUser> nl = new List<NpcUser>();
            NpcUser npc0 = new NpcUser();
            // NPCList[0] is paired with character record 1 and NPCList[1] with record 2.
            npc0.user_id = UserData.instance.NPCList[0].user_id;
            npc0.league_type = UserData.instance.NPCList[0].league;
            npc0.rank = InGameManager.instance.GetCharacterRecord(1).m_Rank;
            UnityEngine.Debug.Log("InGameManager.instance.GetCharacterRecord(1).m_Rank = " + InGameManager.instance.GetCharacterRecord(1).m_Rank);
            NpcUser npc1 = new NpcUser();
            npc1.user_id = UserData.instance.NPCList[1].user_id;
            npc1.league_type = UserData.instance.NPCList[1].league;
            npc1.rank = InGameManager.instance.GetCharacterRecord(2).m_Rank;
            UnityEngine.Debug.Log("InGameManager.instance.GetCharacterRecord(2).m_Rank = " + InGameManager.instance.GetCharacterRecord(2).m_Rank);

            nl.Add(npc0);
            nl.Add(npc1);
            mresultReq.npc_user_list = nl;

            LoadingCircle.instance.Show();
            NetManager.Instance.netproto.MissionResultReq(mresultReq,
                new Action(() =>
                {

                }));
        }
        else
        {
        }
	}

    public void ShowRevivalWindow()
    {
        Infinity.ShowRevivalWindow();
    }

    /// <summary>
    /// Sends the Infinity run summary: character and costume from the first CharacterType entry,
    /// distance, run time in whole seconds, gold, and shoe count. get_rcash is always 0. The empty
    /// callback leaves the loading circle up.
    /// </summary>
    public void RequestUnlimitResult()
    {
        UnlimitResultReq result = new UnlimitResultReq();
        result.character_id = CharacterUtil.GetCharacterIndex(GameConnector.Instance.GameInfo.CharacterType[0]);
        result.costume_id = GameConnector.Instance.GameInfo.CharacterType[0];
        result.distance = InGameManager.instance.GetDistance();
        result.run_time = (int)Common.AllPassedTime;
        result.get_gold = InGameManager.instance.GetMoneyGameCount();
        result.get_rshoes = InGameManager.instance.GetBootsCount();
        result.get_rcash = 0;
        result.theme_id = (int)GameConnector.Instance.GameInfo.ThemeType;
        result.complete_try_idx_list = Infinity.SuccessChallengeList;
        // gold_item is true only when item id 4 was among the items used; an empty list gives
        // false.
        if (GameConnector.Instance.GameInfo.UseItemList.Count > 0)
        {
            if(GameConnector.Instance.GameInfo.UseItemList.Contains(4))
            {
                result.gold_item = true;
            }
            else
            {
                result.gold_item = false;
            }
        }
        else
        {
            result.gold_item = false;
        }

        LoadingCircle.instance.Show();
        NetManager.Instance.netproto.UnlimitResultReq(result,
            new Action(() =>
            {

            }));
    }

    /// <summary>
    /// Fills the shared result panel from the Infinity server response and writes the returned
    /// totals into UserData. Rank medals are hidden in this mode. The ranking change is computed
    /// against the stored value before that value is overwritten.
    /// </summary>
    public void SetInfinityResultWindow(ResponseUnlimitResult res)
    {
        isResult = true;
        this.Common.gameObject.SetActive(false);
        this.Infinity.gameObject.SetActive(false);
        ResultWindow.SetActive(true);

        InfinityDistanceLbl.enabled = true;
        // Thousands-grouped with at least one digit, so 12345 becomes "12,345 M" under an English
        // culture.
        InfinityDistanceLbl.text = string.Format("{0:#,###0} M", InGameManager.instance.GetDistance());

        // Shows ChallengeLevel minus one through string table entry 168.
        OtherLbl.text = string.Format(StringUtil.GetString(168), Infinity.RewardInfo.ChallengeLevel - 1);

        this.LeagueUpMark.SetActive(false);

        // Facebook sharing is offered only for a new best distance and only when the player logged
        // in with Facebook.
        if (res.app_data.best_distance)
        {
            NewSp.enabled = true;
            if(GlobalData.instance.isFacebookLogin)
            {
                FacebookShareBtn.SetActive(true);
            }
            else
            {
                FacebookShareBtn.SetActive(false);
            }
        }
        else
        {
            NewSp.enabled = false;
            FacebookShareBtn.SetActive(false);
        }

        // Each reward list is read only at index 0, and an empty list shows 0. The same check
        // guards the write-back further down.
        if (res.app_data.reward_list.gold_list.Count != 0)
        {
            GoldLbl.text = string.Format("{0:#,###0}", res.app_data.reward_list.gold_list[0].AddGold);
        }
        else
        {
            GoldLbl.text = "0";
        }

        if (res.app_data.reward_list.rcash_list.Count != 0)
        {
            RPointLbl.text = string.Format("{0:#,###0}", res.app_data.reward_list.rcash_list[0].AddRCash);
        }
        else
        {
            RPointLbl.text = "0";
        }

        if (res.app_data.reward_list.league_point_list.Count != 0)
        {
            LeaguePointLbl.text = string.Format("{0:#,###0}", res.app_data.reward_list.league_point_list[0].GetLP);
        }
        else
        {
            LeaguePointLbl.text = "0";
        }

        RankIconSp.enabled = false;
        RankEffectSp.enabled = false;
        RankLbl.text = string.Empty;

        if (res.app_data.reward_list.gold_list.Count != 0)
        {
            // Stores the server's running totals (CurrentGold, CurrentRCash, AfterLP), not the
            // amounts gained.
            UserData.instance.UserInfo.user.money.gold_qty = res.app_data.reward_list.gold_list[0].CurrentGold;
        }

        if (res.app_data.reward_list.rcash_list.Count != 0)
        {
            UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.reward_list.rcash_list[0].CurrentRCash;
        }

        if (res.app_data.reward_list.league_point_list.Count != 0)
        {
            UserData.instance.UserLeagueRanking.league.league_point = res.app_data.reward_list.league_point_list[0].AfterLP;
        }

        RankingLbl.text = res.app_data.distance_ranking.ToString();

        RankingUpObj.SetActive(false);

        // A lower ranking number is better, so old minus new is positive on improvement. For
        // example, old 120 and new 95 give 25 with the up arrow. Hell mode compares against and
        // updates hell_ranking, and normal mode uses distance_ranking, both from the same
        // distance_ranking field in the response.
        int variation = 0;
        if (!UserData.isInfinityHellMode)
        {
            variation = UserData.instance.UserLeagueRanking.distance_ranking - res.app_data.distance_ranking;
            UserData.instance.DistanceRankingVariation = variation;
            UserData.instance.UserLeagueRanking.distance_ranking = res.app_data.distance_ranking;
        }
        else
        {
            variation = UserData.instance.UserLeagueRanking.hell_ranking - res.app_data.distance_ranking;
            UserData.instance.HellRankingVariation = variation;
            UserData.instance.UserLeagueRanking.hell_ranking = res.app_data.distance_ranking;
        }
        if (variation > 0)
        {
            VariationRankingLbl.text = string.Format("{0}", variation);
            VariationRankingLbl.color = new Color(0.0f, 0.44313725490196078431f, 0.70980392156862745098f);
            RankingUpArrow.SetActive(true);
            RankingDownArrow.SetActive(false);
        }
        else if (variation == 0)
        {
            // No change shows "( - )" with no arrow, in the same color as an improvement.
            VariationRankingLbl.text = "( - )";
            VariationRankingLbl.color = new Color(0.0f, 0.44313725490196078431f, 0.70980392156862745098f);
            RankingUpArrow.SetActive(false);
            RankingDownArrow.SetActive(false);
        }
        else
        {
            // A drop is shown as a positive number with the down arrow, in a separate color.
            VariationRankingLbl.text = string.Format("{0}", (variation * -1));
            VariationRankingLbl.color = new Color(0.59215686274509803922f, 0.01176470588235294118f, 0.01176470588235294118f);
            RankingUpArrow.SetActive(false);
            RankingDownArrow.SetActive(true);
        }

        int LVariation = 0;
        // The league ranking change is also stored, though this window does not show it; it must
        // be read before the league object is replaced.
        LVariation = UserData.instance.UserLeagueRanking.league.ranking - res.app_data.league.ranking;
        UserData.instance.LeagueRankingVariation = LVariation;

        UserData.instance.UserLeagueRanking.league = res.app_data.league;

        // Runs after the league is replaced, so the trainer grade comes from the new league data.
        UserData.instance.SetTrainerGrade();
        if (UserData.instance.CostumeSkillUpCheck())
        {
            CharacterSkillUpSp.enabled = true;
        }
        // Moved into view last, after every label is filled.
        ResultWindow.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Mission counterpart of the Infinity result. It shows the kill count, the medal for rank, and
    /// the league ranking change, and it syncs UserData from the response. A promotion disables the
    /// replay button's collider.
    /// </summary>
    public void SetMissionResultWindow(ResponseMissionResult res, int rank)
    {
        isResult = true;
        this.Common.gameObject.SetActive(false);
        this.Quiz.gameObject.SetActive(false);
        ResultWindow.SetActive(true);

        InfinityDistanceLbl.enabled = false;
        CharacterRecord cr = InGameManager.instance.GetCharacterRecordList().Find(p => p.m_ControllerType.Equals(ControllerType.Player));
        // Kill count through string table entry 146, taken from the player's record as found by
        // controller type.
        OtherLbl.text = string.Format(StringUtil.GetString(146), cr.m_KillCount);

        FacebookShareBtn.SetActive(false);

        if (res.app_data.league.promotion_type.Equals(eLEAGUE_PROMOTION_TYPE.PROMOTION))
        {
            ReplayBtn.GetComponent<BoxCollider>().enabled = false;
            this.LeagueUpMark.SetActive(true);
        }
        else
        {
            ReplayBtn.GetComponent<BoxCollider>().enabled = true;
            this.LeagueUpMark.SetActive(false);
        }

        //Gold
        if (res.app_data.reward_list.gold_list.Count != 0)
        {
            GoldLbl.text = string.Format("{0:#,###0}", res.app_data.reward_list.gold_list[0].AddGold);
        }
        else
        {
            GoldLbl.text = "0";
        }
		
		//R포인트
		if (res.app_data.reward_list.rcash_list.Count != 0)
        {
            RPointLbl.text = string.Format("{0:#,###0}", res.app_data.reward_list.rcash_list[0].AddRCash);
        }
        else
        {
            RPointLbl.text = "0";
        }

        if (res.app_data.reward_list.league_point_list.Count != 0)
        {
            LeaguePointLbl.text = string.Format("{0:#,###0}", res.app_data.reward_list.league_point_list[0].GetLP);
        }
        else
        {
            LeaguePointLbl.text = "0";
        }

        RankIconSp.enabled = true;
        // Only ranks 1 to 3 have a medal. Any other rank keeps the sprite name and effect state
        // the panel already had, while RankLbl always shows the number.
        switch (rank)
        {
            case 1:
                RankIconSp.spriteName = "ResultMedal00";
                RankEffectSp.enabled = true;
                break;
            case 2:
                RankIconSp.spriteName = "ResultMedal01";
                RankEffectSp.enabled = false;
                break;
            case 3:
                RankIconSp.spriteName = "ResultMedal02";
                RankEffectSp.enabled = false;
                break;
        }
        RankLbl.text = rank.ToString();

        if (res.app_data.reward_list.gold_list.Count != 0)
        {
            UserData.instance.UserInfo.user.money.gold_qty = res.app_data.reward_list.gold_list[0].CurrentGold;
        }

        if (res.app_data.reward_list.rcash_list.Count != 0)
        {
            UserData.instance.UserInfo.user.money.rcash_qty = res.app_data.reward_list.rcash_list[0].CurrentRCash;
        }

        if (res.app_data.reward_list.league_point_list.Count != 0)
        {
            UserData.instance.UserLeagueRanking.league.league_point = res.app_data.reward_list.league_point_list[0].AfterLP;
        }

        RankingLbl.text = res.app_data.league.ranking.ToString();
        // Must run before the league is replaced at the end; with the old ranking 7 and the new
        // one 4 this gives 3, an improvement.
        int variation = UserData.instance.UserLeagueRanking.league.ranking - res.app_data.league.ranking;
        UserData.instance.LeagueRankingVariation = variation;

        RankingUpObj.SetActive(false);

        if (variation > 0)
        {
            VariationRankingLbl.text = string.Format("{0}", variation);
            VariationRankingLbl.color = new Color(0.0f, 0.44313725490196078431f, 0.70980392156862745098f);
            RankingUpArrow.SetActive(true);
            RankingDownArrow.SetActive(false);
            
            // Only a league ranking improvement plays the highlight; it is switched off before the
            // branch, so other outcomes leave it hidden.
            RankingUpObj.SetActive(true);
            RankingUpObj.GetComponent<TweenAlpha>().enabled = true;
            RankingUpObj.GetComponent<TweenScale>().enabled = true;
        }
        else if (variation == 0)
        {
            VariationRankingLbl.text = "( - )";
            VariationRankingLbl.color = new Color(0.0f, 0.44313725490196078431f, 0.70980392156862745098f);
            RankingUpArrow.SetActive(false);
            RankingDownArrow.SetActive(false);
        }
        else
        {
            VariationRankingLbl.text = string.Format("{0}", (variation * -1));
            VariationRankingLbl.color = new Color(0.59215686274509803922f, 0.01176470588235294118f, 0.01176470588235294118f);
            RankingUpArrow.SetActive(false);
            RankingDownArrow.SetActive(true);
        }

        UserData.instance.UserLeagueRanking.league = res.app_data.league;

        UserData.instance.SetTrainerGrade();
        if (UserData.instance.CostumeSkillUpCheck())
        {
            CharacterSkillUpSp.enabled = true;
        }
        ResultWindow.transform.localPosition = Vector3.zero;
    }

    public void OnClickReplay()
    {
        if (AdsSystem.Instance.enableFyber)
        {
            string country = EncryptedPlayerPrefs.GetString("country");
            int remainder = SingleObject<SceneMgr>.instance.playCount % 3;
            Debug.Log("remainder = " + remainder);
            if (AdsSystem.Instance.CheckEnableAdsCountry(ADS_Type.Run, country) && remainder == 2)
                AdsSystem.Instance.PublishADS(ADS_Type.Run, country, new AfterAdsDelegete(ProcessClickReplay), null);
            else
                ProcessClickReplay(true);
        }
        else
        {
            ProcessClickReplay(true);
        }
    }
    /// <summary>
    /// Replays with the same character, items and theme. While the first-play reward is unclaimed
    /// it stores Retry and shows the reward instead.
    /// </summary>
    public void ProcessClickReplay(bool success)
    {
        if (GetFirstClear())
        {
            ClickNextType = ClickButtonType.Retry;
            CheckFirstReward();
        }
        else
        {
            if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
            {
                LoadingCircle.instance.Show();
                List<int> PreUseItemList = new List<int>();
                List<int> UseItemlist = new List<int>();
                // PreUseItemList refers to the live GameInfo.UseItemList. Removals go to the copy,
                // so the list being looped over is not changed during the loop.
                PreUseItemList = GameConnector.Instance.GameInfo.UseItemList;
                for (int i = 0; i < PreUseItemList.Count; i++)
                {
                    UseItemlist.Add(PreUseItemList[i]);
                }
                for (int i = 0; i < PreUseItemList.Count; i++)
                {
                    // An item with a count below 1 is dropped, and an id the lookup finds no
                    // inventory entry for is also dropped. For example, [4, 7] with item 4 at
                    // count 0 becomes [7] if item 7 is owned.
                    PacketReward_Item packetItem = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(PreUseItemList[i]));
                    if (UserData.instance.UserInfo.user.item_list.Contains(packetItem))
                    {
                        if (packetItem.cnt < 1)
                        {
                            UseItemlist.Remove(packetItem.item_id);
                        }
                    }
                    else
                    {
                        UseItemlist.Remove(PreUseItemList[i]);
                    }
                }
                // The filtered list replaces the stored one, so the next run and the next replay
                // start from it.
                GameConnector.Instance.GameInfo.UseItemList = UseItemlist;
                NetManager.Instance.netproto.UnlimitStartReq(CharacterUtil.GetCharacterIndex(GameConnector.Instance.GameInfo.CharacterType[0]), GameConnector.Instance.GameInfo.CharacterType[0], UseItemlist, (int)GameConnector.Instance.GameInfo.ThemeType, new Action(() =>
                {
                    // The scene changes only in the start request's success callback.
                    SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Loading3D);
                }));
            }
            else
            {
                LoadingCircle.instance.Show();
                List<int> PreUseItemList = new List<int>();
                List<int> UseItemlist = new List<int>();
                PreUseItemList = GameConnector.Instance.GameInfo.UseItemList;
                for (int i = 0; i < PreUseItemList.Count; i++)
                {
                    UseItemlist.Add(PreUseItemList[i]);
                }
                for (int i = 0; i < PreUseItemList.Count; i++)
                {
                    PacketReward_Item packetItem = UserData.instance.UserInfo.user.item_list.Find(p => p.item_id.Equals(PreUseItemList[i]));
                    if (UserData.instance.UserInfo.user.item_list.Contains(packetItem))
                    {
                        if (packetItem.cnt < 1)
                        {
                            UseItemlist.Remove(packetItem.item_id);
                        }
                    }
                    else
                    {
                        UseItemlist.Remove(PreUseItemList[i]);
                    }
                }
                GameConnector.Instance.GameInfo.UseItemList = UseItemlist;
                NetManager.Instance.netproto.MissionStartReq(GameConnector.Instance.GameInfo.CharacterType,
                                UseItemlist, (int)GameConnector.Instance.mStageInfo.MethdType, (int)GameConnector.Instance.GameInfo.ThemeType,
                    new Action(() =>
                    {
                        // The null checks are followed by assignments from NPCList, so the two
                        // NPCs of the next match are those of the finished one.
                        if (GameConnector.Instance.MissionRunUserInfo.NPC1 == null)
                            GameConnector.Instance.MissionRunUserInfo.NPC1 = new MissionUser();
                        if (GameConnector.Instance.MissionRunUserInfo.NPC2 == null)
                            GameConnector.Instance.MissionRunUserInfo.NPC2 = new MissionUser();

                        GameConnector.Instance.MissionRunUserInfo.NPC1 = UserData.instance.NPCList[0];
                        GameConnector.Instance.MissionRunUserInfo.NPC2 = UserData.instance.NPCList[1];

                        GameConnector.Instance.GameInfo.RShoesEffect = CharacterUtil.GetStatEffectValue();

                        // Mission replays go through the matching scene, while Infinity goes
                        // straight to loading.
                        SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Matching3D);
                    }));
            }
           
        }

        // Outside the if, so it also increments when the reward window is shown. The later replay
        // through OnClickEarlyRewardExit then runs the ad check with a count one higher.
        SingleObject<SceneMgr>.instance.playCount++;
    }

    /// <summary>
    /// Manual back jump is ignored while auto play is on and IsAutoPossible(T_LEVEL1) holds; the
    /// dash handler below uses the same rule.
    /// </summary>
    public void OnClickBackJump()
    {
        if (InGameManager.instance.IsAutoPossible(eTRAINER_LEVEL.T_LEVEL1) && InGameManager.instance.Player.GetAutoPlay()) 
            return;
        var _event = InGameUIManager_EventHandlers.OnBackJump;
        if (_event != null)
            _event.Invoke();
    }

    public void OnClickDash()
    {
        if (InGameManager.instance.IsAutoPossible(eTRAINER_LEVEL.T_LEVEL1) && InGameManager.instance.Player.GetAutoPlay()) 
            return;

        var _event = InGameUIManager_EventHandlers.OnDash;
        if (_event != null)
            _event.Invoke();
    }

    /// <summary>
    /// Works only while the item button sprite is enabled. Common.UseItem and hiding the item hint
    /// happen only when the event has a subscriber.
    /// </summary>
    public void OnClickUseItem()
    {
        if (!Common.ActionItemSp.enabled)
            return;

        var _event = InGameUIManager_EventHandlers.OnUseItem;
        if (_event != null)
        {
            _event.Invoke();
            Common.UseItem();
			if(SingleObject<InGameUIMgr>.instance.Tutorial.GetItemEffectVisible())
			{
				SingleObject<InGameUIMgr>.instance.Tutorial.SetItemEffectVisible(false);
			}
        }
    }

    public void OnClickAttack()
    {
        var _event = InGameUIManager_EventHandlers.OnAttack;
        if (_event != null)
            _event.Invoke();
    }

    public void OnClickSkill()
    {
        var _event = InGameUIManager_EventHandlers.OnClickSkill;
        if (_event != null)
            _event.Invoke();
    }

    /// <summary>
    /// Press and release hooks for the action buttons; isClickButton is true between them.
    /// </summary>
    public void PressButton()
    {
        isClickButton = true;
    }

    public void RButton()
    {
        isClickButton = false;
    }
    /// <summary>
    /// Clears the same flag as RButton.
    /// </summary>
    public void ABC ()
    {
        isClickButton = false;
    }

    /// <summary>
    /// Opens the layout editor and places each button in its saved slot, or in the default slot 4,
    /// 5, 7 or 8. Each button is centered in its slot, and InitButtonPos then marks which slots are
    /// taken.
    /// </summary>
    public void OnClickButtonConfig()
    {
        ConfigWindow.SetActive(true);
        ConfigWindow.transform.localPosition = Vector3.zero;
        if (EncryptedPlayerPrefs.HasKey("BackJumpButtonPos"))
        {
            // The saved index is used without a bounds check, so it must lie inside BtnPos.
            BackJumpButton.transform.parent = BtnPos[EncryptedPlayerPrefs.GetInt("BackJumpButtonPos")].transform;
        }
        else
        {
            BackJumpButton.transform.parent = BtnPos[4].transform;
        }
        BackJumpButton.transform.localPosition = Vector3.zero;

        if (EncryptedPlayerPrefs.HasKey("DashButtonPos"))
        {
            DashButton.transform.parent = BtnPos[EncryptedPlayerPrefs.GetInt("DashButtonPos")].transform;
        }
        else
        {
            DashButton.transform.parent = BtnPos[5].transform;
        }
        DashButton.transform.localPosition = Vector3.zero;

        if (EncryptedPlayerPrefs.HasKey("ItemButtonPos"))
        {
            ItemButton.transform.parent = BtnPos[EncryptedPlayerPrefs.GetInt("ItemButtonPos")].transform;
        }
        else
        {
            ItemButton.transform.parent = BtnPos[7].transform;
        }
        ItemButton.transform.localPosition = Vector3.zero;

        if (EncryptedPlayerPrefs.HasKey("AttackButtonPos"))
        {
            AttackButton.transform.parent = BtnPos[EncryptedPlayerPrefs.GetInt("AttackButtonPos")].transform;
        }
        else
        {
            AttackButton.transform.parent = BtnPos[8].transform;
        }
        AttackButton.transform.localPosition = Vector3.zero;

        InitButtonPos();
    }

    /// <summary>
    /// Gives each slot's parent a UIDragDropContainer whose reparentTarget is the slot, so a
    /// dropped button lands in that slot. It then finds the slot holding each button by child name
    /// and removes the container from those four parents, so occupied slots take no drops.
    /// </summary>
    public void InitButtonPos()
    {
        for (int i = 0; i < BtnPos.Length; i++)
        {
            UIDragDropContainer drag = BtnPos[i].transform.parent.GetComponent<UIDragDropContainer>();
            if (drag == null)
            {
                BtnPos[i].transform.parent.gameObject.AddComponent<UIDragDropContainer>();
                BtnPos[i].transform.parent.gameObject.GetComponent<UIDragDropContainer>().reparentTarget = BtnPos[i].transform;
            }
        }

        // When more than one slot holds a child with the name, the last matching index wins; when
        // none does, the stored index keeps its old value.
        for (int i = 0; i < BtnPos.Length; i++)
        {
            if (BtnPos[i].transform.Find("BackJump") != null)
            {
                BackJumpBtnPos = i;
            }
        }
        // Unity's Destroy removes the component at the end of the frame, not at this call.
        Destroy(BtnPos[BackJumpBtnPos].transform.parent.GetComponent<UIDragDropContainer>());

        for (int i = 0; i < BtnPos.Length; i++)
        {
            if (BtnPos[i].transform.Find("Dash") != null)
            {
                DashBtnPos = i;
            }
        }
        Destroy(BtnPos[DashBtnPos].transform.parent.GetComponent<UIDragDropContainer>());

        for (int i = 0; i < BtnPos.Length; i++)
        {
            if (BtnPos[i].transform.Find("Item") != null)
            {
                ItemBtnPos = i;
            }
        }
        Destroy(BtnPos[ItemBtnPos].transform.parent.GetComponent<UIDragDropContainer>());

        for (int i = 0; i < BtnPos.Length; i++)
        {
            if (BtnPos[i].transform.Find("Attack") != null)
            {
                AttackBtnPos = i;
            }
        }
        Destroy(BtnPos[AttackBtnPos].transform.parent.GetComponent<UIDragDropContainer>());
    }

    /// <summary>
    /// Closes the editor without saving. Saved positions are unchanged, but the buttons stay
    /// parented where they were dragged.
    /// </summary>
    public void OnClickConfigCancel()
    {
        ConfigWindow.SetActive(false);
    }

    /// <summary>
    /// Saves the slot indexes last computed by InitButtonPos, then lets Common place the in-game
    /// buttons from the saved layout.
    /// </summary>
    public void OnClickConfigOK()
    {
        EncryptedPlayerPrefs.SetInt("BackJumpButtonPos", BackJumpBtnPos);
        EncryptedPlayerPrefs.SetInt("DashButtonPos", DashBtnPos);
        EncryptedPlayerPrefs.SetInt("ItemButtonPos", ItemBtnPos);
        EncryptedPlayerPrefs.SetInt("AttackButtonPos", AttackBtnPos);

        Common.SetButtonPos();
        ConfigWindow.SetActive(false);
    }

    /// <summary>
    /// Starts the rock-paper-scissors interlude. The game is paused and OnClickPause fires, then a
    /// 0.4 s fade-out leads to InRPSGame, a 0.4 s fade-in and ShowRPS. isPause is not set, so the
    /// pause button stays usable.
    /// </summary>
    public void OnTirggerRPSGame()
    {
        InGameManager.instance.PauseGame(true);
        var _event = InGameUIManager_EventHandlers.OnClickPause;
        if (_event != null)
            _event.Invoke();
        FadeEffect.instance.FadeOut(new Action(InRPSGame), 0.4f);
    }

    public void InRPSGame()
    {
        FadeEffect.instance.FadeIn(new Action(ShowRPS), 0.4f);
    }

    public void ShowRPS()
    {
        RPSWindow.SetActive(true);
        RPSWindow.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Ends the interlude along the mirrored fade chain; HideRPS resumes the game and fires
    /// OnClickResume without a countdown.
    /// </summary>
    public void EndMiniGame()
    {
        FadeEffect.instance.FadeOut(new Action(OutRPSGame), 0.4f);
    }

    public void OutRPSGame()
    {
        FadeEffect.instance.FadeIn(new Action(HideRPS), 0.4f);
    }

    public void HideRPS()
    {
        RPSWindow.SetActive(false);
        RPSWindow.transform.localPosition = Vector3.zero;
        InGameManager.instance.ResumGame();
        var _event = InGameUIManager_EventHandlers.OnClickResume;
        if (_event != null)
            _event.Invoke();
    }

    public void UpdateMissionModeInfo(CharacterRecord characterRecord)
    {
        Quiz.SetQuizInfo(characterRecord);
    }

    /// <summary>
    /// Posts a Facebook feed story. The caption is built from string entry 99000 with the player's
    /// Facebook name and the distance label text, and the link is built from the app id and the
    /// user id, or guest when not logged in. It is meant to run after SetInfinityResultWindow has
    /// filled in the distance label.
    /// </summary>
    public void OnClickFacebookShare()
    {
        string txt1 = StringUtil.GetString(98000);
        string txt2 = string.Format(StringUtil.GetString(99000), GlobalData.instance.FaceBookName, InfinityDistanceLbl.text);
        string caption = " " + txt2;
        FB.Feed(
                string.Empty,
                "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"),
                " " + txt1,
                caption,
                string.Empty,
                "https://assets.example/AppIcon.png",
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                null,
                null
                );
    }

    public void SetPlusGold()
    {
        Common.SetPlusGold();
    }

    public void SetAutoButtonVisible(bool visible)
    {
        if (m_AutoButton != null)
        {
            m_AutoButton.SetActive(visible);
        }
    }

    public void OpenEarlyRewardWindow(eEARLY_REWARD type)
    {
        EarlyRewardWindow.SetEarlyReward(type);
    }

    /// <summary>
    /// Requests the first-play reward once. SceneMgr.isEarlyRewardReq blocks repeat requests until
    /// CloseTrainerLevelUp clears it. On success the reward window opens and the mode's reward flag
    /// is set, so GetFirstClear turns false and the deferred action can go ahead.
    /// </summary>
    public void CheckFirstReward()
    {
        if (!SingleObject<SceneMgr>.instance.isEarlyRewardReq)
        {
            LoadingCircle.instance.Show();
            SingleObject<SceneMgr>.instance.isEarlyRewardReq = true;

            // Defaults to RUN_PLAY, so a game type other than the two modes requests the run
            // reward. The callback then opens nothing and sets no flag for that type.
            eEARLY_REWARD type = eEARLY_REWARD.RUN_PLAY;
            if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
            {
                type = eEARLY_REWARD.RUN_PLAY;
            }
            else if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.MissionMode))
            {
                type = eEARLY_REWARD.BATTLE_PLAY;
            }

            NetManager.Instance.netproto.EarlyRewardReq(type,
            new Action(() =>
            {
                if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
                {
                    SingleObject<InGameUIMgr>.instance.OpenEarlyRewardWindow(eEARLY_REWARD.RUN_PLAY);
                    UserData.instance.UserInfo.user.user_reward.run_play = true;
                }
                else if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.MissionMode))
                {
                    SingleObject<InGameUIMgr>.instance.OpenEarlyRewardWindow(eEARLY_REWARD.BATTLE_PLAY);
                    UserData.instance.UserInfo.user.user_reward.battle_play = true;
                }
            }));
        }
    }

    /// <summary>
    /// Called when the reward window closes. It repeats the action stored in ClickNextType through
    /// its public handler, so the ad check runs again before the action proceeds.
    /// </summary>
    public void OnClickEarlyRewardExit()
    {
        switch (ClickNextType)
        {
            case ClickButtonType.NameTag:
                OnClickNameTag();
                break;
            case ClickButtonType.StarGrade:
                OnClickStarGrade();
                break;
            case ClickButtonType.Ranking:
                OnClickRanking();
                break;
            case ClickButtonType.Retry:
                OnClickReplay();
                break;
            case ClickButtonType.Exit:
                OnClickExit();
                break;
        }
    }

    /// <summary>
    /// True while the current mode's first-play reward is still unclaimed. Infinity checks
    /// run_play, and every other game type checks battle_play.
    /// </summary>
    public bool GetFirstClear()
    {
        if (GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode))
        {
            if (UserData.instance.UserInfo.user.user_reward.run_play)
                return false;
            else
                return true;
        }
        else
        {
            if(UserData.instance.UserInfo.user.user_reward.battle_play)
                return false;
            else
                return true;
        }
    }

    /// <summary>
    /// Shows the trainer level-up popup from string entry 208, filled with SignTrainerLevel and 3.
    /// It registers the popup with SceneMgr and clears isTrainerLevelChange, so one change shows
    /// one popup.
    /// </summary>
    public void ShowTrainerLevelUp()
    {
        TrainerDesLbl.text = string.Format(StringUtil.GetString(208), UserData.instance.SignTrainerLevel, 3);

        SingleObject<SceneMgr>.instance.isPopupOpen = true;
        SingleObject<SceneMgr>.instance.CurPopup = TrainerLevelUpWindow;
        TrainerLevelUpWindow.SetActive(true);
        UserData.instance.isTrainerLevelChange = false;
    }

    /// <summary>
    /// Besides closing the popup it clears isEarlyRewardReq, which lets CheckFirstReward send a new
    /// request.
    /// </summary>
    public void CloseTrainerLevelUp()
    {
        SingleObject<SceneMgr>.instance.isPopupOpen = false;

        if(SingleObject<SceneMgr>.instance.isEarlyRewardReq)
        {
            SingleObject<SceneMgr>.instance.isEarlyRewardReq = false;
        }

        TrainerLevelUpWindow.SetActive(false);
    }
}
