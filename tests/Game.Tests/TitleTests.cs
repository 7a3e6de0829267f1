using System;
using System.Linq;
using GameServer;
using Xunit;

public class TitleTests
{
	// A new player's first start: the language pack, three starting characters, a nickname.
	public const string Register = @"wait 1
click Downloader/UI_Patch/LangSelectPopUp/en
click SceneMgr/MsgPopupWindow1/ConfirmBtn
wait 3
click Title3D/RegisterWindow/CostumeGrid/0
click Title3D/RegisterWindow/CostumeGrid/1
click Title3D/RegisterWindow/CostumeGrid/2
type Title3D/RegisterWindow/NickInput Runner
click Title3D/RegisterWindow/StartButton
wait 5";

	// A new player registers; the data is set on the server, then the game starts again, logs in and
	// is in the lobby.
	public static Play Again(Device device, Action<UserRecord> data)
	{
		using (Play first = device.Start())
			first.Do(Register);
		data(device.Server.Users.Single());
		Play play = device.Start();
		play.Do("wait 5");
		return play;
	}

	[Fact]
	public void NewPlayerRegistersAndTheNextStartLogsIn()
	{
		using (Device device = new Device())
		{
			using (Play play = device.Start())
			{
				play.Do(Register);
				Assert.Contains("[GameServer] /Register 0", play.Log);
				Assert.Contains("Main3D", play.Show());
				Assert.Equal(0, play.Exceptions);
			}
			Assert.Equal("Runner", device.Server.Users.Single().nickname);
			using (Play play = device.Start())
			{
				play.Do("wait 5");
				Assert.DoesNotContain("[GameServer] /Register", play.Log);
				Assert.Contains("[GameServer] /Login 0", play.Log);
				Assert.Contains("Main3D", play.Show());
			}
		}
	}

	// A costume bought in Member3D leads the deck: the next start goes on to the lobby once every
	// character model is loaded, so the lobby shows the deck.
	[Fact]
	public void NextStartWithABoughtCostumeFirstInTheDeckShowsTheDeck()
	{
		using (Device device = new Device())
		{
			using (Play play = device.Start())
			{
				play.Do(Register.Replace("Grid/0", "Grid/4").Replace("Grid/1", "Grid/5").Replace("Grid/2", "Grid/6"));
				play.Do("click Main3D/DailyWindow/DailyClose\nclick Main3D/Member\nwait 2\nclick Member3D/Next\nwait 1\nclick Member3D/Next\nwait 1");
				play.Do("click Member3D/CostumeScroll/CostumeGrid/13\nclick Member3D/BuyCostumeBtn\nwait 1\nclick Member3D/Back\nwait 2");
				play.Do("click Main3D/Deck\nclick Main3D/DeckWindow/DeckGrid/13\nclick Main3D/DeckWindow/DeckGrid/4\nclick Main3D/DeckWindow/DeckGrid/5\nclick Main3D/DeckWindow/DeckOK\nwait 1");
			}
			Assert.Equal(new[] { 13, 4, 5 }, device.Server.Users.Single().deck);
			using (Play play = device.Start())
			{
				play.Do("wait 5");
				Assert.Equal("Ji Sporty", LobbyTests.Text(play, "Main3D/Stage/CenterCharNameLbl"));
				Assert.Equal("Kang Classic", LobbyTests.Text(play, "Main3D/Stage/LeftCharNameLbl"));
				Assert.Equal("Haha Classic", LobbyTests.Text(play, "Main3D/Stage/RightCharNameLbl"));
				Assert.DoesNotContain("/LoadingBug", play.Log);
				Assert.Equal(0, play.Exceptions);
			}
		}
	}

	[Fact]
	public void RefusedNicknameGetsTheMessageAndNoRegisterRequest()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			play.Do(Register.Replace("NickInput Runner", "NickInput xadminx"));
			Assert.DoesNotContain("[GameServer] /Register", play.Log);
			Assert.NotEqual("\"\"", play.Show("Title3D/RegisterWindow/ErrorTextLbl").Split(' ').Last().Trim());
			Assert.Empty(device.Server.Users);
		}
	}
}
