// The run's tutorial layer (UITutorialMgr): the message box, tapped to go on, with one message per
// tutorial step (its text from the string table), the swipe arrows and the button hints.
using UnityEngine;

public static partial class Scenes
{
	// String keys of the first message of each tutorial (the mission tutorial's 30 steps and its end,
	// the endless tutorial's 9 steps).
	const int MissionTutorialText = 37400;

	const int InfinityTutorialText = 37450;

	static UITutorialMgr TutorialLayer(Transform parent)
	{
		return Child<UITutorialMgr>(parent, "Tutorial", t =>
		{
			t.MsgWindow = New("MsgWindow", t.transform);
			t.MsgWindow.AddComponent<BoxCollider>();
			Button(t.MsgWindow, t, "OnClickMsg");
			t.MissionMsgs = Messages(t.MsgWindow.transform, "Mission", MissionTutorialText, 31);
			t.InfinityMsgs = Messages(t.MsgWindow.transform, "Infinity", InfinityTutorialText, 9);
		});
	}

	static GameObject[] Messages(Transform parent, string name, int firstKey, int count)
	{
		GameObject[] msgs = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			UILabel label = Label(parent, name + (i + 1));
			label.gameObject.AddComponent<SetString>().StringKey = firstKey + i;
			label.gameObject.SetActive(false);
			msgs[i] = label.gameObject;
		}
		return msgs;
	}
}
