/*
 * Tests the settings screen: the button layout saved on OK and dropped on Cancel, linking a Google
 * account when another player already holds it, vibration kept across restarts, the pause notice,
 * and the error log sent as a bug report. Each restart is a new Play on the same device folder, so
 * whatever a setting saved must survive the game being started again. The Google tests set up a
 * first player in a separate folder on the same server, and then let this device's player choose
 * between the two accounts.
 */
using System.IO;
using System.Linq;
using Xunit;

public class SettingTests
{
	/// <summary>
	/// Opens the layout editor from the lobby; the waits let each scene load before the next click.
	/// </summary>
	const string Layout = @"click Main3D/Setting
wait 2
click Setting3D/ButtonConfig
wait 2";

	// The sign-in stand-in's player, set in the game's load context of this start (a test's own call).
	public static void SignInGoogle(Play play, string id)
	{
		// Call reaches into the game's loaded code by assembly and type name, so it must come
		// after the play has started.
		play.Call("Services", "GooglePlayGames.PlayGamesPlatform", "SetSignedInUser", id);
	}

	[Fact]
	public void MovedButtonsSavedStayWhereTheyWerePutAfterARestart()
	{
		using (Device d = new Device())
		{
			using (Play p = d.Start())
			{
				p.Do(TitleTests.Register);
				p.Do(Layout);
				p.Do("swipe up Config3D/Slots/Slot4/Pos/BackJump\nswipe left Config3D/Slots/Slot7/Pos/Item\nclick Config3D/OK\nwait 2");
				Assert.Contains("Setting3D", p.Show());
				Assert.Equal(0, p.Exceptions);
			}
			using (Play p = d.Start())
			{
				// The saved login brings the second start to the lobby, so no registration is
				// needed before the layout opens again.
				p.Do("wait 5");
				p.Do(Layout);
				// BackJump moved up from slot 4 into slot 1 and Item moved left from slot 7 into
				// slot 6; the saved layout must reproduce both moves.
				Assert.Contains("BackJump", p.Show("Config3D/Slots/Slot1"));
				Assert.Contains("Item", p.Show("Config3D/Slots/Slot6"));
				Assert.Contains("Dash", p.Show("Config3D/Slots/Slot5"));
				Assert.DoesNotContain("BackJump", p.Show("Config3D/Slots/Slot4"));
			}
		}
	}

