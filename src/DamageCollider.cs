/*
 * Turns an obstacle's trigger box into a hit check for the front collider of the player or an NPC.
 * On contact it first counts map-specific achievements for the player. For quiz obstacles it then
 * uses the runner's sliding or airborne state to decide whether the obstacle is passed. A pass
 * plays a parent animation, answers the quiz and returns early; anything else falls through to a
 * damage message sent through ObstacleEvent. The m_Selected flag marks the quiz as answered, and
 * the Rewind and ResetSelected coroutines clear it after a delay; Rewind also restores the answer
 * panel and the animation.
 */
using UnityEngine;
using System.Collections;

public class DamageCollider : MonoBehaviour {
	public ObstaclesType obsType;
	public float DamagePower = 10.0f;

	/// <summary>
	/// True once a passing contact has answered the quiz. Later contacts then call
	/// InitQuizMissionInfo instead of ProcessQuiz, and the Down/Up animation is not replayed. The
	/// player and NPC branches share this one flag.
	/// </summary>
	private bool m_Selected;
	private Animation m_Animation;

    private bool m_PrintColliderLog = false;

    /// <summary>
    /// Hidden once a pass animation finishes (DisableAnswerPanel) and shown again by Rewind 30
    /// seconds after the last pass.
    /// </summary>
    public GameObject m_AnswerPanel;

	/// <summary>
	/// Forces the box collider into trigger mode so OnTriggerEnter fires. The Animation is looked
	/// up on the parent, so an obstacle without a parent plays no pass animation and never hides
	/// its answer panel.
	/// </summary>
	void OnEnable () {
		BoxCollider col = gameObject.GetComponent<BoxCollider>();
		if(col){
			col.isTrigger = true;
		}

		if(transform.parent){
			m_Animation = transform.parent.GetComponent<Animation>();
		}
	}

    /// <summary>
    /// Runs 30 seconds after the most recent pass, because each pass stops and restarts it by name.
    /// It clears m_Selected so the quiz can be answered again and shows the panel again.
    /// </summary>
    IEnumerator Rewind()
	{ 
		yield return new WaitForSeconds(30.0f);
		m_Selected = false;

        if (m_AnswerPanel != null)
        {
            m_AnswerPanel.SetActive(true);
        }

		// Plays "Up" and then "Down" with speed -1 and time 0, waiting out the length of the "Up"
		// clip between the two.
		if(m_Animation != null){
			m_Animation.Play("Up");
			m_Animation["Up"].speed = -1.0f;
			m_Animation["Up"].time = 0.0f;
			yield return new WaitForSeconds(m_Animation["Up"].length);
			m_Animation.Play("Down");
			m_Animation["Down"].speed = -1.0f;
			m_Animation["Down"].time = 0.0f;
		}

	}

    /// <summary>
    /// Called on every front contact with the player, before the obstacle type is checked, so
    /// passes and hits both count.
    /// </summary>
    void CheckHitType()
    {
        // 명중_장애물 타입별 업적 체크
        CheckBarricadeAchievement(RMMapManager.instance.m_MapType);
        // 명중_장애물 타입별 업적 체크
        CheckHurdleActionAchievement(RMMapManager.instance.m_MapType);
    }

    // 명중_장애물 타입별 업적 체크
    private void CheckBarricadeAchievement(MapType mapType)
    {
        // Barricade hits count only on the CITY map; on other maps they are ignored.
        if (!ObstacleTypeCheck.IsBarricade(obsType))
            return;

        switch (mapType)
        {
            case MapType.CITY:
                {
                    AchievementProcess.Instance.CountAchievement(AchievementType.CityHitCar, 1);
                }
                break;
        }
    }
    // 명중_장애물 타입별 업적 체크
    private void CheckHurdleActionAchievement(MapType mapType)
    {
        // Hurdle-action hits count on AIRPORT, AMUSEPARK and STATION, each toward its own
        // achievement; every other map falls to the empty default.
        if (!ObstacleTypeCheck.IsHurdleAction(obsType))
            return;

        switch (mapType)
        {
            case MapType.AIRPORT:
                {
                    AchievementProcess.Instance.CountAchievement(AchievementType.AirportHitAction, 1);
                }
                break;
            case MapType.AMUSEPARK:
                {
                    AchievementProcess.Instance.CountAchievement(AchievementType.AmuseparkHitAction, 1);
                }
                break;
            case MapType.STATION:
                {
                    AchievementProcess.Instance.CountAchievement(AchievementType.StationHitAction, 1);
                }
                break;
            default:
                {
                }
                break;
        }
    }

