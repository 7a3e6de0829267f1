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
