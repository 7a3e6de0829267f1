using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the tutorial steps of a run and the start settings the lobby chose before a tutorial run, so
/// that the first real run after the tutorial (ButtonConfigMgr's first setting) starts with them.
/// Lives across scene loads.
/// </summary>
public class TutorialMgr : SingleObject<TutorialMgr>
{
	/// <summary>
	/// Steps of the endless-mode tutorial. UITutorialMgr.ShowMSG shows the message of the current step
	/// and moves on one; Max means the last message was shown and a tap claims the reward.
	/// </summary>
	public enum eInfinityTutorialStep
	{
		NONE = 0,
		STEP_1,
		STEP_2,
		STEP_3,
		STEP_4,
		STEP_5,
		STEP_6,
		STEP_7,
		STEP_8,
		STEP_9,
		Max
	}

	/// <summary>
	/// Steps of the mission tutorial. A message step moves on when its message is tapped, an action
	/// step (8, 11, 18, 20, 26, 29, 30) when the player does the action (RunPlayer.ProcessTutorial).
	/// </summary>
	public enum eMissionTutorialStep
	{
		NONE = 0,
		STEP_1,
		STEP_2,
		STEP_3,
		STEP_4,
		STEP_5,
		STEP_6,
		STEP_7,
		STEP_8,
		STEP_9,
		STEP_10,
		STEP_11,
		STEP_12,
		STEP_13,
		STEP_14,
		STEP_15,
		STEP_16,
		STEP_17,
		STEP_18,
		STEP_19,
		STEP_20,
		STEP_21,
		STEP_22,
		STEP_23,
		STEP_24,
		STEP_25,
		STEP_26,
		STEP_27,
		STEP_28,
		STEP_29,
		STEP_30,
		Max
	}

	public eInfinityTutorialStep CurInfinityTutorial = eInfinityTutorialStep.NONE;
	public eMissionTutorialStep CurMissionTutorial = eMissionTutorialStep.NONE;

	// Mission start as MainMgr sent it: deck, items, mission and theme.
	public List<int> mydeck = new List<int>();
	public List<int> useitems = new List<int>();
	public int missionid;
	public int MissionThemeId;

	// Endless start as InfinityMgr sent it: character, costume, items and theme.
	public int CharacterIndex;
	public int CostumeIndex;
	public List<int> UserItemList = new List<int>();
	public int InfinityThemeId;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