	/// <summary>
	/// Only colliders tagged "Player" or "NPC" that also carry a FrontCollider are handled, so side
	/// or rear contacts do nothing. The controller is read from the collider's root object.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.CompareTag("Player")) {
			if (other.GetComponent<FrontCollider> ()) {
				var playerConrol = other.gameObject.transform.root.GetComponent<PlayerController> ();

                CheckHitType();

				// A movable obstacle hit while sliding is knocked away instead of dealing damage.
				// Hit in any other state, it skips straight to the damage message below.
				if (obsType == ObstaclesType.AMoveDefeat) {
					if (playerConrol.bInSliding) 
					{
						RMItem_Obstacle ro = gameObject.GetComponent<RMItem_Obstacle>();
						if(ro)
						{
							// The impulse goes on the separate _rootBody object. A Rigidbody is
							// added there on first use.
							Rigidbody rb = ro._rootBody.GetComponent<Rigidbody>();
							if(rb == null)
								rb = ro._rootBody.AddComponent<Rigidbody>();
							if(rb)
							{
								// Marking the item BrowAway makes any later contact send Ignore
								// instead of Damage.
								ro._Type = RMItem.EType.BrowAway;
								rb.mass = 1.0f;
								// Launches the obstacle forward and upward. For example, with
								// Forward = (0, 0, 1) the impulse is (0, 20, 20) on a mass of 1.
								rb.AddForce(playerConrol.Forward.x * 20, 20, playerConrol.Forward.z * 20, ForceMode.Impulse);
								rb.AddTorque(new Vector3(1, 1, 1), ForceMode.Impulse);
							}
						}
						// Returning here means no damage message is sent for this contact.
						return;
					}
				} else if (obsType == ObstaclesType.ASlidingDefeat) {
					if (playerConrol.bInSliding) 
					{
						// Only the first passing contact, before m_Selected is set, animates and
						// hides the panel. The "Down" clip is played forward at speed 1.
						if(m_Animation && m_Selected == false){
							m_Animation["Down"].speed = 1.0f;
							m_Animation.Play("Down");
							StartCoroutine(DisableAnswerPanel("Down"));
							
							// The timer is restarted by its string name so that repeated passes
							// push the 30-second reset back instead of stacking coroutines.
							StopCoroutine("Rewind");
							StartCoroutine("Rewind");

                            if (m_PrintColliderLog)
                            {
                                Debug.LogError("SlidingDefeat Down");
                            }
						}
						// The quiz is handled only when MethdType is 0; in every other stage mode
						// a pass just counts toward Pass_Defeating.
						if (GameConnector.Instance.mStageInfo.MethdType == 0) 
						{
							if (m_Selected == false) {
								m_Selected = true;
								// The second argument is 1 when the motion matches the obstacle's
								// own type (sliding under ASlidingDefeat, jumping over
								// AJumpDefeat) and 0 for the other passing motion.
								playerConrol.ProcessQuiz (playerConrol.gameObject, 1);
							}
							else {
								playerConrol.InitQuizMissionInfo();
							}
						}
						// Counts a pass whatever the stage mode or selection state.
						InGameManager.Record.Pass_Defeating++;
						return;
					}

					if (playerConrol.bInAir) 
					{
						if(m_Animation && m_Selected == false){
							m_Animation["Up"].speed = 1.0f;
							m_Animation.Play("Up");
							StartCoroutine(DisableAnswerPanel("Up"));
							
							StopCoroutine("Rewind");
							StartCoroutine("Rewind");

                            if (m_PrintColliderLog)
                            {
                                Debug.LogError("SlidingDefeat Up");
                            }
						}
						if (GameConnector.Instance.mStageInfo.MethdType == 0) 
						{
							if (m_Selected == false) {
								m_Selected = true;
								playerConrol.ProcessQuiz (playerConrol.gameObject, 0);
							}
							else {
								playerConrol.InitQuizMissionInfo();
							}
						}
						InGameManager.Record.Pass_Defeating++;
						return;
					}

					// Neither sliding nor airborne counts as a wrong answer only while the quiz is
					// still unanswered. m_Selected stays false here, and the contact still goes on
					// to the damage message.
					if (GameConnector.Instance.mStageInfo.MethdType == 0) 
					{
						if (m_Selected == false) {
							playerConrol.ProcessWrongAnswer (playerConrol.gameObject);
						}
						else {
							playerConrol.InitQuizMissionInfo();
						}
					}
				} else if (obsType == ObstaclesType.AJumpDefeat) {
					// Mirrors the sliding case with the motions swapped: jumping is the matching
					// motion here, so it plays "Up" and passes 1.
					if (playerConrol.bInAir) 
					{
						if(m_Animation && m_Selected == false){
							m_Animation["Up"].speed = 1.0f;
							m_Animation.Play("Up");
							StartCoroutine(DisableAnswerPanel("Up"));
							
							StopCoroutine("Rewind");
							StartCoroutine("Rewind");

                            if (m_PrintColliderLog)
                            {
                                Debug.LogError("JumpDefeat Up");
                            }
						}
						if (GameConnector.Instance.mStageInfo.MethdType == 0) 
						{
							if (m_Selected == false) {
								m_Selected = true;
								playerConrol.ProcessQuiz (playerConrol.gameObject, 1);
							}
							else {
								playerConrol.InitQuizMissionInfo();
							}
						}
						InGameManager.Record.Pass_Defeating++;
						return;
					}
					
					// Sliding under a jump obstacle is also a pass but passes answer index 0.
					if (playerConrol.bInSliding) 
					{
						if(m_Animation && m_Selected == false){
							m_Animation["Down"].speed = 1.0f;
							m_Animation.Play("Down");
							StartCoroutine(DisableAnswerPanel("Down"));
							
							StopCoroutine("Rewind");
							StartCoroutine("Rewind");

                            if (m_PrintColliderLog)
                            {
                                Debug.LogError("JumpDefeat Down");
                            }
						}
						if (GameConnector.Instance.mStageInfo.MethdType == 0) 
						{
							if (m_Selected == false) {
								m_Selected = true;
								playerConrol.ProcessQuiz (playerConrol.gameObject, 0);
							}
							else {
								playerConrol.InitQuizMissionInfo();
							}
						}
						InGameManager.Record.Pass_Defeating++;
						return;
					}

					if (GameConnector.Instance.mStageInfo.MethdType == 0) 
					{
						if (m_Selected == false) {
							playerConrol.ProcessWrongAnswer (playerConrol.gameObject);
						}
						else {
							playerConrol.InitQuizMissionInfo();
						}
					}
				}

				// Reached by any contact that did not return early: failed quiz obstacles,
				// non-sliding AMoveDefeat hits and every other obstacle type. DamagePower is
				// carried as the message payload.
				ColliderMessage msg = new ColliderMessage ();
				msg.colType = ColliderType.Damage;
				msg.message = DamagePower;
				msg.type = obsType;
				msg.colObject = gameObject;

                // 충돌시 무적 체크
                RMItem_Obstacle item = gameObject.GetComponent<RMItem_Obstacle>();
                // An obstacle already knocked away still sends a message, but as Ignore, so it no
                // longer damages the player.
                if (item != null && item._Type == RMItem.EType.BrowAway)
                {
                    msg.colType = ColliderType.Ignore;
                }

                Debug.Log("데미지" + obsType.ToString() + " -->" + gameObject.name);

				ObstacleEvent.Instance.ObstacleEventFirePC ("PLAYER", msg);
			}
		}
		// The NPC branch repeats the quiz logic without the achievement check, the AMoveDefeat
		// knock-away, the Pass_Defeating count or the BrowAway check.
		if (other.CompareTag("NPC")) {
			if (other.GetComponent<FrontCollider> ()) {
				var npcControl = other.gameObject.transform.root.GetComponent<NPCController> ();

				//NPC Quiz
				if (obsType == ObstaclesType.ASlidingDefeat) {
					if (npcControl.bInSliding) 
					{
						if(m_Animation && m_Selected == false){
							m_Animation["Down"].speed = 1.0f;
							m_Animation.Play("Down");
							StartCoroutine(DisableAnswerPanel("Down"));
							
							StopCoroutine("Rewind");
							StartCoroutine("Rewind");
							
							if (m_PrintColliderLog)
							{
								Debug.LogError("SlidingDefeat Down NPC");
							}
						}

						if (GameConnector.Instance.mStageInfo.MethdType == 0) 
						{
							if (m_Selected == false) {
								m_Selected = true;
								npcControl.ProcessQuiz (npcControl.gameObject, 1);
							}
							else {
								npcControl.InitQuizMissionInfo();
							}
						}
						return;
					}
					if (npcControl.bInAir) 
					{
						if(m_Animation && m_Selected == false){
							m_Animation["Up"].speed = 1.0f;
							m_Animation.Play("Up");
							StartCoroutine(DisableAnswerPanel("Up"));
							
							StopCoroutine("Rewind");
							StartCoroutine("Rewind");

							if (m_PrintColliderLog)
							{
								Debug.LogError("SlidingDefeat Up NPC");
							}
						}

						if (GameConnector.Instance.mStageInfo.MethdType == 0) 
						{
							if (m_Selected == false) {
								m_Selected = true;
								npcControl.ProcessQuiz (npcControl.gameObject, 0);
							}
							else {
								npcControl.InitQuizMissionInfo();
							}
						}
						return;
					}
					if (GameConnector.Instance.mStageInfo.MethdType == 0) 
					{
						if (m_Selected == false) {
							npcControl.ProcessWrongAnswer (npcControl.gameObject);
						}
						else {
							npcControl.InitQuizMissionInfo();
						}
					}
				} else if (obsType == ObstaclesType.AJumpDefeat) {
					if (npcControl.bInAir) 
					{
						if(m_Animation && m_Selected == false){
							m_Animation["Up"].speed = 1.0f;
							m_Animation.Play("Up");
							StartCoroutine(DisableAnswerPanel("Up"));
							
							StopCoroutine("Rewind");
							StartCoroutine("Rewind");

							if (m_PrintColliderLog)
							{
								Debug.LogError("JumpDefeat Up NPC");
							}
						}

						if (GameConnector.Instance.mStageInfo.MethdType == 0) 
						{
							if (m_Selected == false) {
								m_Selected = true;
								npcControl.ProcessQuiz (npcControl.gameObject, 1);
							}
							else {
								npcControl.InitQuizMissionInfo();
							}
						}
						return;
					}
					
					if (npcControl.bInSliding) 
					{
						if(m_Animation && m_Selected == false){
							m_Animation["Down"].speed = 1.0f;
							m_Animation.Play("Down");
							StartCoroutine(DisableAnswerPanel("Down"));
							
							StopCoroutine("Rewind");
							StartCoroutine("Rewind");

							if (m_PrintColliderLog)
							{
								Debug.LogError("JumpDefeat Down NPC");
							}
						}

						if (GameConnector.Instance.mStageInfo.MethdType == 0) 
						{
							if (m_Selected == false) {
								m_Selected = true;
								npcControl.ProcessQuiz (npcControl.gameObject, 0);
							}
							else {
								npcControl.InitQuizMissionInfo();
							}
						}
						return;
					}
					if (GameConnector.Instance.mStageInfo.MethdType == 0) 
					{
						if (m_Selected == false) {
							npcControl.ProcessWrongAnswer (npcControl.gameObject);
						}
						else {
							npcControl.InitQuizMissionInfo();
						}
					}
				}

				ColliderMessage msg = new ColliderMessage ();
				msg.colType = ColliderType.Damage;
				msg.message = DamagePower;
				// The NPC id lets the receiver tell which NPC was hit.
				msg._id = npcControl.id;
				msg.type = obsType;
				msg.colObject = gameObject;
				ObstacleEvent.Instance.ObstacleEventFirePC ("NONPLAYER", msg);
			}
		}
	}

	/// <summary>
	/// Restarts the 20-second timer that clears m_Selected, by name so that repeated calls replace
	/// the pending timer.
	/// </summary>
	public void ProcessResetSelected(){
		StopCoroutine("ResetSelected");
		StartCoroutine("ResetSelected");
	}

	IEnumerator ResetSelected(){
		yield return new WaitForSeconds(20.0f);
		m_Selected = false;
	}

	/// <summary>
	/// Waits for the named clip's length before hiding the panel. Without an Animation the panel
	/// stays shown.
	/// </summary>
	IEnumerator DisableAnswerPanel(string name)
	{
		if (m_Animation != null) 
		{
			yield return new WaitForSeconds (m_Animation[name].length);

			if (m_AnswerPanel != null)
			{
				m_AnswerPanel.SetActive (false);
			}
		}
	}
}
