using System;
using System.Linq;
using System.Reflection;
using Xunit;
using static RunTests;

public class ActionTests
{
	const string Common = "UI Root/Common";

	const string Runner = "Player(Clone)";

	// A returning player (battle tutorial done) in the race on the action map, the clock started; auto
	// play (on for a new trainer) is turned off unless asked for. The map is the battle mission's (2) on
	// the second theme (MissionBattleCity): a straight with a coin, the magnet and coins in the side
	// lanes, the running shoes and a chest.
	static Play Racing(Device device, bool auto = false, int shoes = 50, Action<GameServer.UserRecord> data = null)
	{
		Play play = TitleTests.Again(device, u => { u.user_reward.battle_tutorial = true; u.money.rshoes.cnt = shoes; if (data != null) data(u); });
		Start(play, 2, 1);
		Until(play, "UI Root/Quiz/PassedTimeLbl", "Time 0");
		if (!auto)
			play.Do("click " + Common + "/AutoButton");
		return play;
	}

	// Where an object of the run stands: x across the lanes, y the height, z along the road.
	static float[] At(Play play, string path, string property = "position")
	{
		return Vector(play.Call("UnityEngine", "UnityEngine.GameObject", "Find", path), property);
	}

	static float[] Vector(object go, string property)
	{
		object t = go.GetType().GetProperty("transform").GetValue(go);
		object v = t.GetType().GetProperty(property).GetValue(t);
		return new[] { "x", "y", "z" }.Select(f => (float)v.GetType().GetField(f).GetValue(v)).ToArray();
	}

	// How far the object goes along the road in the given seconds.
	static float Run(Play play, string path, float seconds)
	{
		float z = At(play, path)[2];
		play.Do("wait " + seconds);
		return At(play, path)[2] - z;
	}

	// Where the rivals stand, as the screen shows them.
	static float[][] Rivals(Play play)
	{
		object[] all = (object[])play.Call("UnityEngine", "UnityEngine.GameObject", "FindGameObjectsWithTag", "NPC");
		return all.Where(o => (string)o.GetType().GetProperty("name").GetValue(o) == "NPC(Clone)").Select(o => Vector(o, "position")).ToArray();
	}

	// Into a lane with no rival from behind to ahead of the runner (close ahead by default, as a player
	// steers before a dash).
	static void FreeLane(Play play, float behind = 3f, float ahead = 60f)
	{
		float[] me = At(play, Runner);
		float lane = new[] { me[0], 0f, -2f, 2f }.First(x => !Rivals(play).Any(r => Math.Abs(r[0] - x) < 1f && r[2] > me[2] - behind && r[2] < me[2] + ahead));
		for (int i = 0; i < 4 && Math.Abs(At(play, Runner)[0] - lane) > 1f; i++)
			play.Do("swipe " + (lane > At(play, Runner)[0] ? "right" : "left") + "\nwait 0.4");
	}

	// Whether a rival shows the red lock-on sight.
	static bool RivalLocked(Play play)
	{
		bool rival = false;
		foreach (string line in play.Show().Split('\n'))
		{
			if (!line.StartsWith(" "))
				rival = line == "NPC(Clone)";
			else if (rival && line.Contains("[IngameAim02]"))
				return true;
		}
		return false;
	}

	// A value the run keeps without showing it in a mission (InGameManager's).
	static object Kept(Play play, string method)
	{
		object manager = play.Call("Assembly-CSharp", "InGameManager", "get_instance");
		return manager.GetType().GetMethod(method).Invoke(manager, null);
	}

