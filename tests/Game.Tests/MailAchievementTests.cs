/*
 * Plays the mailbox and achievement screens from a new player's registration. TakeAllMails and
 * then ToAchievements bring the player to claimable daily achievements. Held reads one achievement
 * record from the server, and some tests change that record between steps to set up what the
 * server will answer. Screen checks match quoted label texts in Show dumps, and balance checks
 * compare the currency bar with the server.
 */
using System.Linq;
using GALBENO.PACKET;
using Xunit;

public class MailAchievementTests
{
	/// <summary>
	/// Grid rows are addressed by their child names: mail numbers here, and in the achievement
	/// grids names such as 19 for the Daily Gold row and 16 for the top-ranking row, as the tests
	/// show.
	/// </summary>
	const string Rows = "Mailbox3D/ContentGroup/Scroll View/UIGrid";

	const string Today = "Achievement3D/RTodayContent/Scroll View/UIGrid";

	const string Legend = "Achievement3D/RResultContent/Scroll View/UIGrid";

	// A new player takes the three welcome mails (1000 gold, 20 R-cash, an item and 10 shoes): the
	// daily gold and daily R-cash achievements are reached.
	const string TakeAllMails = "click Main3D/Mailbox\nwait 1\nclick Mailbox3D/MenuPanel/GetAllButton\nwait 1";

	/// <summary>
	/// This closes the reward panel and leaves the mailbox for the lobby before opening
	/// achievements.
	/// </summary>
	const string ToAchievements = "click Mailbox3D/AllRewardPanel/Close\nclick Mailbox3D/Back\nwait 1\nclick Main3D/Achievement\nwait 1";

	/// <summary>
	/// Single throws unless the server holds exactly one user. Find returns null when no record has
	/// that achievement id.
	/// </summary>
	static Achievement_Info Held(Device d, AchievementType type)
	{
		return d.Server.Users.Single().achievements.Find(a => a.achievement_id == (int)type);
	}

