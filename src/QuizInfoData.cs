/*
 * Drives one player's row on a quiz scoreboard from a CharacterRecord. SetInfo refreshes the icon
 * and rank label on every call. It compares the record's mission and out counts with the cached
 * AnswerCount and OutCount, so the OK and out animations play only when a count changes. Each
 * effect coroutine shows sprites, starts a tween, waits a fixed delay, then hides the sprites and
 * resets scale or rotation. SetCrown and SufferItem use the same show, wait and reset pattern for
 * the crown and item-hit markers. Both cached counts start at 0, so a first record with zero
 * counts plays no effect.
 */
using UnityEngine;
using System.Collections;

public class QuizInfoData : MonoBehaviour 
{
	public GameObject Frame;
	public UISprite CharacterIconSp;
	public UISprite KingSp;
	public UISprite DangerSp;
	public UISprite OutBGSp;
	public UISprite OutTextSp;
	public UISprite OKSp;
	public UILabel PointLbl;
	public UILabel OutLbl;
	public UISprite UpSp;
	public UISprite ItemSp;
	public UISprite PointSp;
	public int OutCount = 0;
	public int AnswerCount = 0;

	public void SetInfo(CharacterRecord res)
	{
		// The numeric character type is padded to four digits, so type 7 gives CharIcon0007.
		CharacterIconSp.spriteName = "CharIcon" + string.Format("{0:D4}", ((int)res.m_CharacterType));
		// Rank is the out count plus one, capped at 3: out counts 0, 1 and 2 show No.1 to No.3,
		// and any higher count also shows No.3.
		int Rank = res.m_OutCount + 1;
		if(Rank > 3) Rank = 3;
		OutLbl.text = string.Format("No.{0}", Rank);
		// Each rank from 1 to 3 has its own label colour; a rank below 1 matches no case and keeps
		// the previous colour.
		switch(Rank)
		{
		case 1:
			OutLbl.color = new Color(49f/255f, 151f/255f, 165f/255f);
			break;
		case 2:
			OutLbl.color = new Color(128f/255f, 193f/255f, 51f/255f);
			break;
		case 3:
			OutLbl.color = new Color(165f/255, 70f/255, 49f/255);
			break;
		}

		// AnswerCount is stored before the coroutines start because they read it to pick the point
		// sprite.
		if(AnswerCount != res.m_MissionCount)
		{
			AnswerCount = res.m_MissionCount;

			// NPC rows show OKSp with a scale pop. NPC index 0 uses the G sprites and any other
			// index uses the B sprites. Other controllers use the O sprites and do not enable OKSp
			// here.
			if(res.m_ControllerType.Equals(ControllerType.NPC))
			{
				OKSp.enabled = true;

				OKSp.GetComponent<TweenScale>().ResetToBeginning();
				OKSp.GetComponent<TweenScale>().PlayForward();

				if(res.m_RunPlayer.GetNPCIndex().Equals(0)) StartCoroutine(OKEffect());
				else StartCoroutine(OKEffect2());
			}
			else
			{
				StartCoroutine(MyOKEffect());
			}
		}

		// The cached out count updates for every controller, but only NPC rows show the out banner
		// and shake the frame.
		if(OutCount != res.m_OutCount)
		{
			OutCount = res.m_OutCount;

			if(res.m_ControllerType.Equals(ControllerType.NPC))
			{
				OutBGSp.enabled = true;
				OutTextSp.enabled = true;

				Frame.GetComponent<TweenRotation>().ResetToBeginning();
				Frame.GetComponent<TweenRotation>().PlayForward();

				// The new out count is passed so that OutEffect can decide whether the banner
				// stays.
				StartCoroutine(OutEffect(res.m_OutCount));
			}
		}
	}

