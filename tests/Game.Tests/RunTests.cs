using System.Linq;
using Xunit;

public class RunTests
{
	// The battle mission (2) on the first theme, from the lobby.
	public const string StartBattle = @"wait 5
click Main3D/Mission
click Main3D/MissionObjs/MissionGrid/2
click Main3D/MissionObjs/MissionInfo/Theme0
click Main3D/MissionObjs/MissionInfo/MissionStart";

	// Waits, as a player watches the screen, until the object under path shows the text.
	static void Until(Play play, string path, string text)
	{
		for (int i = 0; i < 600 && !play.Show(path).Contains(text); i++)
			play.Do("wait 0.1");
		Assert.Contains(text, play.Show(path));
	}

	// A player whose run tutorial is done (the server says so at the next login).
	static Play Returning(Device device)
	{
		using (Play first = device.Start())
			first.Do(TitleTests.Register);
		device.Server.Users.Single().user_reward.battle_tutorial = true;
		return device.Start();
	}

	[Fact]
	public void BattleRunFromMatchingToResultAndBackToTheLobby()
	{
		using (Device device = new Device())
		using (Play play = Returning(device))
		{
			long gold = device.Server.Users.Single().money.gold_qty;
			play.Do(StartBattle);
			// Matching shows the player and the two rivals the server chose, then loading starts the run.
			Until(play, "Matching3D", "UserNicknameLbl \"Runner\"");
			string matching = play.Show("Matching3D");
			Assert.DoesNotContain("NPC1NicknameLbl \"\"", matching);
			Assert.DoesNotContain("NPC2NicknameLbl \"\"", matching);
			Until(play, "Player(Clone)/PlayerRotation", "CameraStart");
			Assert.Contains("[engine] load scene Loading3D", play.Log);
			Assert.Contains("[engine] load scene InGame (additive)", play.Log);
			Assert.Equal(3, play.Show().Split('\n').Count(l => l == "Player(Clone)" || l == "NPC(Clone)"));
			// The race is on: auto play off, a lane change; the coins at the start are taken.
			Until(play, "UI Root/Quiz/PassedTimeLbl", "Time 0");
			Assert.DoesNotContain("Loading3D", play.Show());
			play.Do("click UI Root/Common/AutoButton");
			int lane = play.Log.Length;
			play.Do("swipe right");
			Assert.Contains("ingame_line_effect_01", play.Log.Substring(lane));
			Assert.Contains("Gold \"5\"", play.Show("UI Root/Common"));
			// The coin row before the hurdle: jump it, then run into the barricade.
			Until(play, "UI Root/Common/Gold", "6");
			play.Do("swipe up");
			Until(play, "UI Root/ResultWindow", "RankLbl");
			Assert.DoesNotContain("데미지AHurdleActionL", play.Log);
			Assert.Contains("데미지ABarricadeMove", play.Log);
			// The crash effect's sound, by its table number (effect 104 → sound 1004).
			Assert.Contains("[audio] play ingame_crash_effect_01", play.Log);
			Assert.Contains("[GameServer] /MissionResult 0", play.Log);
			// The result window shows the rank and rewards that the server gave.
			GameServer.UserRecord user = device.Server.Users.Single();
			string result = play.Show("UI Root/ResultWindow");
			Assert.Equal(1, user.die_count);
			Assert.Contains("GoldLbl \"" + (user.money.gold_qty - gold).ToString("#,##0") + "\"", result);
			int rank = user.first_win_count == 1 ? 1 : user.second_win_count == 1 ? 2 : 3;
			Assert.Contains("RankLbl \"" + rank + "\"", result);
			// Out of the run: the first-play reward, then the lobby with the new money.
			play.Do("click UI Root/ResultWindow/Exit\nwait 2\nclick UI Root/EarlyRewardWindow/Open\nwait 3\nclick UI Root/EarlyRewardWindow/Exit\nwait 5");
			Assert.Contains("GoldPointLbl \"" + user.money.gold_qty.ToString("#,##0") + "\"", play.Show("Goods(Clone)"));
			Assert.Contains("Main3D", play.Show());
			Assert.Equal(0, play.Exceptions);
		}
	}
}