	[Fact]
	public void MailboxListsTheMailsAndOneIsTaken()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do("click Main3D/Mailbox\nwait 1");
			string list = p.Show(Rows);
			// Two spaces of indent mark a direct child of the grid in the dump.
			Assert.Contains("  1 (button)", list);
			Assert.Contains("  3 (button)", list);
			p.Do("click " + Rows + "/1");
			Assert.Contains("BoxText \"Welcome gold\"", p.Show("Mailbox3D/BoxPanel"));
			p.Do("click Mailbox3D/BoxPanel/Receive\nwait 1");
			// After the 1000-gold mail the bar shows 6,000, so the new player began with 5000
			// gold, and the server agrees below.
			Assert.Contains("GoldPointLbl \"6,000\"", p.Show("Goods(Clone)"));
			Assert.DoesNotContain("  1 (button)", p.Show(Rows));
			// Three mails less the one taken leaves 2.
			Assert.Equal(2, d.Server.Users.Single().mails.Count);
			Assert.Equal(6000, d.Server.Users.Single().money.gold_qty);
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void TakeAllEmptiesTheBoxAndAddsEveryReward()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(TakeAllMails);
			Assert.Contains("Text \"20\"", p.Show("Mailbox3D/AllRewardPanel"));
			// The 20 R-cash mail takes the balance from 100 to 120.
			Assert.Contains("RPointLbl \"120\"", p.Show("Goods(Clone)"));
			Assert.Contains("GoldPointLbl \"6,000\"", p.Show("Goods(Clone)"));
			Assert.Empty(d.Server.Users.Single().mails);
			// Opened again, the box is empty and there is nothing to take.
			p.Do("click Mailbox3D/AllRewardPanel/Close\nclick Mailbox3D/Back\nwait 1\nclick Main3D/Mailbox\nwait 1\nclick Mailbox3D/MenuPanel/GetAllButton");
			// An empty grid dumps as its own name alone on one line.
			Assert.Equal("UIGrid\n", p.Show(Rows));
			// Clicking a disabled button is logged as not tappable instead of failing the script.
			Assert.Contains("not tappable: Mailbox3D/MenuPanel/GetAllButton", p.Log);
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void AchievementsShowProgressAndOneIsClaimed()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(TakeAllMails);
			// Taking the mails completes the daily achievements on the server during the take-all.
			Assert.Contains("[GameServer] /AchievementComplete 0", p.Log);
			p.Do(ToAchievements);
			Assert.Contains("Name \"Daily Gold\"", p.Show(Today + "/19"));
			Assert.Contains("PlusBtn (button)", p.Show(Today + "/19"));
			Assert.Contains("Text \"0/1\"", p.Show(Today + "/21"));
			p.Do("click Achievement3D/RResult");
			// The escaped \n matches the line break inside the label, which shows 1000 of 10000
			// gold.
			Assert.Contains("Text \"1000\\n/10000\"", p.Show(Legend + "/4"));
			// The login days, counted by the server.
			Assert.Contains("Text \"1/7\"", p.Show(Legend + "/14"));
			p.Do("click Achievement3D/RToday\nclick " + Today + "/19/PlusBtn\nwait 1");
			Assert.Contains("Text \"Complete\"", p.Show(Today + "/19"));
			// Claiming Daily Gold adds 5 R-cash (120 to 125), and Daily R-cash stays unclaimed.
			Assert.Contains("RPointLbl \"125\"", p.Show("Goods(Clone)"));
			Assert.True(Held(d, AchievementType.Daily_Gold).is_reward);
			Assert.False(Held(d, AchievementType.Daily_RCash).is_reward);
			Assert.Equal(0, p.Exceptions);
		}
	}

	[Fact]
	public void ClaimAllTakesEveryCompletedAchievement()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(TakeAllMails);
			p.Do(ToAchievements);
			p.Do("click Achievement3D/MenuPanel/GetAllButton\nwait 1");
			// Claiming both pays 500 gold from Daily R-cash and 5 R-cash from Daily Gold: gold
			// goes from 6,000 to 6,500 and R-cash from 120 to 125.
			Assert.Contains("Text \"500\"", p.Show("Achievement3D/AllRewardPanel"));
			Assert.Contains("Text \"Complete\"", p.Show(Today + "/19"));
			Assert.Contains("Text \"Complete\"", p.Show(Today + "/20"));
			Assert.Contains("GoldPointLbl \"6,500\"", p.Show("Goods(Clone)"));
			Assert.Contains("RPointLbl \"125\"", p.Show("Goods(Clone)"));
			Assert.True(Held(d, AchievementType.Daily_Gold).is_reward && Held(d, AchievementType.Daily_RCash).is_reward);
			p.Do("click Achievement3D/AllRewardPanel/Close\nclick Achievement3D/MenuPanel/GetAllButton");
			Assert.Contains("not tappable: Achievement3D/MenuPanel/GetAllButton", p.Log);
			Assert.Equal(0, p.Exceptions);
		}
	}

	// The server completed a legend achievement (the top ranking); claimed while signed in to Google
	// Play, it is reported there and the server is told.
	[Fact]
	public void ClaimedLegendAchievementIsReportedToGooglePlay()
	{
		using (Device d = new Device())
		{
			using (Play p = d.Start())
			{
				p.Do(TitleTests.Register);
			}
			// The first session only registers. Marking the record complete between sessions makes
			// the second login load the achievement as claimable.
			Held(d, AchievementType.RankTop).is_complete = true;
			using (Play p = d.Start())
			{
				SettingTests.SignInGoogle(p, "g-runner");
				p.Do("wait 5\nclick Main3D/Achievement\nwait 1\nclick Achievement3D/RResult\nclick " + Legend + "/16/PlusBtn\nwait 1");
				// The claim reports the achievement at full progress under ach_16, then tells the
				// server, which sets is_google.
				Assert.Contains("[playgames] achievement ach_16 progress 100", p.Log);
				Assert.Contains("[GameServer] /AchievementGoogleComplete 0", p.Log);
				Assert.True(Held(d, AchievementType.RankTop).is_google);
				Assert.Equal(0, p.Exceptions);
			}
		}
	}

	// The server refuses a claim (the daily achievements started again there): the row stays
	// claimable and nothing is added.
	[Fact]
	public void RefusedClaimLeavesTheRowClaimable()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(TakeAllMails);
			p.Do(ToAchievements);
			// The screen already shows the row as claimable, and this change makes the server
			// refuse the claim with code 1201.
			Held(d, AchievementType.Daily_Gold).is_complete = false;
			p.Do("click " + Today + "/19/PlusBtn\nwait 1");
			Assert.Contains("[GameServer] /AchievementReward 1201", p.Log);
			Assert.Contains("PlusBtn (button)", p.Show(Today + "/19"));
			// R-cash stays at 120, so the refused claim added nothing.
			Assert.Contains("RPointLbl \"120\"", p.Show("Goods(Clone)"));
			Assert.Equal(0, p.Exceptions);
		}
	}
}
