/*
 * Fills one costume slot: the icon name is CharPic plus the index padded to four digits, so 7
 * gives CharPic0007. Clicks forward the index to TitleMgr, and SelectOn/SelectOff toggle the
 * highlight.
 */
using UnityEngine;

public class StartCostumeData : MonoBehaviour
{
	public UISprite IconSp;
	public UISprite SelectSp;
	public int CostumeIndex = -1;
	private bool isSelect = false;
	
	public void SetCostumeItemData(int idx)
	{
		CostumeIndex = idx;
		IconSp.spriteName = "CharPic"+string.Format("{0:D4}",idx);
		SelectSp.enabled = false;
	}
	
	public void OnClickItem()
	{
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1.0f, transform.position, 0f);
		TitleMgr.instance.OnClickCharacter(CostumeIndex);
	}
	
	public void SelectOff()
	{
		isSelect = false;
		SelectSp.enabled = false;
	}
	
	public void SelectOn()
	{
		isSelect = true;
		SelectSp.enabled = true;
	}
}
