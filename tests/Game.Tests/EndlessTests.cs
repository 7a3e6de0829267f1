using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;
using static RunTests;

// The endless run (issue 14), from the lobby's endless choice, by a player whose tutorials are done.
public class EndlessTests
{
	const string Lobby = @"click Main3D/Infinity
wait 1
";

	const string Revival = "UI Root/Infinity/RevivalWindow";

	// A registered player whose run and battle tutorials are done, with the R-cash given, at the
	// next start.
	static Play Returning(Device device, long rcash)
	{
		return TitleTests.Again(device, u => { u.user_reward.run_tutorial = true; u.user_reward.battle_tutorial = true; u.money.rcash_qty = rcash; });
	}

	// Into the run: the runner is off after the start camera, the controls are the player's a
	// second later (as the challenge is announced); then auto play (on for a new trainer) goes off.
	static void Run(Play play, string choices = "")
	{
		play.Do(Lobby + choices + "click Infinity3D/Start");
		int before = 0;
		for (int i = 0; i < 200 && (before == 0 || Distance(play) == before); i++)
		{
			before = Distance(play);
			play.Do("wait 0.1");
		}
		play.Do("wait 1.5\nclick UI Root/Common/AutoButton\nwait 0.5");
	}

	// The distance the screen shows ("1,234 M"), 0 before it shows one.
	static int Distance(Play play)
	{
		string shown = new string(play.Show("UI Root/Infinity/DistanceLbl").Where(char.IsDigit).ToArray());
		return shown.Length == 0 ? 0 : int.Parse(shown);
	}

	// The metres run in each of the next seconds.
	static List<int> Pace(Play play, int seconds)
	{
		List<int> pace = new List<int>();
		int last = Distance(play);
		for (int i = 0; i < seconds; i++)
		{
			play.Do("wait 1");
			int now = Distance(play);
			pace.Add(now - last);
			last = now;
		}
		return pace;
	}

