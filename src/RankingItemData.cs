using UnityEngine;

/// <summary>
/// One row of a ranking list: rank, background, portrait, nickname, country flag and score.
/// RankingMgr fills the nickname, portrait, score and flag itself.
/// </summary>
public class RankingItemData : MonoBehaviour
{
	public UISprite _spr_Background;
	public UILabel _lbl_rank;
	public UISprite _spr_Character;
	public UILabel _lbl_nickname;
	public UISprite _spr_Country;
	public UILabel _lbl_value;

	/// <summary>
	/// A rank of 0 or less is a player not ranked yet, shown as "-".
	/// </summary>
	public void SetRank(int rank, string background)
	{
		_lbl_rank.text = rank > 0 ? rank.ToString("n0") : "-";
		_spr_Background.spriteName = background;
	}
}
