/*
 * Holds the UI references that one hall-of-fame row fills: season label, and image, nickname and
 * country slots for each user.
 */
using UnityEngine;
using BH.Lib;
public class LeagueItemData : MonoBehaviour {
    public UILabel _lbl_season;
    public UISprite[] _spr_Images;
    public UILabel[] _lbl_nicknames;
    public UISprite[] _spr_Country;
}
