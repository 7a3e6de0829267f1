/*
 * Plays the league, ranking and lobby reward screens through a Device and its Play sessions, and
 * reads labels with LobbyTests.Text, imported statically. TitleTests.Again takes a callback that
 * edits the player's server record, and the popups asserted right after it show how the login
 * reacts to that edit. Checks then compare screen text with device.Server.Users. Every test ends
 * by asserting that play.Exceptions is 0.
 */
using System.Linq;
using GALBENO.PACKET;
using GameServer;
using Xunit;
using static LobbyTests;

// The league and ranking screens, and the reward popups of the lobby: the practice reward, the league
// promotion, the trainer level-up with its early-reward reveal.
public class LeagueRankingTests
{
	[Fact]
	public void LeagueScreenShowsTheTierTheRewardTableAndTheHallOfFame()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(TitleTests.Register + "\nclick Main3D/League\nwait 2");
			// A log line names the request and its result code: 0 here, against 1201 for the
			// refused claim in MailAchievementTests.
			Assert.Contains("[GameServer] /League 0", play.Log);
			Assert.Equal("0 Point", Text(play, "League3D/LeaguePoints"));
			Assert.Equal("1 / 3", Text(play, "League3D/TrainerInfo/TrainerLbl"));
			// A new player starts at 0 points, and the next league needs 100. The promotion test
			// crosses that line from 90 with a 20-point reward.
			Assert.Equal("100", Text(play, "League3D/NextObjs/NextLeagueMinPoint"));
			play.Do("click League3D/Reward\nwait 1");
			Assert.Equal("300", Text(play, "League3D/LeagueRewardPopup/RewardPopup/Bronze/BronzeMinLeaguePointLbl"));
			Assert.Equal("+10%", Text(play, "League3D/LeagueRewardPopup/RewardPopup/Silver/SilverGoldLbl"));
			Assert.Equal("-20%", Text(play, "League3D/LeagueRewardPopup/RewardPopup/Diamond/DiamondSkillTimeLbl"));
			play.Do("click League3D/LeagueRewardPopup/RewardPopup/Close\nclick League3D/HallOfFrame");
			// Show dumps a subtree with label texts in quotes and sprite names in brackets, so
			// Contains checks a single row's text or icon.
			string hall = play.Show("League3D/HallOfFame/HallOfFrameGrid");
			Assert.Contains("\"Comet Yoo\"", hall);
			Assert.Contains("[CharIcon0006]", hall);
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void RankingListsHoldTheRivalsWithThePlayerAmongThem()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(TitleTests.Register + "\nclick Main3D/Ranking\nwait 2");
			Assert.Contains("[GameServer] /Rank 0", play.Log);
			string league = play.Show("Ranking3D/Pages/League");
			Assert.Contains("\"Swift Lee\"", league);
			// Runner is the new player's nickname (see LobbyTests), so the league grid holds the
			// player's own row among the rivals.
			Assert.Contains("\"Runner\"", play.Show("Ranking3D/Pages/League/Scroll/LeagueGrid"));
			Assert.Equal("3", Text(play, "Ranking3D/Pages/League/RankItem(Clone)/_lbl_rank"));
			// The amount in the gold grid appears with a thousands separator.
			Assert.Contains("\"90,000 gold\"", play.Show("Ranking3D/Pages/Gold/Scroll/GoldGrid"));
			Assert.Contains("\"Runner\"", play.Show("Ranking3D/Pages/Mission/Scroll/MissionGrid"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void LeaderboardOpensForAPlayerSignedInToGooglePlay()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(TitleTests.Register + "\nclick Main3D/Ranking\nwait 2");
			// The player signs in to Google Play before the click, so the leaderboard request
			// reaches the play games log.
			SettingTests.SignInGoogle(play, "g-1");
			play.Do("click Ranking3D/Leaderboard\nwait 0.1");
			// Removing carriage returns lets the trailing newline match whatever line ending the
			// log uses.
			Assert.Contains("[playgames] show leaderboard LEADERBOARD_ID_PLACEHOLDER\n", play.Log.Replace("\r", ""));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void PracticeRewardShowsWhatTheTeamEarnedAsARival()
	{
		using (Device device = new Device())
		using (Play play = TitleTests.Again(device, u => u.npc_reward = new PacketNpcReward { play_count = 3, play_first = 1, total_first = 4, gold_qty = 300, rcash_qty = 7, league_point = 20 }))
		{
			// With these reward fields, the description shows play_count (3 races) and Rank1Lbl
			// shows total_first (4), not play_first (1). The rcash_qty of 7 is not checked.
			Assert.Contains("3 races", Text(play, "Main3D/NotPlayReward/DesLbl"));
			Assert.Equal("300", Text(play, "Main3D/NotPlayReward/GoldLbl"));
			Assert.Equal("20", Text(play, "Main3D/NotPlayReward/LeaguePointLbl"));
			Assert.Equal("4", Text(play, "Main3D/NotPlayReward/Rank1Lbl"));
			// The server record goes from 0 to 20 league points, so the reward's league_point was
			// added at login.
			Assert.Equal(20, device.Server.Users.Single().league.league_point);
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void PromotionAtLoginShowsTheLeaguePopup()
	{
		using (Device device = new Device())
		using (Play play = TitleTests.Again(device, u => { u.league.league_point = 90; u.npc_reward = new PacketNpcReward { play_count = 1, league_point = 20 }; }))
		{
			// Starting at 90, the 20-point reward gives 110, which reaches the 100-point minimum,
			// so the server stores the ROOKIE tier and the popup shows its icon.
			Assert.Equal(eLEAGUE_TYPE.ROOKIE, device.Server.Users.Single().league.league_type);
			Assert.Equal("You have been promoted to the Rookie league!", Text(play, "SceneMgr/LeagueRankUp/LeagueUpDesLbl"));
			Assert.Contains("[GradeB01]", play.Show("SceneMgr/LeagueRankUp/LeagueIconSp"));
			play.Do("click SceneMgr/LeagueRankUp/OK");
			// After OK, the popup is gone from the SceneMgr dump, not just hidden inside it.
			Assert.DoesNotContain("LeagueRankUp", play.Show("SceneMgr"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void TrainerLevelUpOpensTheRewardRevealAndTheRewardIsGiven()
	{
		using (Device device = new Device())
		using (Play play = TitleTests.Again(device, u => u.league.league_point = 40))
		{
			// Starting at 40 points, the login shows the first of three trainings as cleared, and
			// no league popup appears.
			Assert.Equal("Training 1/3 cleared!", Text(play, "SceneMgr/TrainerLevelUp/TrainerDesLbl"));
			play.Do("click SceneMgr/TrainerLevelUp/Close\nclick SceneMgr/EarlyRewardWindow/Open\nwait 3");
			Assert.Equal("Lv. 2", Text(play, "SceneMgr/EarlyRewardWindow/SkillReward/Model/SkillLevelLbl"));
			UserRecord user = device.Server.Users.Single();
			Assert.True(user.user_reward.training_1);
			// This finds the character whose costume list holds the deck's first costume id, and
			// checks that its first skill is now level 2, matching the label.
			Assert.Equal(2, user.character_list.First(c => c.costume_list.Exists(p => p.costume_id == user.deck[0])).skill_list[0].lv);
			play.Do("click SceneMgr/EarlyRewardWindow/Close");
			Assert.DoesNotContain("EarlyRewardWindow", play.Show("SceneMgr"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void LeavingTheTrainerLeagueGivesTheDueRewardsInTurnAndTheItemOneLeadsToTheShop()
	{
		using (Device device = new Device())
		using (Play play = TitleTests.Again(device, u => u.league.league_point = 110))
		{
			// At 110 points the promotion popup comes first. Two reward windows are then closed in
			// turn before the third training's level-up appears.
			play.Do("click SceneMgr/LeagueRankUp/OK");
			for (int i = 0; i < 2; i++)
				play.Do("click SceneMgr/EarlyRewardWindow/Close\nwait 1");
			Assert.Equal("Training 3/3 cleared!", Text(play, "SceneMgr/TrainerLevelUp/TrainerDesLbl"));
			play.Do("click SceneMgr/TrainerLevelUp/Close\nclick SceneMgr/EarlyRewardWindow/Open\nwait 3");
			Assert.Equal("x1", Text(play, "SceneMgr/EarlyRewardWindow/ItemReward/Model/OneItem/OneItemCountLbl"));
			// The item reward's Shop button closes the reveal and loads Shop3D.
			play.Do("click SceneMgr/EarlyRewardWindow/ItemReward/Shop\nwait 3");
			string screen = play.Show();
			Assert.Contains("Shop3D", screen);
			Assert.DoesNotContain("EarlyRewardWindow", screen);
			UserRecord user = device.Server.Users.Single();
			Assert.True(user.user_reward.training_1 && user.user_reward.training_2 && user.user_reward.training_3);
			// The third training's reward is one item with id 0, matching the x1 label.
			Assert.Equal(1, user.item_list.Single(p => p.item_id == 0).cnt);
			Assert.Equal(0, play.Exceptions);
		}
	}
}
