// The run's action controls that the scene has beside the common buttons: the skill button, which
// fires the runner's active skill.
using UnityEngine;

public static partial class Scenes
{
	static void ActionButtons(UICommonMgr common, InGameUIMgr mgr)
	{
		GameObject skill = New("SkillButton", common.transform);
		skill.AddComponent<BoxCollider>();
		Button(skill, mgr, "OnClickSkill");
	}
}
