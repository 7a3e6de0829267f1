/*
 * Plays the game through a Device and its Play sessions. Play.Do runs newline-separated commands
 * (click or swipe a path, press a key, wait some seconds), Play.Show dumps a screen subtree, and
 * Play.Log and Play.Exceptions record what happened. device.Server.Users exposes the server's
 * player records for checks. A Device outlives its sessions, so a second Start on the same device
 * logs the registered player back in. Text here is the label reader that the other test classes
 * import.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using Xunit;

// The lobby (Main3D) and the endless-mode lobby (Infinity3D), each screen from a new player's first start.
public class LobbyTests
{
	// The new player's lobby with the daily reward window (opened at login) closed.
	const string Lobby = TitleTests.Register + "\nclick Main3D/DailyWindow/DailyClose";

	// A label's text as the screen shows it.
	public static string Text(Play play, string path)
	{
		// Show gives a line such as GoldPointLbl "6,000". Text keeps the part from the first quote
		// and strips the quotes, which gives 6,000. A line without a quote makes IndexOf return
		// -1, and Substring then throws.
		string line = play.Show(path).Trim();
		return line.Substring(line.IndexOf('"')).Trim('"');
	}

	[Fact]
	public void LobbyShowsTheDeckAndTheCurrencyBar()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(Lobby);
			UserRecord user = device.Server.Users.Single();
			// Deck entries are costume ids: the center slot shows deck[0], the left deck[1] and
			// the right deck[2].
			Assert.Equal(new[] { 0, 1, 2 }, user.deck);
			Assert.Equal("You Classic", Text(play, "Main3D/Stage/CenterCharNameLbl"));
			Assert.Equal("Kim Classic", Text(play, "Main3D/Stage/LeftCharNameLbl"));
			Assert.Equal("Lee Classic", Text(play, "Main3D/Stage/RightCharNameLbl"));
			Assert.Contains("CenterCharacter", play.Show("Main3D/Stage/CenterArea"));
			// The format groups thousands the way the bar does, so 6000 shows as 6,000.
			Assert.Equal(string.Format("{0:#,###0}", user.money.rcash_qty), Text(play, "Goods(Clone)/RPointLbl"));
			Assert.Equal(string.Format("{0:#,###0}", user.money.gold_qty), Text(play, "Goods(Clone)/GoldPointLbl"));
			// Shoes show as the current count over the maximum.
			Assert.Equal(user.money.rshoes.cnt + "/" + user.money.rshoes.max_cnt, Text(play, "Goods(Clone)/RShoesLbl"));
			Assert.Equal("Runner", Text(play, "Main3D/NicknameLbl"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void SwipingTheDeckBringsTheNextCharacterToTheFront()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(Lobby);
			string right = Text(play, "Main3D/Stage/RightCharNameLbl");
			string center = Text(play, "Main3D/Stage/CenterCharNameLbl");
			// Swiping left brings the right-hand character to the center. Swiping right then
			// brings the first one back.
			play.Do("swipe left Main3D/Stage/Scroll\nwait 2");
			Assert.Equal(right, Text(play, "Main3D/Stage/CenterCharNameLbl"));
			play.Do("swipe right Main3D/Stage/Scroll\nwait 5");
			Assert.Equal(center, Text(play, "Main3D/Stage/CenterCharNameLbl"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void DailyRewardIsTakenOnce()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(TitleTests.Register);
			long gold = device.Server.Users.Single().money.gold_qty;
			play.Do("click Main3D/DailyWindow/DailyReceive\nwait 1");
			long now = device.Server.Users.Single().money.gold_qty;
			Assert.True(now > gold);
			Assert.Equal(string.Format("{0:#,###0}", now), Text(play, "Goods(Clone)/GoldPointLbl"));
			play.Do("click Main3D/DailyWindow/DailyClose\nclick Main3D/Daily");
			// After one receive, only the first day's row has the check mark, and the receive
			// button is gone.
			Assert.Contains("[DailyCheck]", play.Show("Main3D/DailyWindow/DailyGrid/1"));
			Assert.DoesNotContain("[DailyCheck]", play.Show("Main3D/DailyWindow/DailyGrid/2"));
			Assert.DoesNotContain("DailyReceive", play.Show("Main3D/DailyWindow"));
			// Reopening the window must not send a second claim: exactly one /DailyReward line is
			// in the log.
			Assert.Single(play.Log.Split('\n'), l => l.Contains("[GameServer] /DailyReward"));
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void NewDeckIsSetAndStillSetAfterARestart()
	{
		using (Device device = new Device())
		{
			string right;
			using (Play play = device.Start())
			{
				play.Do(Lobby);
				right = Text(play, "Main3D/Stage/RightCharNameLbl");
				// Picking costumes 2, 0 and 1 in that order makes the new deck {2, 0, 1}. The old
				// right-hand costume 2 therefore moves to the center.
				play.Do("click Main3D/Deck\nclick Main3D/DeckWindow/DeckGrid/2\nclick Main3D/DeckWindow/DeckGrid/0\nclick Main3D/DeckWindow/DeckGrid/1\nclick Main3D/DeckWindow/DeckOK\nwait 1");
				Assert.Contains("[GameServer] /SetDeck 0", play.Log);
				Assert.Equal(right, Text(play, "Main3D/Stage/CenterCharNameLbl"));
				// Show answers this text for a path whose object is inactive.
				Assert.Equal("no active object Main3D/DeckWindow", play.Show("Main3D/DeckWindow").Trim());
			}
			Assert.Equal(new[] { 2, 0, 1 }, device.Server.Users.Single().deck);
			// A second session on the same device starts logged in with no registration. Its
			// center slot shows the deck that the server stored.
			using (Play play = device.Start())
			{
				play.Do("wait 5");
				Assert.Equal(right, Text(play, "Main3D/Stage/CenterCharNameLbl"));
			}
		}
	}

	[Fact]
	public void NoticePageOpensAtLoginAndTheBackKeyClosesIt()
	{
		using (Device device = new Device())
		{
			// The notice is a local file, turned into a file URI that the game reads from
			// GAME_NOTICE_URL at login.
			string page = Path.Combine(device.Folder, "notice.html");
			File.WriteAllText(page, "<html><title>Notice</title></html>");
			string url = new Uri(page).AbsoluteUri;
			Environment.SetEnvironmentVariable("GAME_NOTICE_URL", url);
			try
			{
				using (Play play = device.Start())
				{
					play.Do(TitleTests.Register);
					Assert.Contains("[webview] load " + url, play.Log);
					Assert.Contains("WebViewObject", play.Show());
					Assert.StartsWith("NoticePopup", play.Show("SceneMgr/NoticePopup"));
					// The back key first closes the web view and its popup rather than opening the
					// quit window.
					play.Do("key Escape");
					Assert.Contains("[webview] closed " + url, play.Log);
					Assert.DoesNotContain("WebViewObject", play.Show());
					Assert.DoesNotContain("NoticePopup", play.Show("SceneMgr"));
					Assert.Equal(0, play.Exceptions);
				}
			}
			finally
			{
				// Clearing the variable in finally keeps later tests in the same process from
				// opening the notice popup.
				Environment.SetEnvironmentVariable("GAME_NOTICE_URL", null);
			}
		}
	}

	[Fact]
	public void BackKeyOpensTheQuitWindowAndCancelClosesIt()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			// With nothing else open in the lobby, the back key opens the quit window.
			play.Do(Lobby + "\nkey Escape\nwait 2");
			Assert.Contains("Cancel", play.Show("SceneMgr/QuitWindow"));
			play.Do("click SceneMgr/QuitWindow/Cancel");
			Assert.DoesNotContain("QuitWindow", play.Show("SceneMgr"));
			Assert.Contains("Main3D", play.Show());
			Assert.Equal(0, play.Exceptions);
		}
	}

	[Fact]
	public void ChosenMissionStartsAndGoesToMatching()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(Lobby);
			int shoes = device.Server.Users.Single().money.rshoes.cnt;
			play.Do("click Main3D/Mission\nclick Main3D/MissionObjs/MissionGrid/1");
			// The second grid row is this mission. Starting it spends shoes on the server, and the
			// bar shows the new count.
			Assert.Equal("Gourd Smash", Text(play, "Main3D/MissionObjs/MissionInfo/MissionNameLbl"));
			Assert.Equal(0, play.Exceptions);
			play.Do("click Main3D/MissionObjs/MissionInfo/MissionStart\nwait 1");
			Assert.Contains("[GameServer] /MissionStart 0", play.Log);
			Assert.Contains("[engine] load scene Matching3D", play.Log);
			UserRecord user = device.Server.Users.Single();
			Assert.True(user.money.rshoes.cnt < shoes);
			Assert.Equal(user.money.rshoes.cnt + "/" + user.money.rshoes.max_cnt, Text(play, "Goods(Clone)/RShoesLbl"));
			// Loading Matching3D leaves no Main3D in the dump.
			Assert.DoesNotContain("Main3D", play.Show());
		}
	}

	[Fact]
	public void EndlessModeStartsAndGoesToLoading()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(Lobby + "\nclick Main3D/Infinity\nwait 1");
			// Endless mode shows the deck's first character, the same one centered in the lobby.
			Assert.Equal("You Classic", Text(play, "Infinity3D/CharacterNameLbl"));
			Assert.Equal(0, play.Exceptions);
			play.Do("click Infinity3D/Start\nwait 1");
			Assert.Contains("[GameServer] /UnlimitStart 0", play.Log);
			Assert.Contains("[engine] load scene Loading3D", play.Log);
			Assert.DoesNotContain("Infinity3D", play.Show());
		}
	}
}