	[Fact]
	public void CancelledLayoutIsNotSaved()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			p.Do(Layout);
			p.Do("swipe up Config3D/Slots/Slot4/Pos/BackJump\nclick Config3D/Cancel\nwait 2");
			// Reopening reads the stored layout, so BackJump is still found in slot 4.
			p.Do("click Setting3D/ButtonConfig\nwait 2");
			Assert.Contains("BackJump", p.Show("Config3D/Slots/Slot4"));
		}
	}

	// Another device's player, Alpha, signed in with Google as g-1 (the server links it); Alpha's user id.
	static string AlphaWithGoogle(Device d)
	{
		// A separate folder gives Alpha its own saved data while using the same server, as a
		// second device would.
		using (Play p = new Play(Path.Combine(d.Folder, "other"), d.Url))
		{
			p.Do(TitleTests.Register.Replace("NickInput Runner", "NickInput Alpha"));
			SignInGoogle(p, "g-1");
			p.Do("click Main3D/Setting\nwait 2\nclick Setting3D/Google\nwait 1");
			Assert.Contains("GoogleLbl \"On\"", p.Show("Setting3D"));
		}
		// Looked up by nickname, since the server now holds more than one user.
		return d.Server.Users.Single(u => u.nickname == "Alpha").user_id;
	}

	// This device's player, Beta, signs in with the same Google account: the choice between the two shows.
	static void BetaSignsIn(Play p)
	{
		p.Do(TitleTests.Register.Replace("NickInput Runner", "NickInput Beta"));
		SignInGoogle(p, "g-1");
		p.Do("click Main3D/Setting\nwait 2\nclick Setting3D/Google\nwait 1");
		Assert.Contains("[GameServer] /PlatformLogin 0", p.Log);
		Assert.Contains("Alpha", p.Show("Setting3D/ConnectPopup/OtherAccountLbl"));
	}

	[Fact]
	public void GoogleSignInOfAnotherAccountOffersTheChoiceAndTheOtherIsTaken()
	{
		using (Device d = new Device())
		{
			string alpha = AlphaWithGoogle(d);
			using (Play p = d.Start())
			{
				BetaSignsIn(p);
				// The long wait covers the reload of the game under the other account.
				p.Do("click Setting3D/ConnectPopup/SelectOther\nwait 8");
				Assert.Contains("[GameServer] /PlatformSelect 0", p.Log);
				Assert.Contains("User data: Alpha", p.Log);
				Assert.Contains("Main3D", p.Show());
				Assert.Equal(0, p.Exceptions);
			}
			// Alpha keeps the link to g-1 after Beta's device switches to it.
			Assert.Equal("g-1", d.Server.FindUser(alpha).platform_id);
		}
	}

	[Fact]
	public void KeepingThisAccountMovesTheSignInOntoIt()
	{
		using (Device d = new Device())
		{
			string alpha = AlphaWithGoogle(d);
			using (Play p = d.Start())
			{
				BetaSignsIn(p);
				p.Do("click Setting3D/ConnectPopup/SelectThis\nwait 2");
				Assert.Contains("GoogleLbl \"On\"", p.Show("Setting3D"));
				Assert.DoesNotContain("ConnectPopup", p.Show("Setting3D"));
				Assert.DoesNotContain("User data: Alpha", p.Log);
			}
			// Keeping this account takes the link from Alpha and gives it to Beta.
			Assert.Null(d.Server.FindUser(alpha).platform_id);
			Assert.Equal("g-1", d.Server.Users.Single(u => u.nickname == "Beta").platform_id);
		}
	}

	// Vibration turned on stays on at the next start, and a hit in a run vibrates.
	[Fact]
	public void VibrationTurnedOnStaysOnAndAHitInARunVibrates()
	{
		using (Device d = new Device())
		{
			using (Play p = RunTests.Returning(d))
			{
				p.Do("click Main3D/Setting\nwait 2\nclick Setting3D/Vibration");
				Assert.Contains("VibrationLbl \"On\"", p.Show("Setting3D"));
			}
			using (Play p = d.Start())
			{
				p.Do("wait 5\nclick Main3D/Setting\nwait 2");
				Assert.Contains("VibrationLbl \"On\"", p.Show("Setting3D"));
				p.Do("click Setting3D/Back\nwait 2");
				// Nothing may vibrate before the run's timer starts; the auto button then plays
				// long enough for a hit.
				RunTests.Start(p, 2);
				RunTests.Until(p, "UI Root/Quiz/PassedTimeLbl", "Time 0");
				Assert.DoesNotContain("[engine] vibrate", p.Log);
				p.Do("click UI Root/Common/AutoButton\nwait 10");
				Assert.Contains("[engine] vibrate", p.Log);
				Assert.Equal(0, p.Exceptions);
			}
		}
	}

	[Fact]
	public void PausingTheAppTellsTheServer()
	{
		using (Device d = new Device())
		using (Play p = d.Start())
		{
			p.Do(TitleTests.Register);
			// A pause and resume cycle adds exactly one to the server's count.
			p.Do("pause\nresume");
			Assert.Equal(1, d.Server.Users.Single().pause_count);
		}
	}

	// A request that failed wrote the error log; back in the lobby from another screen, it is sent.
	[Fact]
	public void ErrorLogOfAFailedRequestReachesTheServerAsABugReport()
	{
		using (Device d = new Device())
		{
			// This first play shares the folder with the one d.Start() opens, but its address gets
			// no answer, so the version check fails and the error log is written there.
			using (Play p = new Play(Path.Combine(d.Folder, "device"), "http://127.0.0.1:9/"))
			{
				p.Do("wait 1\nclick Downloader/UI_Patch/LangSelectPopUp/en\nclick SceneMgr/MsgPopupWindow1/ConfirmBtn\nwait 2");
			}
			using (Play p = d.Start())
			{
				p.Do(TitleTests.Register);
				// Registering alone sends no report; only the return to the lobby from settings
				// does.
				Assert.Empty(d.Server.Users.Single().bug_reports);
				p.Do("click Main3D/Setting\nwait 2\nclick Setting3D/Back\nwait 2");
				Assert.Contains("Packet=SendGetVersionCheckReq", d.Server.Users.Single().bug_reports.Single());
				Assert.Equal(0, p.Exceptions);
			}
		}
	}
}
