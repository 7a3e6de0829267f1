/*
 * Runs the HUD for QUIZ and CRASHGOURD mission stages: QuizMgrInit shows it only in mission mode
 * and sets the mission text, and Update shows elapsed play time. The question methods show a
 * question, flash a right or wrong mark, play delayed sounds and hide both after a pause.
 * SetQuizInfo sends each character's record to the user panel or to one of two NPC panels, then
 * passes the top score to all three panels' SetCrown.
 */
using UnityEngine;
using System.Collections;
using GALBENO.PACKET;

public class UIQuizMgr : MonoBehaviour {

	public QuizInfoData User;
	public QuizInfoData NPC1;
	public QuizInfoData NPC2;

	/// <summary>
	/// Latest mission count for each panel, kept so that SetQuizInfo can find the highest.
	/// </summary>
	public int UserQuizPoint;
	public int NPC1QuizPoint;
	public int NPC2QuizPoint;

	public GameObject Question;
	public UILabel QuestionLbl;

	public UISprite AnswerOKSp;
	public UISprite AnswerFailSp;

	public UILabel PassedTimeLbl;

	private float PassedTime = 0f;
	
	// Use this for initialization
	public void QuizMgrInit () {
	
		// Outside mission mode, the whole HUD object is turned off.
		if (GameConnector.Instance.GameInfo.GameType.Equals (eGameType.MissionMode)) {
			this.gameObject.SetActive(true);
			AnswerOKSp.enabled = false;
			AnswerFailSp.enabled = false;
			Question.SetActive(false);
			switch(GameConnector.Instance.mStageInfo.MethdType)
			{
			case eGAME_METHOD.QUIZ:
				SingleObject<InGameUIMgr>.instance.MissionLbl.text = string.Format (StringUtil.GetString (33000), GameConnector.Instance.mParameters.Game_Quiz_Max_Count);
				break;
			case eGAME_METHOD.CRASHGOURD:
				SingleObject<InGameUIMgr>.instance.MissionLbl.text =string.Format(StringUtil.GetString(33001),GameConnector.Instance.mParameters.Game_Gourd_Max_Count);
				break;
			}

			UserQuizPoint = 0;
			NPC1QuizPoint = 0;
			NPC2QuizPoint = 0;
		} else {
			this.gameObject.SetActive(false);
		}
	
	}

	void Update () {
		if (InGameManager.instance.bGameStart) {
			PassedTime += Time.deltaTime;
			// Shows whole seconds, so 12.7 s reads "Time 12"; the time advances only while the
			// game is running.
			PassedTimeLbl.text = string.Format ("Time {0}", (int)PassedTime );
		}
	}

	public void SetQuestionText(string question)
	{
		Question.SetActive (true);
		QuestionLbl.text = question;
	}

	public void ProcessAnswer(int answer,bool valid)
	{
		// Timing: the break sound plays now, the result sound after one second, and the mark and
		// question hide after 2.4 seconds.
		SoundPlayer.Instance.PlaySound ("mission_break_effect_01", 1, transform.position);

		if (valid) {
			AnswerOKSp.enabled = true;
			AnswerOKSp.GetComponent<TweenAlpha>().enabled = true;
			AnswerOKSp.GetComponent<TweenAlpha>().PlayForward();
			StartCoroutine(DisappearQuestion(AnswerOKSp.gameObject));
			StartCoroutine(PlayCorrectSound());
		} else {
			AnswerFailSp.enabled = true;
			AnswerFailSp.GetComponent<TweenAlpha>().enabled = true;
			AnswerFailSp.GetComponent<TweenAlpha>().PlayForward();
			StartCoroutine(DisappearQuestion(AnswerFailSp.gameObject));
			StartCoroutine(PlayWrongSound());
		}
	}

	IEnumerator PlayCorrectSound()
	{
		yield return new WaitForSeconds(1f);
		SoundPlayer.Instance.PlaySound ("mission_correct_effect_01", 1, transform.position);
	}
	
	IEnumerator PlayWrongSound()
	{
		yield return new WaitForSeconds(1f);
		SoundPlayer.Instance.PlaySound ("mission_wrong_effect_01", 1, transform.position);
	}

	public void HideQuestion()
	{
		Question.SetActive (false);
	}

	IEnumerator DisappearQuestion(GameObject go)
	{
		yield return new WaitForSeconds (2.4f);
		go.GetComponent<UISprite> ().enabled = false;
		go.GetComponent<TweenAlpha> ().enabled = false;
		Question.SetActive (false);
	}

	public void SetQuizInfo(CharacterRecord characterRecord)
	{
		if (characterRecord.m_ControllerType.Equals (ControllerType.Player)) {
			User.SetInfo(characterRecord);
			UserQuizPoint = characterRecord.m_MissionCount;
		} else if (InGameManager.instance.FindCharacterRecordIndex (characterRecord.m_Player).Equals (1)) {
			NPC1.SetInfo (characterRecord);
			NPC1QuizPoint = characterRecord.m_MissionCount;
		} else {
			NPC2.SetInfo(characterRecord);
			NPC2QuizPoint = characterRecord.m_MissionCount;
		}


		
		int[] arr = {
			UserQuizPoint,
			NPC1QuizPoint,
			NPC2QuizPoint
		};

		// Sorts a copy in ascending order, so arr[2] is the highest; points 3, 5 and 2 sort to 2,
		// 3, 5, and each panel receives 5.
		System.Array.Sort (arr);

		User.SetCrown (arr [2]);
		NPC1.SetCrown (arr [2]);
		NPC2.SetCrown (arr [2]);
		
	}

	public void NPCItemEffect(int idx,RunPlayer.EItems item)
	{

		// Index 1 means NPC1; any other index goes to NPC2.
		if (idx.Equals (1))	NPC1.SufferItem (item);
		else 	NPC2.SufferItem (item);
	}
}
