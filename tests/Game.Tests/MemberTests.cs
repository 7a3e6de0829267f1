/*
 * Drives the game through its member screen and checks each result both on screen and in the
 * server's user record, so that a change in either side shows up. Every play test registers a
 * fresh player first and then runs a click script with short waits, because the screen updates
 * only after the server answers. The last test builds no device at all: it resets the runtime,
 * fills the meta tables by hand with just the rows the skill item reads, and initialises one skill
 * item directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GALBENO.PACKET;
using UnityEngine;
using Xunit;

// Member3D: costumes bought, name tags and star grades raised, skills levelled up; the league's
// level-up bonus under them.
public class MemberTests
{
	/// <summary>
	/// Each script starts here, so the member screen is open before its own clicks; the two-second
	/// wait lets the scene finish loading.
	/// </summary>
	const string Enter = "click Main3D/Member\nwait 2";

	[Fact]
	public void BoughtCostumeTakesItsPriceAndShowsAsOwned()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			// Costume 7 is bought with R-cash, so the bar falls from the 100 a new player holds to
			// 50.
			p.Do(Enter + "\nclick Member3D/CostumeScroll/CostumeGrid/7\nclick Member3D/BuyCostumeBtn\nwait 1");
			Assert.Contains("\"Purchase complete!\"", p.Show("SceneMgr/AlarmWindow"));
			Assert.Contains("RPointLbl \"50\"", p.Show("Goods(Clone)"));
			string item = p.Show("Member3D/CostumeScroll/CostumeGrid/7");
			Assert.Contains("  Owned\n", item);
			Assert.DoesNotContain("NotOwned", item);
			// Single() also checks that registering made exactly one user, so the record read is
			// the one this play created.
			GameServer.UserRecord u = d.Server.Users.Single();
			Assert.Equal(50, u.money.rcash_qty);
			Assert.Contains(u.character_list[0].costume_list, c => c.costume_id == 7);
			Assert.Equal(0, p.Exceptions);
		}
	}

	// Grade 1 to 2 costs gold, 2 to 3 R-cash (through the confirm popup), 3 to 4 real money, which the
	// store stand-in leaves unpaid.
	[Fact]
	public void NameTagRisesWithGoldAndRCashAndTheRealMoneyStepEndsUnpaid()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			// The first step is paid in gold and needs no confirm popup, so one click raises the
			// grade.
			p.Do(Enter + "\nclick Member3D/NameGradeUpBtn\nwait 1");
			Assert.Contains("\"Name tag : 2\"", p.Show("Member3D/NameGradeLbl"));
			Assert.Contains("GoldPointLbl \"4,000\"", p.Show("Goods(Clone)"));
			// The grade-up popup from the first step must be closed before the button can be
			// clicked again; this second step costs 30 R-cash (100 to 70).
			p.Do("click Member3D/NameGradeUpPopup/Close\nclick Member3D/NameGradeUpBtn\nclick Member3D/ConfirmPopup/Confirm\nwait 1");
			Assert.Contains("\"Name tag : 3\"", p.Show("Member3D/NameGradeLbl"));
			Assert.Contains("RPointLbl \"70\"", p.Show("Goods(Clone)"));
			p.Do("click Member3D/NameGradeUpPopup/Close\nclick Member3D/NameGradeUpBtn\nwait 1");
			// The server accepted the reservation with code 0, so the failure comes from the store
			// step alone.
			Assert.Contains("[GameServer] /ReserveInAppNametag 0", p.Log);
			Assert.Contains("BuyInAppItem(nametag_001)", p.Log);
			Assert.Contains("\"Purchase failed.\"", p.Show("SceneMgr/AlarmWindow"));
			Assert.Contains("\"Name tag : 3\"", p.Show("Member3D/NameGradeLbl"));
			// The server grade stays at 3, so a failed purchase neither reaches nor changes the
			// record.
			Assert.Equal(3, d.Server.Users.Single().character_list[0].nametag_grade);
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void StarGradeGoesUp()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(Enter + "\nclick Member3D/StarGradeUpBtn\nwait 1");
			// The popup's maximum label reads 5 after one raise, and the server's first costume
			// now holds grade 2.
			Assert.Contains("CurACMaxLbl \"5\"", p.Show("Member3D/StarGradeUpPopup"));
			Assert.Contains("\"Level : 2\"", p.Show("Member3D/StarGradeLbl"));
			Assert.Equal(2, d.Server.Users.Single().character_list[0].costume_list[0].star_grade);
			// The raise is paid in gold, which leaves 4,000 on the server.
			Assert.Equal(4000, d.Server.Users.Single().money.gold_qty);
			Assert.Equal(0, p.Exceptions);
		}
	}

	// Level 1 is started and finished at once for the speed-up price; level 2 (two seconds) is waited
	// out and completed.
	[Fact]
	public void SkillGoesThroughLevelUpCommitAndComplete()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(Enter + "\nclick Member3D/CharacterSkill1\nclick Member3D/SkillInfoPopup/Upgrade\nwait 1");
			// After Upgrade the skill row is in its running state; a second click on it offers the
			// speed-up, which the confirm accepts.
			Assert.Contains("  LevelUp\n", p.Show("Member3D/CharacterSkill1"));
			p.Do("click Member3D/CharacterSkill1\nclick SceneMgr/MsgPopupWindow/ConfirmBtn\nwait 1");
			Assert.Contains("[GameServer] /SkillLvUpCommit 0", p.Log);
			Assert.Contains("RightLevelLbl \"2\"", p.Show("Member3D/FinishSkillInfoPopup"));
			p.Do("click Member3D/FinishSkillInfoPopup/Cancel\nclick Member3D/CharacterSkill1\nclick Member3D/SkillInfoPopup/Upgrade\nwait 1");
			// The level-up is timed against the real clock, so the test sleeps a little past its
			// two seconds before letting a frame run; with a shorter sleep the row would not yet
			// show Finish.
			Thread.Sleep(2100);
			p.Do("wait 1");
			Assert.Contains("  Finish\n", p.Show("Member3D/CharacterSkill1"));
			p.Do("click Member3D/CharacterSkill1\nwait 1");
			Assert.Contains("[GameServer] /SkillLvUpComplete 0", p.Log);
			Assert.Contains("SkillLevelLbl \"Level 3\"", p.Show("Member3D/CharacterSkill1"));
			// Two level-ups from level 1 end at level 3, and the status returns to ABLE once
			// Complete has been sent.
			PacketSkill skill = d.Server.Users.Single().character_list[0].skill_list[0];
			Assert.Equal(3, skill.lv);
			Assert.Equal(eSKILL_STATUS_TYPE.ABLE, skill.status);
			Assert.Equal(0, p.Exceptions);
		}
	}

	// Another character's skills are locked until it is bought, and a second character bought with
	// the gold left gets the game's message and no request.
	[Fact]
	public void LockedSkillShowsItsPopupAndTooLittleGoldChangesNothing()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			// Three Next clicks reach a character the player does not own, whose skill opens the
			// locked popup instead of the upgrade popup.
			p.Do(Enter + "\nclick Member3D/Next\nwait 1\nclick Member3D/Next\nwait 1\nclick Member3D/Next\nwait 1\nclick Member3D/CharacterSkill1\nwait 1");
			Assert.Contains("NameLbl \"Magnet Hand\"", p.Show("Member3D/NotSkillInfoPopup"));
			Assert.DoesNotContain("/SkillLvUp", p.Log);
			// The first Buy succeeds and leaves 2,000 gold; the next character costs more, so its
			// Buy only shows the message.
			p.Do("click Member3D/NotSkillInfoPopup/Cancel\nclick Member3D/BuyCostumeBtn\nwait 1\nclick Member3D/Next\nwait 1\nclick Member3D/BuyCostumeBtn");
			Assert.Contains("\"Not enough gold. Go to the shop?\"", p.Show("SceneMgr/MsgPopupWindow"));
			// Exactly one CostumeBuy line in the log proves that the second purchase sent no
			// request.
			Assert.Single(p.Log.Split('\n'), l => l.StartsWith("[GameServer] /CostumeBuy"));
			GameServer.UserRecord u = d.Server.Users.Single();
			Assert.Equal(2000, u.money.gold_qty);
			Assert.DoesNotContain(u.character_list, c => c.character_id == 4);
			Assert.Equal(0, p.Exceptions);
		}
	}

	// The league's league_bonus_skillup is a percent in every league (LeagueMgr shows it so): a
	// rookie's 1000 s level-up with 10 takes 900 s, so after 850 s it is still running.
	[Fact]
	public void LeagueBonusShortensTheLevelUpByItsPercent()
	{
		// Resetting clears what earlier tests left in the shared singletons, since this test
		// writes MetaData and UserData directly.
		Runtime.Reset();
		MetaData meta = MetaData.instance;
		meta.mMetaSkillData = new MetaSkillData();
		meta.mMetaSkillData.meta_skill_list = new List<MTB_SKILL_MST> { new MTB_SKILL_MST { skill_idx = 1 } };
		meta.mMetaSkillData.meta_skill_lvdata_list = new List<MTB_SKILL_LVDATA> { new MTB_SKILL_LVDATA { skill_idx = 1, skill_level = 1, skill_lv_up_time = 1000 } };
		meta.mMetaContentsData = new MetaContentsData();
		// All five leagues get the same bonus, so the result does not depend on which index the
		// rookie league maps to.
		meta.mMetaContentsData.meta_league_list = Enumerable.Range(0, 5).Select(i => new MTB_LEAGUE_MST { league_idx = i, league_bonus_skillup = 10 }).ToList();
		UserData.instance.UserLeagueRanking = new AppDataLogin { league = new PacketLeague { league_type = eLEAGUE_TYPE.ROOKIE } };
		SkillItem item = new GameObject("Skill").AddComponent<SkillItem>();
		Cloner.Placeholders(item);
		// The level-up was marked 850 s ago: 1000 s cut by 10 percent is 900 s, which has not run
		// out.
		item.SkillItemInit(new PacketSkill { skill_id = 1, lv = 1, status = eSKILL_STATUS_TYPE.LEVEL_UP, mark_date = UserData.instance.GetNowTime().AddSeconds(-850) }, eSKILL_TARGET_TYPE.CHARACTER);
		Assert.True(item.LevelUp.activeSelf);
		Assert.False(item.Finish.activeSelf);
	}
}
