using UnityEngine;
using GALBENO.PACKET;

/// <summary>
/// Popup that shows a costume's star-grade rise: its stars at the new grade and the action count
/// and recharge of the grade before next to the new ones. The costume already holds the new grade.
/// </summary>
public class StarGradeUpPopup : MonoBehaviour
{
	public UILabel NameLbl;
	// Five stars; those up to the grade are lit.
	public UISprite[] Stars;
	public UILabel PreACMaxLbl;
	public UILabel CurACMaxLbl;
	public UILabel PreACChargeLbl;
	public UILabel CurACChargeLbl;

	public void StarGradeUpPopupInit(int costumeid)
	{
		int grade = CharacterUtil.GetCostumeInfo(costumeid).star_grade;

		NameLbl.text = CharacterUtil.GetCostumeName(costumeid);
		for (int i = 0; i < Stars.Length; i++)
		{
			Stars[i].spriteName = i < grade ? "GachaStar" : "GachaStarD";
		}

		// A stat row must exist for the grade before and the new one.
		MTB_STAT_MST pre = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(costumeid) && p.star_grade.Equals(grade - 1));
		MTB_STAT_MST cur = MetaData.instance.mMetaCharacterData.meta_stat_list.Find(p => p.cos_idx.Equals(costumeid) && p.star_grade.Equals(grade));
		PreACMaxLbl.text = pre.star_action.ToString();
		CurACMaxLbl.text = cur.star_action.ToString();
		PreACChargeLbl.text = pre.star_recharge.ToString();
		CurACChargeLbl.text = cur.star_recharge.ToString();

		SceneMgr.instance.isPopupOpen = true;
		SceneMgr.instance.CurPopup = gameObject;
		gameObject.SetActive(true);
	}

	public void OnClickClose()
	{
		SceneMgr.instance.isPopupOpen = false;
		gameObject.SetActive(false);
	}
}
