using UnityEngine;
using System.Collections;
using GALBENO.PACKET;

/// <summary>
/// The in-game tutorial layer: one message per tutorial step, the swipe arrows and the button hints
/// (back-jump, dash, attack, item). InGameManager shows a step with ShowMSG at each tutorial trigger;
/// the player closes a message step by tapping it and an action step by doing the action
/// (RunPlayer.ProcessTutorial). The hint effects are also used outside the tutorial by auto play.
/// </summary>
public class UITutorialMgr : MonoBehaviour
{
	// The message box; its button calls OnClickMsg.
	public GameObject MsgWindow;
	// The message of each step, STEP_1 first.
	public GameObject[] InfinityMsgs;
	public GameObject[] MissionMsgs;

	public GameObject SwipeLeft;
	public GameObject SwipeRight;
	public GameObject SwipeUp;
	public GameObject SwipeDown;

	public GameObject BackJumpEffect;
	public GameObject DashEffect;
	public GameObject AttackEffect;
	public GameObject ItemEffect;

	/// <summary>
	/// True for a moment after a message appears, so the tap that is still on the screen does not
	/// close it or claim the reward.
	/// </summary>
	public bool isExecute = false;

	// Set once the first message (before the start) is closed and the run has begun.
	private bool isStarted = false;

	// Seconds a message stays before it can be tapped away, and before a message shown while running
	// hides itself.
	private const float ExecuteTime = 0.5f;
	private const float RunMsgTime = 2.0f;

	void Awake()
	{
		MsgWindow.SetActive(false);
		OffSwipe();
		BackJumpEffect.SetActive(false);
		DashEffect.SetActive(false);
		AttackEffect.SetActive(false);
		ItemEffect.SetActive(false);
	}

	bool IsInfinity()
	{
		return GameConnector.Instance.GameInfo.GameType.Equals(eGameType.InfinityMode);
	}

	/// <summary>
	/// Shows the message of the current step with its prompt. In the endless tutorial the step then
	/// moves on, since its actions do not move it; a message shown while the run goes on hides by itself.
	/// </summary>
	public void ShowMSG()
	{
		TutorialMgr tutorial = SingleObject<TutorialMgr>.instance;

		StopAllCoroutines();
		MsgWindow.SetActive(true);

		if (IsInfinity())
		{
			ShowStepMsg(InfinityMsgs, (int)tutorial.CurInfinityTutorial);

			switch (InGameManager.instance.m_TutorialState)
			{
				case TutorialState.MoveToLeft:
					SwipeLeft.SetActive(true);
					break;
				case TutorialState.MoveToRight:
					SwipeRight.SetActive(true);
					break;
				case TutorialState.MoveToUp:
					SwipeUp.SetActive(true);
					break;
				case TutorialState.MoveToDown:
					SwipeDown.SetActive(true);
					break;
			}

			if (isStarted && !InGameManager.instance.IsGamePaused())
			{
				StartCoroutine(HideRunMsg());
			}

			if (tutorial.CurInfinityTutorial < TutorialMgr.eInfinityTutorialStep.Max)
			{
				tutorial.CurInfinityTutorial++;
			}
		}
		else
		{
			ShowStepMsg(MissionMsgs, (int)tutorial.CurMissionTutorial);

			switch (tutorial.CurMissionTutorial)
			{
				case TutorialMgr.eMissionTutorialStep.STEP_8:
					SwipeRight.SetActive(true);
					break;
				case TutorialMgr.eMissionTutorialStep.STEP_29:
					SwipeLeft.SetActive(true);
					break;
				case TutorialMgr.eMissionTutorialStep.STEP_11:
					BackJumpEffect.SetActive(true);
					break;
				case TutorialMgr.eMissionTutorialStep.STEP_18:
					DashEffect.SetActive(true);
					break;
				case TutorialMgr.eMissionTutorialStep.STEP_20:
				case TutorialMgr.eMissionTutorialStep.STEP_30:
					AttackEffect.SetActive(true);
					break;
				case TutorialMgr.eMissionTutorialStep.STEP_26:
					ItemEffect.SetActive(true);
					break;
				case TutorialMgr.eMissionTutorialStep.Max:
					// The last message: the tutorial's own win, the runner stops.
					InGameManager.instance.WinOnTutorial();
					break;
			}
		}

		StartCoroutine(Execute());
	}

	// Only the step's own message is on.
	void ShowStepMsg(GameObject[] msgs, int step)
	{
		for (int i = 0; i < msgs.Length; i++)
		{
			msgs[i].SetActive(i == step - 1);
		}
	}

	IEnumerator Execute()
	{
		isExecute = true;
		yield return StartCoroutine(Util.WaitForRealTime(ExecuteTime));
		isExecute = false;
	}

	IEnumerator HideRunMsg()
	{
		yield return StartCoroutine(Util.WaitForRealTime(RunMsgTime));
		MsgWindow.SetActive(false);
	}

	bool IsActionStep(TutorialMgr.eMissionTutorialStep step)
	{
		switch (step)
		{
			case TutorialMgr.eMissionTutorialStep.STEP_8:
			case TutorialMgr.eMissionTutorialStep.STEP_11:
			case TutorialMgr.eMissionTutorialStep.STEP_18:
			case TutorialMgr.eMissionTutorialStep.STEP_20:
			case TutorialMgr.eMissionTutorialStep.STEP_26:
			case TutorialMgr.eMissionTutorialStep.STEP_29:
			case TutorialMgr.eMissionTutorialStep.STEP_30:
				return true;
		}
		return false;
	}