	[Fact]
	public void EndlessRunStreamsSpeedsUpClearsAChallengeRevivesOnceAndEndsInTheResult()
	{
		using (Device device = new Device())
		using (Play play = Returning(device, 10))
		{
			UserRecord user = device.Server.Users.Single();
			long gold = user.money.gold_qty;
			long lp = user.league.league_point;
			Run(play);
			// The centre lane: the trainer league's speed row, 20 m/s from the start, 21 after 30 s; on
			// the way the first challenge (500 m or 100 gold) is cleared and shows as done.
			bool cleared = false;
			List<int> pace = new List<int>();
			for (int i = 0; i < 32; i++)
			{
				pace.AddRange(Pace(play, 1));
				cleared |= play.Show("UI Root/Infinity/Challenge").Contains("CompletionIconSp [IngameMissionClear]");
			}
			Assert.True(pace.Take(25).All(m => m == 20), string.Join(",", pace));
			Assert.True(pace.Skip(30).All(m => m == 21), string.Join(",", pace));
			Assert.True(cleared);
			string challenge = play.Show("UI Root/Infinity/Challenge");
			Assert.Contains("ChallengeLevelLbl \"Level 2\"", challenge);
			Assert.Contains("LeaguePointLbl \"5\"", challenge);
			// The two maps loaded at the start hold 384 m: past three maps (576 m) the runner is on
			// the second one streamed after them, and the first ones are gone.
			Assert.True(Distance(play) > 3 * 192);
			Assert.InRange(play.Show("Game").Split('\n').Count(l => l == "  Map"), 2, 3);

			// Into the left lane's barricades: the one name-plate step is lost, the revival window
			// offers a paid revival for 10 of the player's 10 R-cash.
			play.Do("swipe left");
			Until(play, Revival, "RevivalCostLbl \"10\"");
			Assert.Contains("HaveRCashLbl \"10\"", play.Show(Revival));
			play.Do("click " + Revival + "/RevivalBtn\nwait 1");
			Assert.Contains("[GameServer] /UnlimitRevival 0", play.Log);
			Assert.Equal(0, user.money.rcash_qty);
			Assert.Equal("no active object " + Revival + "\n", play.Show(Revival));
			int revived = Distance(play);
			play.Do("wait 1");
			Assert.True(Distance(play) > revived);

			// The next barricade: 20 R-cash wanted, none left: the game's message, no request.
			Until(play, Revival, "RevivalCostLbl \"20\"");
			string counter = play.Show("UI Root/Common/Gold");
			Assert.Contains("HaveRCashLbl \"0\"", play.Show(Revival));
			play.Do("click " + Revival + "/RevivalBtn\nwait 0.5");
			Assert.Contains("Not enough R-cash to revive.", play.Show("SceneMgr/MsgPopupWindow"));
			Assert.Single(play.Log.Split('\n'), l => l.StartsWith("[GameServer] /UnlimitRevival"));
			play.Do("click SceneMgr/MsgPopupWindow/ConfirmBtn");

			// The revival time runs out: the result of UnlimitResultReq, as the server counted it.
			Until(play, "UI Root/ResultWindow", "InfinityDistanceLbl");
			string result = play.Show("UI Root/ResultWindow");
			Assert.Contains("InfinityDistanceLbl \"" + user.best_distance.ToString("#,##0") + " M\"", result);
			Assert.Contains("GoldLbl \"" + (user.money.gold_qty - gold).ToString("#,##0") + "\"", result);
			// The gold is the run's counter: the coins and the cleared challenge's 100 gold.
			Assert.Contains("Gold \"" + (user.money.gold_qty - gold) + "\"", counter);
			Assert.Contains("LeaguePointLbl \"" + (user.league.league_point - lp) + "\"", result);
			Assert.Contains("OtherLbl \"Challenges cleared: 1\"", result);
			Assert.True(user.best_distance > 3 * 192);
			// The server's league points: one per 100 m (the trainer's rate) and the cleared
			// challenge's 5 (complete_try_idx_list).
			Assert.Equal(user.best_distance / 100 + 5, user.league.league_point - lp);
			// Out of the run: the first-play reward, then the endless lobby with the new money.
			play.Do("click UI Root/ResultWindow/Exit\n" + FirstReward);
			Assert.Contains("Infinity3D", play.Show());
			string goods = play.Show("Goods(Clone)");
			Assert.Contains("GoldPointLbl \"" + user.money.gold_qty.ToString("#,##0") + "\"", goods);
			Assert.Contains("RPointLbl \"" + user.money.rcash_qty.ToString("#,##0") + "\"", goods);
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void AdRevivalRevivesAndTheServerCountsIt()
	{
		using (Device device = new Device())
		using (Play play = Returning(device, 100))
		{
			UserRecord user = device.Server.Users.Single();
			Run(play);
			// Dead at a barricade, the player watches the ad (the ad stand-in's video); its reward
			// goes to the server (RequestAdsReward), which counts the revival, and the run goes on.
			play.Do("swipe left");
			Until(play, Revival, "ViewADBtn");
			play.Do("click " + Revival + "/ViewADBtn");
			for (int i = 0; i < 100 && !play.Log.Contains("[GameServer] /ADReward"); i++)
				play.Do("wait 0.1");
			Assert.Contains("[GameServer] /ADReward 0", play.Log);
			Assert.Equal(1, user.revival_cnt);
			Assert.Equal(100, user.money.rcash_qty);
			Assert.Equal("no active object " + Revival + "\n", play.Show(Revival));
			int revived = Distance(play);
			play.Do("wait 1");
			Assert.True(Distance(play) > revived);
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void HellModeRunsOnTheHellSpeedRow()
	{
		using (Device device = new Device())
		using (Play play = Returning(device, 100))
		{
			// Hell mode's row (league 99) starts at 26 m/s where the trainer's starts at 20.
			Run(play, "click Infinity3D/HellMode\n");
			List<int> pace = Pace(play, 4);
			Assert.True(pace.All(m => m == 26), string.Join(",", pace));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void RunnerPickedInTheLobbyRunsWithItsNameTagStepsAndTheDeckKeepsItsLeader()
	{
		using (Device device = new Device())
		using (Play play = TitleTests.Again(device, u => { u.user_reward.run_tutorial = true; u.user_reward.battle_tutorial = true; u.character_list.Find(c => c.character_id == 1).nametag_grade = 3; }))
		{
			// The deck is led by You Classic (costume 0); the lobby's next runner is Kim Classic (1).
			Run(play, "click Infinity3D/NextCharacter\n");
			dynamic runner = ((dynamic)play.Call("Assembly-CSharp", "InGameManager", "get_instance")).Player;
			Assert.Equal(1, (int)runner.GetCharacterType());
			Assert.Equal(3, (int)runner.PlateStep);
			Assert.Equal(0, (int)((dynamic)play.Call("Assembly-CSharp", "UserData", "get_instance")).UserInfo.user.user_deck_list[0].costume_id);
			Assert.Equal(0, play.Exceptions);
		}
	}
}
