using System;
using System.Linq;
using System.Reflection;
using Xunit;

public class ActionTests
{
	// The battle mission (2) on the second theme: its map (MissionBattleCity) is the action tests'
	// straight with a coin, the magnet and coins in the side lanes, the running shoes and a chest.
	const string StartCity = @"wait 5
click Main3D/Mission
click Main3D/MissionObjs/MissionGrid/2
click Main3D/MissionObjs/MissionInfo/Theme1
click Main3D/MissionObjs/MissionInfo/MissionStart";

	const string Common = "UI Root/Common";

	const string Runner = "Player(Clone)";

	static void Until(Play play, string path, string text)
	{
		for (int i = 0; i < 600 && !play.Show(path).Contains(text); i++)
			play.Do("wait 0.1");
		Assert.Contains(text, play.Show(path));
	}

	// A returning player (run tutorial done) in the race on the action map, the clock started; auto
	// play (on for a new trainer) is turned off unless asked for.
	static Play Racing(Device device, bool auto = false)
	{
		using (Play first = device.Start())
			first.Do(TitleTests.Register);
		device.Server.Users.Single().user_reward.battle_tutorial = true;
		Play play = device.Start();
		play.Do(StartCity);
		Until(play, "UI Root/Quiz/PassedTimeLbl", "Time 0");
		if (!auto)
			play.Do("click " + Common + "/AutoButton");
		return play;
	}