	/// <summary>
	/// A tap on the message. The first message starts the run. Later, a message that waits for an
	/// action stays; otherwise the message closes, the mission step moves on and the run goes on.
	/// </summary>
	public void OnClickMsg()
	{
		if (isExecute)
		{
			return;
		}

		TutorialMgr tutorial = SingleObject<TutorialMgr>.instance;

		if (!isStarted)
		{
			isStarted = true;
			MsgWindow.SetActive(false);
			if (!IsInfinity())
			{
				tutorial.CurMissionTutorial++;
			}

			InGameManager.instance.ResumGame();
			InGameUIManager_EventHandlers.onInGameStart start = InGameUIManager_EventHandlers.OnInGameStart;
			if (start != null)
			{
				start();
			}
			return;
		}

		if (IsInfinity())
		{
			// Paused messages wait for the swipe (or, at the end, for the reward tap).
			if (!InGameManager.instance.IsGamePaused())
			{
				MsgWindow.SetActive(false);
			}
			return;
		}

		if (IsActionStep(tutorial.CurMissionTutorial) || tutorial.CurMissionTutorial >= TutorialMgr.eMissionTutorialStep.Max)
		{
			return;
		}

		MsgWindow.SetActive(false);
		tutorial.CurMissionTutorial++;
		// A step shown with time stopped (not paused) goes on by restoring the time alone.
		Time.timeScale = 1f;
		if (InGameManager.instance.IsGamePaused())
		{
			InGameManager.instance.PauseGame(false);
		}
	}

	public bool GetSwipeRight()
	{
		return SwipeRight.activeSelf;
	}

	public bool GetSwipeLeft()
	{
		return SwipeLeft.activeSelf;
	}

	/// <summary>
	/// Hides the arrows once the expected move was made; in the endless tutorial its message goes too.
	/// </summary>
	public void OffSwipe()
	{
		SwipeLeft.SetActive(false);
		SwipeRight.SetActive(false);
		SwipeUp.SetActive(false);
		SwipeDown.SetActive(false);

		if (isStarted && IsInfinity())
		{
			MsgWindow.SetActive(false);
		}
	}

	public void DisableTutorialObj()
	{
		MsgWindow.SetActive(false);
	}

	/// <summary>
	/// The locked rival is down: nothing is left to attack.
	/// </summary>
	public void ClearTarget()
	{
		AttackEffect.SetActive(false);
	}

	public bool GetBackJumpEffectVisible()
	{
		return BackJumpEffect.activeSelf;
	}

	public void SetBackJumpEffectVisible(bool visible)
	{
		BackJumpEffect.SetActive(visible);
	}

	public bool GetDashEffectVisible()
	{
		return DashEffect.activeSelf;
	}

	public void SetDashEffectVisible(bool visible)
	{
		DashEffect.SetActive(visible);
	}

	public bool GetAttackEffectVisible()
	{
		return AttackEffect.activeSelf;
	}

	public void SetAttackEffectVisible(bool visible)
	{
		AttackEffect.SetActive(visible);
	}

	public bool GetItemEffectVisible()
	{
		return ItemEffect.activeSelf;
	}

	public void SetItemEffectVisible(bool visible)
	{
		ItemEffect.SetActive(visible);
	}

	/// <summary>
	/// The run tutorial's reward has arrived: its reward window opens and the reward counts as taken.
	/// </summary>
	public void RunTutorialRewardProcess()
	{
		SingleObject<InGameUIMgr>.instance.OpenEarlyRewardWindow(eEARLY_REWARD.RUN_TUTO);
		UserData.instance.UserInfo.user.user_reward.run_tutorial = true;
	}

	public void BattleTutorialRewardProcess()
	{
		SingleObject<InGameUIMgr>.instance.OpenEarlyRewardWindow(eEARLY_REWARD.BATTLE_TUTO);
		UserData.instance.UserInfo.user.user_reward.battle_tutorial = true;
	}

	/// <summary>
	/// After the run tutorial's reward window: the tutorial is done, and the player goes on to set the
	/// buttons and then to the endless run chosen in the lobby (ButtonConfigMgr's first setting).
	/// </summary>
	public void GoNextRunMode()
	{
		UserData.isInfinityTutorial = false;
		EncryptedPlayerPrefs.SetInt("isInfinityTutorial", 1);
		NetManager.Instance.netproto.TutorialReq((int)eGameType.InfinityMode);
		GoFirstSetting();
	}

	public void GoNextBattleMode()
	{
		UserData.isMissionTutorial = false;
		EncryptedPlayerPrefs.SetInt("isMissionTutorial", 1);
		NetManager.Instance.netproto.TutorialReq((int)eGameType.MissionMode);
		GoFirstSetting();
	}

	void GoFirstSetting()
	{
		Time.timeScale = 1f;
		SingleObject<SceneMgr>.instance.isFirstSetting = true;
		SingleObject<SceneMgr>.instance.OnSceneChangeCallBack(eScene.Config3D);
	}
}