	/// <summary>
	/// After 2 seconds the frame rotation stops and its angles return to zero. Below 3 outs the
	/// banner is hidden again; at 3 or more it stays on screen.
	/// </summary>
	IEnumerator OutEffect(int count)
	{
		yield return new WaitForSeconds(2.0f);

		if(count < 3)
		{
			Frame.GetComponent<TweenRotation>().enabled = false;
			OutBGSp.enabled = false;
			OutTextSp.enabled = false;
			Frame.transform.localEulerAngles = Vector3.zero;
		}
		else
		{
			Frame.GetComponent<TweenRotation>().enabled = false;
			Frame.transform.localEulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// The point sprite follows AnswerCount from 0 to 7, and any other count keeps the previous
	/// sprite. MakePixelPerfect resizes it to the new image. After 2 seconds OKSp is reset to scale
	/// one and hidden, undoing the pop.
	/// </summary>
	IEnumerator OKEffect()
	{
		switch(AnswerCount)
		{
		case 0:
			PointSp.spriteName = "IngameTextG00";
			break;
		case 1:
			PointSp.spriteName = "IngameTextG01";
			break;
		case 2:
			PointSp.spriteName = "IngameTextG02";
			break;
		case 3:
			PointSp.spriteName = "IngameTextG03";
			break;
		case 4:
			PointSp.spriteName = "IngameTextG04";
			break;
		case 5:
			PointSp.spriteName = "IngameTextG05";
			break;
		case 6:
			PointSp.spriteName = "IngameTextG06";
			break;
		case 7:
			PointSp.spriteName = "IngameTextG07";
			break;
		}
		PointSp.MakePixelPerfect();
		
		yield return new WaitForSeconds(2.0f);

		OKSp.transform.localScale = Vector3.one;
		OKSp.enabled = false;
	}

	/// <summary>
	/// Works like OKEffect but uses the B sprite names.
	/// </summary>
	IEnumerator OKEffect2()
	{
		switch(AnswerCount)
		{
		case 0:
			PointSp.spriteName = "IngameTextB00";
			break;
		case 1:
			PointSp.spriteName = "IngameTextB01";
			break;
		case 2:
			PointSp.spriteName = "IngameTextB02";
			break;
		case 3:
			PointSp.spriteName = "IngameTextB03";
			break;
		case 4:
			PointSp.spriteName = "IngameTextB04";
			break;
		case 5:
			PointSp.spriteName = "IngameTextB05";
			break;
		case 6:
			PointSp.spriteName = "IngameTextB06";
			break;
		case 7:
			PointSp.spriteName = "IngameTextB07";
			break;
		}
		PointSp.MakePixelPerfect();
		
		yield return new WaitForSeconds(2.0f);
		
		OKSp.transform.localScale = Vector3.one;
		OKSp.enabled = false;
	}

	/// <summary>
	/// Works like OKEffect with the O sprite names; it also rescales and hides OKSp after 2
	/// seconds.
	/// </summary>
	IEnumerator MyOKEffect()
	{
		switch(AnswerCount)
		{
		case 0:
			PointSp.spriteName = "IngameTextO00";
			break;
		case 1:
			PointSp.spriteName = "IngameTextO01";
			break;
		case 2:
			PointSp.spriteName = "IngameTextO02";
			break;
		case 3:
			PointSp.spriteName = "IngameTextO03";
			break;
		case 4:
			PointSp.spriteName = "IngameTextO04";
			break;
		case 5:
			PointSp.spriteName = "IngameTextO05";
			break;
		case 6:
			PointSp.spriteName = "IngameTextO06";
			break;
		case 7:
			PointSp.spriteName = "IngameTextO07";
			break;
		}
		PointSp.MakePixelPerfect();

		yield return new WaitForSeconds(2.0f);

		OKSp.transform.localScale = Vector3.one;
		OKSp.enabled = false;
	}

	/// <summary>
	/// Shows the up marker and the current AnswerCount for 1 second.
	/// </summary>
	IEnumerator AnswerEffect()
	{
		UpSp.enabled = true;
		PointLbl.text = AnswerCount.ToString();

		yield return new WaitForSeconds(1.0f);

		UpSp.enabled = false;
	}

	/// <summary>
	/// A top point of 0 leaves the crown as it is. Every row whose AnswerCount equals the top point
	/// shows and pops a crown; any other row hides it with its scale reset to one.
	/// </summary>
	public void SetCrown(int toppoint)
	{
		if(toppoint.Equals(0))
		{
			return;
		}

		if(AnswerCount.Equals(toppoint))
		{
			KingSp.enabled = true;
			KingSp.GetComponent<TweenScale>().ResetToBeginning();
			KingSp.GetComponent<TweenScale>().PlayForward();
			StartCoroutine(CrownEffect());
		}
		else
		{
			KingSp.transform.localScale = Vector3.one;
			KingSp.enabled = false;
		}
	}

	/// <summary>
	/// The tween is disabled after 2 seconds and the scale is pinned to one, so the crown stays
	/// visible at normal size.
	/// </summary>
	IEnumerator CrownEffect()
	{
		yield return new WaitForSeconds(2.0f);

		KingSp.GetComponent<TweenScale>().enabled = false;
		KingSp.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Each of the four items has its own sprite, and any other value keeps the previous one. This
	/// shares the frame's TweenRotation with OutEffect, so whichever coroutine ends first stops the
	/// shake and zeroes the angles for both.
	/// </summary>
	public void SufferItem(RunPlayer.EItems item)
	{
		switch(item)
		{
		case RunPlayer.EItems.Banana:
			ItemSp.spriteName = "IngameItem01";
			break;
		case RunPlayer.EItems.Hammer:
			ItemSp.spriteName = "IngameItem02";
			break;
		case RunPlayer.EItems.Shield:
			ItemSp.spriteName = "IngameItem05";
			break;
		case RunPlayer.EItems.Shutter:
			ItemSp.spriteName = "IngameItem03";
			break;
		}
				
		DangerSp.enabled = true;
		ItemSp.enabled = true;
		
		Frame.GetComponent<TweenRotation>().ResetToBeginning();
		Frame.GetComponent<TweenRotation>().PlayForward();
		
		StartCoroutine(SufferItemEffect());
	}
	
	IEnumerator SufferItemEffect()
	{
		yield return new WaitForSeconds(2.0f);
		
		Frame.GetComponent<TweenRotation>().enabled = false;
		DangerSp.enabled = false;
		ItemSp.enabled = false;
		Frame.transform.localEulerAngles = Vector3.zero;
	}
}
