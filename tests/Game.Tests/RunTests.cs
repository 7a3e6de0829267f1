using System.Linq;
using Xunit;

// The run, and the steps that the other run tests share.
public class RunTests
{
	// Starts the lobby's mission (its place in the grid) on a theme.
	public static void Start(Play play, int mission, int theme = 0)
	{
		play.Do("click Main3D/Mission\nclick Main3D/MissionObjs/MissionGrid/" + mission + "\nclick Main3D/MissionObjs/MissionInfo/Theme" + theme + "\nclick Main3D/MissionObjs/MissionInfo/MissionStart");
	}

	// The first-play reward's reveal, then the screen it leads to.
	public const string FirstReward = "wait 2\nclick UI Root/EarlyRewardWindow/Open\nwait 3\nclick UI Root/EarlyRewardWindow/Exit\nwait 5";

	// Waits, as a player watches the screen, until the object under path shows the text; what it shows.
	public static string Until(Play play, string path, string text, int tenths = 600)
	{
		for (int i = 0; i < tenths && !play.Show(path).Contains(text); i++)
			play.Do("wait 0.1");
		string shown = play.Show(path);
		Assert.Contains(text, shown);
		return shown;
	}

	// A player whose battle (mission) tutorial is done (the server says so at the next login), in the lobby.
	public static Play Returning(Device device)
	{
		return TitleTests.Again(device, u => u.user_reward.battle_tutorial = true);
	}

	// The result window's rank is the one that went to the server; what the window shows.
	public static string Result(Device device, Play play, int tenths = 600)
	{
		string result = Until(play, "UI Root/ResultWindow", "RankLbl", tenths);
		Assert.Contains("[GameServer] /MissionResult 0", play.Log);
		GameServer.UserRecord user = device.Server.Users.Single();
		int rank = user.first_win_count == 1 ? 1 : user.second_win_count == 1 ? 2 : 3;
		Assert.Contains("RankLbl \"" + rank + "\"", result);
		Assert.Equal(0, play.Exceptions);
		return result;
	}

	[Fact]
	public void BattleRunFromMatchingToResultAndBackToTheLobby()
	{
		using (Device device = new Device())
		using (Play play = Returning(device))
		{
			long gold = device.Server.Users.Single().money.gold_qty;
			// The battle mission on the first theme.
			Start(play, 2);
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
			// The battle runs to its 90 s; the result window shows the rank (Result) and rewards that the server gave.
			string result = Result(device, play, 1000);
			Assert.DoesNotContain("데미지AHurdleActionL", play.Log);
			Assert.Contains("데미지ABarricadeMove", play.Log);
			// The crash effect's sound, by its table number (effect 104 → sound 1004).
			Assert.Contains("[audio] play ingame_crash_effect_01", play.Log);
			GameServer.UserRecord user = device.Server.Users.Single();
			// The crash was an out; a rival may have knocked the player out as well in the 90 s.
			Assert.True(user.die_count >= 1);
			Assert.Contains("GoldLbl \"" + (user.money.gold_qty - gold).ToString("#,##0") + "\"", result);
			// Out of the run: the first-play reward, then the lobby with the new money.
			play.Do("click UI Root/ResultWindow/Exit\n" + FirstReward);
			Assert.Contains("GoldPointLbl \"" + user.money.gold_qty.ToString("#,##0") + "\"", play.Show("Goods(Clone)"));
			Assert.Contains("Main3D", play.Show());
			Assert.Equal(0, play.Exceptions);
		}
	}
}
