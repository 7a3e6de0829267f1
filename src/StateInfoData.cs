/*
 * Shows one timed status icon with a cover that drains over the given time and then deactivates
 * itself.
 */
using UnityEngine;

public class StateInfoData : MonoBehaviour 
{
	public UISprite IconSp;
	public UISprite BlockSp;
	
	public float onTime = 0f;
	
	public bool isStart = false;
	private float t = 0f;
	
	public int Id = 0;
	
	private bool isSkill = false;
	
	public void SetStateInfo(int id, float time)
	{
		isSkill = false;
		
		t = 0f;
		Id = id;
		
		// Ids below 1000 use the SkillIcon names and all others use InGameItem, padded to four
		// digits, so 25 gives SkillIcon0025.
		if(id < 1000)
		{
			IconSp.spriteName = "SkillIcon" + string.Format("{0:D4}", id);
			isSkill = true;
		}
		else
		{
			IconSp.spriteName = "InGameItem" + string.Format("{0:D4}", id);
		}
		
		onTime = time;
		
		BlockSp.fillAmount = 1f;
		
		gameObject.SetActive(true);
		
		isStart = true;
	}
	
	void Update()
	{
		if(isStart)
		{
			if(InGameManager.instance.IsGamePaused())
			{
				return;
			}

			// Paused frames do not count. With onTime 4, the fill is 0.75 after 1 second and
			// reaches 0 at 4 seconds, which hides the object.
			t += Time.deltaTime;
			
			BlockSp.fillAmount = 1.0f - (t / onTime);
			
			if(BlockSp.fillAmount <= 0f)
			{
				isStart = false;
				t = 0f;
				
				gameObject.SetActive(false);
			}
		}
	}
}