	// Where an object of the run stands: x across the lanes, y the height, z along the road.
	static float[] At(Play play, string path, string property = "position")
	{
		object go = play.Call("UnityEngine", "UnityEngine.GameObject", "Find", path);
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

	// Where the rivals stand (x, y, z), as the screen shows them.
	static float[][] Rivals(Play play)
	{
		object[] all = (object[])play.Call("UnityEngine", "UnityEngine.GameObject", "FindGameObjectsWithTag", "NPC");
		return all.Where(o => (string)o.GetType().GetProperty("name").GetValue(o) == "NPC(Clone)").Select(o =>
		{
			object t = o.GetType().GetProperty("transform").GetValue(o);
			object v = t.GetType().GetProperty("position").GetValue(t);
			return new[] { "x", "y", "z" }.Select(f => (float)v.GetType().GetField(f).GetValue(v)).ToArray();
		}).ToArray();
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
			// The gauge gives one back; a dash spends it when it ends, and runs faster meanwhile.
			Until(play, count, "\"1\"");
			play.Do("click " + Common + "/DashButton");
			Assert.True(Run(play, Runner, 0.5f) > 2 * speed);
			Assert.Contains("\"1\"", play.Show(count));
			Until(play, count, "\"0\"");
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
			// Behind the rivals, the player lines up with one and taps attack when its sight turns red.
			play.Do("click " + Common + "/BackJumpButton\nwait 2");
			for (int i = 0; i < 60 && !play.Log.Contains("ingame_out_effect_01"); i++)
			{
				float[] me = At(play, Runner);
				float[] ahead = Rivals(play).Where(r => r[2] > me[2] + 3f).OrderBy(r => r[2]).FirstOrDefault();
				if (RivalLocked(play))
					play.Do("click " + Common + "/AttackButton\nwait 0.5");
				else if (ahead != null && ahead[0] > me[0] + 1f)
					play.Do("swipe right");
				else if (ahead != null && ahead[0] < me[0] - 1f)
					play.Do("swipe left");
				else
					play.Do("wait 0.2");
			}
			// The rival had one step left: it is out and runs on as the next character of its deck.
			Assert.Contains("ingame_out_effect_01", play.Log);
			Assert.NotEqual(cards, play.Show("UI Root/Quiz"));
			Assert.True(play.Show("UI Root/Quiz").Contains("CharIcon0008") || play.Show("UI Root/Quiz").Contains("CharIcon0003"));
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
			// Ahead of the rivals, over the chests of the centre lane until one gives a banana, then
			// in front of a rival that has caught up; the peel drops behind the runner.
			play.Do("click " + Common + "/DashButton");
			float[] rival = null;
			for (int i = 0; i < 150 && rival == null; i++)
			{
				float[] me = At(play, Runner);
				float[] behind = Rivals(play).Where(r => r[2] < me[2] - 3f && r[2] > me[2] - 5f).OrderByDescending(r => r[2]).FirstOrDefault();
				if (!play.Show(Common + "/ActionItem").Contains("[IngameItem01]") || behind == null)
					play.Do("wait 0.1");
				else if (Math.Abs(behind[0] - me[0]) > 1f)
					play.Do("swipe " + (behind[0] > me[0] ? "right" : "left"));
				else
				{
					play.Do("click " + Common + "/ItemButton");
					rival = behind;
				}
			}
			Assert.NotNull(rival);
			// The rival runs into the peel: it slips (its card shows the banana) and is slowed for a
			// moment before it runs to catch up again.
			float slowest = float.MaxValue;
			for (int i = 0; i < 15; i++)
			{
				float z = Rivals(play).OrderBy(r => Math.Abs(r[0] - rival[0]) + Math.Abs(r[2] - rival[2])).First()[2];
				play.Do("wait 0.03");
				float[] now = Rivals(play).OrderBy(r => Math.Abs(r[0] - rival[0]) + Math.Abs(r[2] - z)).First();
				slowest = Math.Min(slowest, now[2] - z);
				rival = now;
			}
			Assert.Contains("ingame_item_effect_06", play.Log);
			Assert.Contains("ItemSp [IngameItem01]", play.Show("UI Root/Quiz"));
			Assert.True(slowest < 0.5f, "slowest " + slowest);
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void SkillButtonFiresTheActiveSkillUntilItsDuration()
	{
		using (Device device = new Device())
		using (Play play = Racing(device))
		{
			// A runner without an active skill of its own fires the default one, for 20 seconds.
			play.Do("click " + Common + "/SkillButton");
			Assert.Contains("ingame_skill_effect_01", play.Log);
			play.Do("wait 19");
			Assert.DoesNotContain("** Skill done!!", play.Log);
			play.Do("wait 1.5");
			Assert.Contains("** Skill done!!", play.Log);
			Assert.Equal(0, play.Exceptions);
		}
	}
}
public class ActionScratch
{
	[Fact]
	public void Explore()
	{
		var m = typeof(ActionTests).GetMethod("Racing", BindingFlags.NonPublic | BindingFlags.Static);
		var at = typeof(ActionTests).GetMethod("At", BindingFlags.NonPublic | BindingFlags.Static);
		var rv = typeof(ActionTests).GetMethod("Rivals", BindingFlags.NonPublic | BindingFlags.Static);
		using (Device device = new Device())
		using (Play play = (Play)m.Invoke(null, new object[] { device, false }))
		{
			var sb = new System.Text.StringBuilder();
			play.Do("click UI Root/Common/DashButton");
			for (int i = 0; i < 150; i++)
			{
				float[] me = (float[])at.Invoke(null, new object[] { play, "Player(Clone)", "position" });
				var rs = (float[][])rv.Invoke(null, new object[] { play });
				string item = play.Show("UI Root/Common/ActionItem");
				sb.Append(i + " P " + me[0] + "," + me[2].ToString("0.0") + string.Join("", rs.Select(r => " N " + r[0].ToString("0.0") + "," + (r[2] - me[2]).ToString("0.0"))) + " " + item.Replace("\n", " ") + "\n");
				float[] behind = rs.Where(r => r[2] < me[2] - 3f && r[2] > me[2] - 12f).OrderByDescending(r => r[2]).FirstOrDefault();
				if (!item.Contains("[IngameItem01]") || behind == null)
					play.Do("wait 0.2");
				else if (behind[0] > me[0] + 1f)
					{ play.Do("swipe right"); sb.Append("right\n"); }
				else if (behind[0] < me[0] - 1f)
					{ play.Do("swipe left"); sb.Append("left\n"); }
				else
				{
					play.Do("click UI Root/Common/ItemButton"); sb.Append("USE\n");
					for (int j = 0; j < 20; j++) { play.Do("wait 0.03"); me = (float[])at.Invoke(null, new object[] { play, "Player(Clone)", "position" }); rs = (float[][])rv.Invoke(null, new object[] { play }); sb.Append(j + " P " + me[0] + "," + me[2].ToString("0.0") + string.Join("", rs.Select(r => " N " + r[0].ToString("0.0") + "," + (r[2] - me[2]).ToString("0.0"))) + "\n"); }
					break;
				}
			}
			sb.Append(play.Show("UI Root/Quiz"));
			System.IO.File.WriteAllText("/tmp/me/explore.txt", sb.ToString() + play.Log);
		}
	}
}
