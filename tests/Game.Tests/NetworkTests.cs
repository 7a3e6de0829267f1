/*
 * Tests the network and data layers through whole plays: the meta tables are cached on the device,
 * the saved login is not stored in plain text, a server error code reaches the game's message, and
 * a failed request is sent again when the player retries. Expected message texts are read from the
 * shipped string table instead of being written into the tests. To break the server, the tests
 * either stop it and restart it on the same port, or take one handler out of its private table and
 * put it back.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// The network and data layers under the whole game: requests to the server stand-in and their answers,
// the server's error codes, transport failures and their retry, the meta tables' cache, the saved login.
public class NetworkTests
{
	[Fact]
	public void TablesAreCachedAndTheSavedLoginIsNotPlainText()
	{
		using (Device device = new Device())
		{
			using (Play play = device.Start())
				play.Do(TitleTests.Register);
			string userId = device.Server.Users.Single().user_id;
			string prefs = File.ReadAllText(Path.Combine(device.Folder, "device", "PlayerPrefs.txt"));
			Assert.DoesNotContain(userId, prefs);
			Assert.Equal(7, Directory.GetFiles(Path.Combine(device.Folder, "device", "MetaData"), "Meta*.bytes").Length);
			// The second start on the same folder must reach the lobby from the saved login,
			// reading the tables from the cache without asking the server for them.
			using (Play play = device.Start())
			{
				play.Do("wait 5");
				Assert.Contains("[GameServer] /VersionCheck 0", play.Log);
				Assert.DoesNotContain("[GameServer] /Meta", play.Log);
				Assert.Contains("MetaBytesReader", play.Log);
				Assert.Contains("Main3D", play.Show());
			}
		}
	}

	[Fact]
	public void ServerErrorCodeReachesTheGamesMessage()
	{
		using (Device device = new Device())
		using (Play play = TitleTests.Again(device, u => u.password = "changed elsewhere"))
		{
			Assert.Contains("[GameServer] /Login 106", play.Log);
			Assert.DoesNotContain("Main3D", play.Show());
			Assert.Contains("MSG \"" + StringOf(82106), play.Show("SceneMgr/MsgPopupWindow"));
		}
	}

	// The shipped string table's text for the key.
	static string StringOf(int key)
	{
		JToken table = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "ClientMeta", "MTB_LOCAL_STRING.json")));
		// First throws if the key is missing, so a test fails loudly when the table loses its
		// entry; the file is parsed again on every call.
		return (string)table["bsonList"].First(t => (int)t["string_key"] == key)["string_value"];
	}

	[Fact]
	public void TransportFailureOffersARetryThatResendsTheRequest()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			// The port is kept so the server can be restarted where the device's URL still points.
			int port = new Uri(device.Url).Port;
			device.Server.Stop();
			play.Do("wait 1\nclick Downloader/UI_Patch/LangSelectPopUp/en\nclick SceneMgr/MsgPopupWindow1/ConfirmBtn\nwait 1");
			Assert.Contains("/VersionCheck", play.Log);
			Assert.Contains("MSG \"" + StringOf(1020), play.Show("SceneMgr/MsgPopupWindow"));
			// Restarting with the same data folder lets the retry reach a server that answers
			// normally.
			device.Server.Start(port, Path.Combine(device.Folder, "server"));
			play.Do("click SceneMgr/MsgPopupWindow/ConfirmBtn\nwait 3");
			Assert.Contains("[GameServer] /VersionCheck 0", play.Log);
			Assert.Contains("RegisterWindow", play.Show("Title3D"));
		}
	}

	[Fact]
	public void AFailedTableDownloadIsFetchedOnRetry()
	{
		using (Device device = new Device())
		using (Play play = device.Start())
		{
			// The handler table is private to the server, so it is reached by reflection; removing
			// one route makes the server answer 404 for that table only.
			IDictionary handlers = (IDictionary)typeof(GameServer.Server).GetField("m_Handlers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device.Server);
			object metaSystem = handlers["/MetaSystem"];
			handlers.Remove("/MetaSystem");
			play.Do("wait 1\nclick Downloader/UI_Patch/LangSelectPopUp/en\nclick SceneMgr/MsgPopupWindow1/ConfirmBtn\nwait 1");
			Assert.Contains("[GameServer] /MetaSystem 404", play.Log);
			// The same handler object is put back, so the retry is served exactly as a first try
			// would be.
			handlers["/MetaSystem"] = metaSystem;
			play.Do("click SceneMgr/MsgPopupWindow/ConfirmBtn\nwait 3");
			Assert.Contains("[GameServer] /MetaSystem 0", play.Log);
			Assert.Contains("RegisterWindow", play.Show("Title3D"));
		}
	}
}