	[Fact]
	public void SwipesAndKeysChangeLaneHeightAndSlide()
	{
		using (Device device = new Device())
		using (Play play = Racing(device))
		{
			play.Do("swipe up");
			Assert.True(At(play, Runner)[1] > 1f);
			play.Do("wait 1");
			Assert.Equal(0f, At(play, Runner)[1], 1);
			string front = Runner + "/PlayerRotation/FrontCollider";
			float height = At(play, front, "localScale")[1];
			play.Do("key DownArrow\nwait 0.1");
			Assert.Equal(height / 2f, At(play, front, "localScale")[1], 2);
			Assert.Contains("ingame_slide_effect_01", play.Log);
			// A back jump drops the runner behind the rivals beside it, so the lanes beside are free.
			play.Do("click " + Common + "/BackJumpButton\nwait 2");
			Assert.Equal(0f, At(play, Runner)[0], 1);
			play.Do("swipe right\nwait 0.5");
			Assert.Equal(2f, At(play, Runner)[0], 1);
			play.Do("key LeftArrow\nwait 0.5");
			Assert.Equal(0f, At(play, Runner)[0], 1);
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void DashAndBackJumpSpendTheActionCountAndRefuseWhenItIsEmpty()
	{
		using (Device device = new Device())
		using (Play play = Racing(device))
		{
			string count = Common + "/ACCountLbl";
			Assert.Contains("\"4\"", play.Show(count));
			float speed = Run(play, Runner, 0.5f);
			play.Do("click " + Common + "/BackJumpButton");
			Assert.Contains("\"3\"", play.Show(count));
			Assert.True(Run(play, Runner, 0.5f) < 0.8f * speed);
			for (int i = 0; i < 10 && !play.Show(count).Contains("\"0\""); i++)
				play.Do("wait 1.2\nclick " + Common + "/BackJumpButton");
			Assert.Contains("\"0\"", play.Show(count));
			// Empty: the dash and the back jump are refused with the alarm, and the speed stays.
			play.Do("wait 2");
			play.Do("click " + Common + "/DashButton");
			Assert.Contains("No action left.", play.Show(Runner + "/PlayerRotation/PassiveAlarm"));
			Assert.Equal(speed, Run(play, Runner, 0.5f), 1);
			play.Do("click " + Common + "/BackJumpButton");
			Assert.Equal(speed, Run(play, Runner, 0.5f), 1);
			Assert.Contains("\"0\"", play.Show(count));
			// The gauge gives one back; a dash spends it as it starts, and runs faster (in a lane with
			// no rival ahead to run into).
			Until(play, count, "\"1\"");
			FreeLane(play);
			play.Do("click " + Common + "/DashButton");
			Assert.Contains("\"0\"", play.Show(count));
			Assert.True(Run(play, Runner, 0.5f) > 2 * speed);
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void ADashThatASlideCutsShortHasSpentItsCharge()
	{
		using (Device device = new Device())
		using (Play play = Racing(device))
		{
			string count = Common + "/ACCountLbl";
			FreeLane(play);
			play.Do("click " + Common + "/DashButton\nwait 0.3\nkey DownArrow\nwait 0.1\nclick " + Common + "/DashButton\nwait 0.3");
			Assert.Contains("\"2\"", play.Show(count));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void FewShoesCutTheActionCount()
	{
		// With 5 shoes (4 once the run has taken one) the shoes' band takes 20% off: 4 actions give 3.
		using (Device device = new Device())
		using (Play play = Racing(device, false, 5))
		{
			Assert.Contains("\"3\"", play.Show(Common + "/ACCountLbl"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void AutoPlayRunsThePlayerByItself()
	{
		using (Device device = new Device())
		using (Play play = Racing(device, true))
		{
			// A new trainer runs on auto: it steers round the barricade in the centre lane unaided.
			Assert.Contains("[IngameAuto01]", play.Show(Common + "/AutoButton"));
			for (int i = 0; i < 400 && At(play, Runner)[2] < 710f; i++)
				play.Do("wait 0.1");
			Assert.DoesNotContain("데미지ABarricadeMove", play.Log);
			Assert.NotEqual(0f, At(play, Runner)[0], 1);
			play.Do("click " + Common + "/AutoButton");
			Assert.Contains("[IngameAuto00]", play.Show(Common + "/AutoButton"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void PauseStopsTheRunAndResumeGoesOn()
	{
		using (Device device = new Device())
		using (Play play = Racing(device))
		{
			play.Do("click UI Root/Pause");
			Assert.Contains("PauseWindow", play.Show("UI Root"));
			Assert.Equal(0f, Run(play, Runner, 1f));
			play.Do("click UI Root/PauseWindow/Resume");
			Assert.Contains("ReadyTime \"3\"", play.Show("UI Root"));
			Assert.Equal(0f, Run(play, Runner, 2.5f));
			play.Do("wait 0.6");
			Assert.True(Run(play, Runner, 1f) > 20f);
			// The app sent to the background pauses the run too.
			play.Do("pause\nresume");
			Assert.Contains("PauseWindow", play.Show("UI Root"));
			play.Do("click UI Root/PauseWindow/Resume\nwait 3.5");
			Assert.True(Run(play, Runner, 1f) > 20f);
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void TapAttackOnALockedRivalTakesItsNamePlateStep()
	{
		using (Device device = new Device())
		using (Play play = Racing(device))
		{
			string cards = play.Show("UI Root/Quiz");
			// Ahead with a dash until the rivals have caught up, then behind them with a back jump
			// (from a lane that none of them runs in close behind).
			play.Do("click " + Common + "/DashButton");
			for (int i = 0; i < 300 && !Rivals(play).Any(r => r[2] > At(play, Runner)[2] - 8f); i++)
				play.Do("wait 0.1");
			FreeLane(play, float.PositiveInfinity, float.PositiveInfinity);
			play.Do("click " + Common + "/BackJumpButton\nwait 2");
			// The player lines up with a rival ahead and taps attack when its sight turns red.
			for (int i = 0; i < 150 && !play.Log.Contains("ingame_out_effect_01"); i++)
			{
				float[] me = At(play, Runner);
				float[] ahead = Rivals(play).Where(r => r[2] > me[2] + 1f && r[2] < me[2] + 30f).OrderBy(r => r[2]).FirstOrDefault();
				if (ahead == null)
					play.Do("wait 0.2");
				else if (Math.Abs(ahead[0] - me[0]) > 1f)
					play.Do("swipe " + (ahead[0] > me[0] ? "right" : "left"));
				else if (ahead[2] < me[2] + 14f && RivalLocked(play))
					play.Do("click " + Common + "/AttackButton\nwait 0.5");
				else
					play.Do("wait 0.2");
			}
			// The rival had one step left: it is out and runs on as the next character of its deck.
			Assert.Contains("ingame_out_effect_01", play.Log);
			string quiz = play.Show("UI Root/Quiz");
			Assert.NotEqual(cards, quiz);
			Assert.True(quiz.Contains("CharIcon0008") || quiz.Contains("CharIcon0003"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void CoinMagnetAndRunningShoesPickupsDoTheirPart()
	{
		using (Device device = new Device())
		using (Play play = Racing(device))
		{
			// In the centre lane: the coin, then the magnet pulls in the coins of both side lanes.
			for (int i = 0; i < 100 && At(play, Runner)[2] < 66f; i++)
				play.Do("wait 0.1");
			Assert.Contains("Gold \"1\"", play.Show(Common));
			for (int i = 0; i < 100 && At(play, Runner)[2] < 100f; i++)
				play.Do("wait 0.1");
			Assert.Contains("Gold \"7\"", play.Show(Common));
			Assert.Equal(0f, At(play, Runner)[0], 1);
			// The running shoes count toward the shoes that a run earns.
			Assert.Equal(0, Kept(play, "GetBootsCount"));
			play.Do("wait 0.5");
			Assert.Equal(1, Kept(play, "GetBootsCount"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void UsedBananaSlowsTheRivalItHits()
	{
		using (Device device = new Device())
		using (Play play = Racing(device))
		{
			// Ahead of the rivals, over the chests of the centre lane until one gives a banana while
			// a rival that has caught up runs right behind; the peel drops behind the runner.
			play.Do("click " + Common + "/DashButton");
			float gap = 0f;
			for (int i = 0; i < 300 && gap == 0f; i++)
			{
				float[] behind = Rivals(play).FirstOrDefault(r => Math.Abs(r[0]) < 0.5f && At(play, Runner)[2] - r[2] > 3f && At(play, Runner)[2] - r[2] < 5f);
				if (behind != null && play.Show(Common + "/ActionItem").Contains("[IngameItem01]"))
				{
					gap = At(play, Runner)[2] - behind[2];
					play.Do("click " + Common + "/ItemButton");
				}
				else
					play.Do("wait 0.1");
			}
			Assert.NotEqual(0f, gap);
			// The rival runs into the peel: it slips (its card shows the banana) and, slowed, falls
			// back before it runs to catch up again.
			float[] rival = Rivals(play).Where(r => Math.Abs(r[0]) < 0.5f).OrderByDescending(r => r[2]).First();
			Assert.True(At(play, Runner)[2] - rival[2] > gap + 0.3f);
			Assert.Contains("ingame_item_effect_06", play.Log);
			Assert.Contains("ItemSp [IngameItem01]", play.Show("UI Root/Quiz"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void SkillButtonFiresTheLeadersOwnSkillForItsTableDuration()
	{
		// The leader fires its own skill (not the default one's 20 seconds): its character's first
		// linked skill, which the player has raised to level 2, lasts that row's 9 + 2 × 2 seconds.
		using (Device device = new Device())
		using (Play play = Racing(device, data: u => u.character_list.Find(c => c.character_id == 0).skill_list[0].lv = 2))
		{
			play.Do("click " + Common + "/SkillButton");
			Assert.Contains("ingame_skill_effect_01", play.Log);
			play.Do("wait 12.5");
			Assert.DoesNotContain("** Skill done!!", play.Log);
			play.Do("wait 1");
			Assert.Contains("** Skill done!!", play.Log);
			Assert.Equal(0, play.Exceptions);
		}
	}
}
