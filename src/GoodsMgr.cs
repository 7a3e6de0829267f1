/*
 * Shows the player's R cash, gold and rShoes count, and refills rShoes over time. Awake reads the
 * recovery cap and interval from MetaData and draws the values once. Update advances the rShoes
 * count from mark_time and redraws through SetGoodsInfo whenever a point is added. SetGoodsInfo
 * picks one of five rShoes status looks from the meta_rshoes_stat_list ranges. The three buy
 * handlers open the shop on the tab given by TapIdx, either in place or through a scene change.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Security.Cryptography;
using System.Text;
using GameResource;
using WebCommon;

public class GoodsMgr : MonoBehaviour {
	public static GoodsMgr instance = null;
	
	public UILabel RPointLbl;
	public UILabel GoldPointLbl;

	public UISlider RShoesSlider;
	public UILabel RShoesLbl;

	public UISprite ArrowSp;
	public UISprite DesBackgroundSp;
	public UILabel DesStatusLbl;

	/// <summary>
	/// 0 for R, 1 for gold, 2 for rShoes, as set by the buy handlers below.
	/// </summary>
	public int TapIdx;

	public int RShoesMaxRecovery;			//rShos최대회복량
	/// <summary>
	/// Recomputed every frame in Update while the count is below the cap.
	/// </summary>
	private TimeSpan RShoesChargeTime;		//rShos회복시간(카운트다운)
	private int RShoesRecharageTime;		//rShos가 회복하는 시간

	void Awake() {
		instance = this;

		RShoesMaxRecovery = MetaData.instance.mMetaSystemData.meta_game_mgr.rshoes_max_recovery;
		RShoesRecharageTime = MetaData.instance.mMetaSystemData.meta_game_mgr.rshoes_recovery_seconds;

		SetGoodsInfo ();
	}

	public void SetGoodsInfo() {		
		// The format adds thousands separators and still shows 0 for zero: 1234567 becomes
		// "1,234,567".
		RPointLbl.text = string.Format ("{0:#,###0}", UserData.instance.UserInfo.user.money.rcash_qty);
		GoldPointLbl.text = string.Format ("{0:#,###0}", UserData.instance.UserInfo.user.money.gold_qty);
		RShoesLbl.text = string.Format ("{0}/{1}", UserData.instance.UserInfo.user.money.rshoes.cnt, UserData.instance.UserInfo.user.money.rshoes.max_cnt);
		// Both sides are cast to float so the ratio is not truncated by integer division: 3 of 10
		// gives 0.3.
		RShoesSlider.value = (float)UserData.instance.UserInfo.user.money.rshoes.cnt / (float)UserData.instance.UserInfo.user.money.rshoes.max_cnt;





		// Tiers are tested in order 0 to 4. Tier 0 checks only its upper bound, so any lower count
		// lands there. Tiers 0 and 1 share the L sprites, 2 and 3 the M sprites, and anything else
		// gets H.
		if(UserData.instance.UserInfo.user.money.rshoes.cnt <= MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[0].rshoes_range_high) {
			ArrowSp.spriteName = "MainStaL0";
			DesBackgroundSp.spriteName = "MainStaL";
			// rshoes_value is shown as a percentage after the string from
			// StringUtil.GetString(27), so 0.5 shows as 50%.
			DesStatusLbl.text = string.Format(StringUtil.GetString(27) + " {0}%", MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[0].rshoes_value * 100);
		}
		else if(UserData.instance.UserInfo.user.money.rshoes.cnt >= MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[1].rhoses_range_low && UserData.instance.UserInfo.user.money.rshoes.cnt <= MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[1].rshoes_range_high) {
			ArrowSp.spriteName = "MainStaL0";
			DesBackgroundSp.spriteName = "MainStaL";
			DesStatusLbl.text = string.Format(StringUtil.GetString(27) + " {0}%", MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[1].rshoes_value * 100);
		}
		else if(UserData.instance.UserInfo.user.money.rshoes.cnt >= MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[2].rhoses_range_low && UserData.instance.UserInfo.user.money.rshoes.cnt <= MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[2].rshoes_range_high) {
			ArrowSp.spriteName = "MainStaM0";
			DesBackgroundSp.spriteName = "MainStaM";
			DesStatusLbl.text = string.Format(StringUtil.GetString(27) + " {0}%", MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[2].rshoes_value * 100);
		}
		else if(UserData.instance.UserInfo.user.money.rshoes.cnt >= MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[3].rhoses_range_low && UserData.instance.UserInfo.user.money.rshoes.cnt <= MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[3].rshoes_range_high) {
			ArrowSp.spriteName = "MainStaM0";
			DesBackgroundSp.spriteName = "MainStaM";
			DesStatusLbl.text = string.Format(StringUtil.GetString(27) + " {0}%", MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[3].rshoes_value * 100);
		}
		else {
			ArrowSp.spriteName = "MainStaH0";
			DesBackgroundSp.spriteName = "MainStaH";
			DesStatusLbl.text = string.Format(StringUtil.GetString(27) + " {0}%", MetaData.instance.mMetaSystemData.meta_rshoes_stat_list[4].rshoes_value * 100);
		}
	}

	/// <summary>
	/// Refills one point per interval while below RShoesMaxRecovery, rather than max_cnt, and moves
	/// mark_time forward by one interval so at most one point is added per frame.
	/// </summary>
	void Update() {
		if(UserData.instance.UserInfo.user.money.rshoes.cnt < RShoesMaxRecovery) {
			RShoesChargeTime = CharacterUtil.PeriodSecend(RShoesRecharageTime, UserData.instance.UserInfo.user.money.rshoes.mark_time);
			
			// With a 300-second interval and 720 seconds elapsed, one frame adds a point and moves
			// mark_time forward 300 seconds. The next frame sees 420 elapsed and adds another.
			// Then 120 remains, below the interval. Because the check is strict, exactly 300 does
			// not yet count.
			if((UserData.instance.GetNowTime() - UserData.instance.UserInfo.user.money.rshoes.mark_time).TotalSeconds > RShoesRecharageTime) {
				UserData.instance.UserInfo.user.money.rshoes.cnt += 1;
				UserData.instance.UserInfo.user.money.rshoes.mark_time = UserData.instance.UserInfo.user.money.rshoes.mark_time.AddSeconds(RShoesRecharageTime);
				// On reaching the cap, mark_time restarts at now, so the next interval is counted
				// from the moment the count dropped below full rather than from the old mark.
				if(UserData.instance.UserInfo.user.money.rshoes.cnt >= RShoesMaxRecovery)
					UserData.instance.UserInfo.user.money.rshoes.mark_time = UserData.instance.GetNowTime();

				SetGoodsInfo ();
			}
		}
	}

	public void OnClickBuyR() {
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, this.transform.position, 0f);

		// Ignored during matching, though the click sound has already played.
		if(SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Matching3D)) return;

		if (SingleObject<SceneMgr>.instance.CurrentScene.Equals (eScene.Shop3D)) {
			TapIdx = 0;
			
			// Already in the shop, so the tab switches in place; TapIdx is set first so it is in
			// place when SetTap runs.
			StartCoroutine (ShopMgr.instance.SetTap ());
		} 
		else {
			TapIdx = 0;
			SingleObject<SceneMgr>.instance.OnSceneChangeCallBack (eScene.Shop3D);
		}
	}

	/// <summary>
	/// Same routing as OnClickBuyR, with TapIdx 1.
	/// </summary>
	public void OnClickBuyGold() {
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, this.transform.position, 0f);
		
		if(SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Matching3D)) return;

		if(SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Shop3D)) {
			TapIdx = 1;
			
			StartCoroutine (ShopMgr.instance.SetTap ());
		} 
		else {
			TapIdx = 1;
			SingleObject<SceneMgr>.instance.OnSceneChangeCallBack (eScene.Shop3D);
		}
	}

	/// <summary>
	/// Same routing as OnClickBuyR, with TapIdx 2.
	/// </summary>
	public void OnClickBuyShoes() {
		SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, this.transform.position, 0f);
		
		if(SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Matching3D)) return;
		
		if(SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Shop3D)) {
			TapIdx = 2;
			StartCoroutine (ShopMgr.instance.SetTap ());
		} 
		else {
			TapIdx = 2;
			SingleObject<SceneMgr>.instance.OnSceneChangeCallBack (eScene.Shop3D);
		}
	}
}
