using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;
using static RunTests;

// The mission kinds and the tutorials (issue 16), from the lobby's choice.
public class MissionKindTests
{
	// Goes through a tutorial as its messages ask: each shown step gets its action (a tap on the message
	// when none is named), the last one a touch on the screen.
	static void Tutorial(Play play, string messages, int last, params string[] actions)
	{
		int done = 0;
		for (int i = 0; i < 1200 && done < last; i++)
		{
			Match m = Regex.Match(play.Show("UI Root/Tutorial"), messages + "(\\d+) ");
			int step = m.Success ? int.Parse(m.Groups[1].Value) : 0;
			if (step <= done)
			{
				play.Do("wait 0.1");
				continue;
			}
			string action = actions.FirstOrDefault(a => a.StartsWith(step + ":"));
			play.Do("wait 0.6\n" + (step == last ? "swipe up" : action == null ? "click UI Root/Tutorial/MsgWindow" : action.Substring(action.IndexOf(':') + 1)));
			done = step;
		}
		Assert.Equal(last, done);
	}

	[Fact]
	public void NewPlayersFirstMissionGoesThroughTheTutorialAndItsReward()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(TitleTests.Register);
			Start(play, 2);
			Until(play, "UI Root/Tutorial", "Welcome to your first mission!");
			Tutorial(play, "Mission", 31, "8:swipe right", "11:click UI Root/Common/BackJumpButton", "18:click UI Root/Common/DashButton",
				"20:click UI Root/Common/AttackButton", "26:click UI Root/Common/ItemButton", "29:swipe left", "30:click UI Root/Common/AttackButton");
			Assert.Contains("[GameServer] /EarlyReward 0", play.Log);
			play.Do(FirstReward);
			// On to the button layout before the first real mission; the server holds the tutorial done.
			Assert.Contains("Config3D", play.Show());
			UserRecord user = device.Server.Users.Single();
			Assert.True(user.user_reward.battle_tutorial);
			Assert.Contains((int)eGameType.MissionMode, user.tutorials);
			Assert.DoesNotContain("[GameServer] /MissionResult", play.Log);
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void NewPlayersFirstEndlessRunGoesThroughTheRunTutorialAndItsReward()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(TitleTests.Register);
			play.Do("wait 5\nclick Main3D/Infinity\nwait 1\nclick Infinity3D/Start");
			Until(play, "UI Root/Tutorial", "Welcome to the endless run!");
			Tutorial(play, "Infinity", 9, "2:swipe left", "4:swipe right", "6:swipe up", "8:swipe down");
			Assert.Contains("[GameServer] /EarlyReward 0", play.Log);
			play.Do(FirstReward);
			Assert.Contains("Config3D", play.Show());
			UserRecord user = device.Server.Users.Single();
			Assert.True(user.user_reward.run_tutorial);
			Assert.Contains((int)eGameType.InfinityMode, user.tutorials);
			Assert.DoesNotContain("[GameServer] /UnlimitResult", play.Log);
			Assert.Equal(0, play.Exceptions);
		}
	}

	// The quiz's questions are O (true, answered by a slide under the obstacle) or X (a jump over it).
	static readonly string[] TrueQuestions = { "The sun rises in the east.", "Water freezes at zero degrees Celsius." };

	static void Answer(Play play)
	{
		string question = Until(play, "UI Root/Quiz/Question", "O or X?");
		bool o = TrueQuestions.Any(q => question.Contains(q));
		// The obstacle is a second on from the question.
		play.Do("wait 0.6\nswipe " + (o ? "down" : "up") + "\nwait 0.6");
	}

	[Fact]
	public void QuizMissionEndsAtItsFifthRightAnswer()
	{
		using (Device device = new Device())
		using (Play play = Returning(device))
		{
			// On the third theme, which shares the quiz map.
			Start(play, 0, 2);
			Until(play, "UI Root/Quiz", "Time 0");
			play.Do("click UI Root/Common/AutoButton");
			for (int right = 1; right <= 4; right++)
			{
				Answer(play);
				Assert.Contains("AnswerOKSp [QuizAnswerO]", play.Show("UI Root/Quiz"));
				Assert.Contains("PointSp [IngameTextO0" + right + "]", play.Show("UI Root/Quiz/User"));
				// The answer shows until the question goes, a little before the next one (4 s apart).
				play.Do("wait 2.2");
			}
			Assert.DoesNotContain("ingame_clear_bgm", play.Log);
			Answer(play);
			// The fifth right answer ends the race there, well before the goal (55 m on): the win's music.
			Assert.Contains("[audio] play ingame_clear_bgm", play.Log);
			Result(device, play);
		}
	}

	// The coins the screen shows.
	static int Gold(Play play)
	{
		Match m = Regex.Match(play.Show("UI Root/Common/Gold"), "\"(\\d+)\"");
		return m.Success ? int.Parse(m.Groups[1].Value) : 0;
	}

	[Fact]
	public void GourdMissionEndsWhenItsGourdsAreBroken()
	{
		using (Device device = new Device())
		using (Play play = Returning(device))
		{
			// On the second theme, which shares the gourd map.
			Start(play, 1, 1);
			Until(play, "UI Root/Quiz", "Time 0");
			play.Do("click UI Root/Common/AutoButton");
			// A coin lies 8 m before each gourd set: on taking it, a slide through the set's balls kicks
			// them at its gourds.
			string quiz = "";
			int gold = Gold(play);
			for (int i = 0; i < 900 && !play.Show("UI Root/ResultWindow").Contains("RankLbl"); i++)
			{
				quiz = play.Show("UI Root/Quiz");
				play.Do("wait 0.03");
				if (Gold(play) > gold)
				{
					gold = Gold(play);
					play.Do("swipe down");
				}
			}
			// The tenth broken gourd ended the mission before the goal (13 s on).
			Assert.Contains("PointSp [IngameTextO07]", quiz);
			int time = int.Parse(Regex.Match(quiz, "Time (\\d+)").Groups[1].Value);
			Assert.True(time < 12, "ended at " + time);
			Result(device, play);
		}
	}

	[Fact]
	public void BattleMissionEndsWhenItsTimeRunsOutWithTheRanksItComputed()
	{
		using (Device device = new Device())
		using (Play play = Returning(device))
		{
			// The third theme's battle road is longer than the 90 s the battle lasts (its boss fight
			// included).
			Start(play, 2, 2);
			Until(play, "UI Root/Quiz", "Time 0");
			Until(play, "UI Root/Quiz/PassedTimeLbl", "Time 85", 1000);
			string time = "";
			for (int i = 0; i < 100 && !play.Show("UI Root/ResultWindow").Contains("RankLbl"); i++)
			{
				time = play.Show("UI Root/Quiz/PassedTimeLbl");
				play.Do("wait 0.1");
			}
			// The run stopped as the ninetieth second ran out.
			Assert.Matches("Time (89|90)", time);
			Result(device, play);
			// The three runners were ranked by their records.
			Assert.Contains("GetCharacterRecord(2).m_Rank = ", play.Log);
		}
	}

	[Fact]
	public void BossMissionFightsTheBossInItsArenaAndRunsToItsResult()
	{
		using (Device device = new Device())
		using (Play play = Returning(device))
		{
			// The battle on the third theme: its road's boss trigger, the arena and its boss ("NPC").
			Start(play, 2, 2);
			Until(play, "UI Root/Quiz", "Time 0");
			play.Do("click UI Root/Common/AutoButton");
			Until(play, "", "\nNPC\n", 900);
			// Off the middle lane, where its upper attack strikes, and jumping over its under attack.
			play.Do("wait 3\nswipe right");
			for (int i = 0; i < 300 && play.Show().Contains("\nNPC\n"); i++)
				play.Do("swipe up\nwait 0.1");
			// Whoever won, the fight is over and the battle goes on to its end (90 s).
			Assert.DoesNotContain("\nNPC\n", play.Show());
			Assert.Contains("*** BOSS MODE FINISHED", play.Log);
			Result(device, play, 900);
		}
	}
}
