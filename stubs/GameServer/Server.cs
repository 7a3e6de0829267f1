// Stand-in for the game's server: an HTTP server on 127.0.0.1 that answers every path NetProtoGame posts to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GALBENO.PACKET;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// Each request body is NetIO.Encrypt(json) of the packet; each answer is NetIO.Encrypt(json) of the
	/// response type that NetProtoGame reads, computed from the packet and the user's record. Requests are
	/// handled one at a time. The meta tables are the JSON files under data/ beside the program.
	/// </summary>
	public partial class Server
	{
		const string OK = "0";

		private HttpListener m_Listener;
		private Dictionary<string, Func<string, Response>> m_Handlers = new Dictionary<string, Func<string, Response>>();
		private UserStore m_Users;
		private readonly object m_Lock = new object();
		private Random m_Random = new Random();

		private Dictionary<string, JToken> m_Meta = new Dictionary<string, JToken>();
		private MetaSystemData m_System;
		private MetaCharacterData m_Character;
		private MetaStoreData m_Store;
		private MetaUnlimitData m_Unlimit;
		private MetaMissionData m_Mission;
		private MetaSkillData m_Skill;
		private MetaContentsData m_Contents;
		private List<Rival> m_Rivals;
		private List<MailList> m_MailTemplates;
		private List<HallOfFame> m_HallOfFame;

		public string Url { get; private set; }

		/// <summary>
		/// Starts listening on 127.0.0.1:port (0 = a free port) and returns the bound URL. users.json is
		/// kept in dataFolder.
		/// </summary>
		public string Start(int port, string dataFolder)
		{
			LoadData(Path.Combine(AppContext.BaseDirectory, "data"));
			m_Users = new UserStore(Path.Combine(dataFolder, "users.json"));
			AddHandlers();

			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://127.0.0.1:" + port;
			m_Listener = new HttpListener();
			m_Listener.Prefixes.Add(Url + "/");
			m_Listener.Start();
			Task.Run(Loop);
			return Url;
		}

		public void Stop()
		{
			if (m_Listener != null && m_Listener.IsListening)
			{
				m_Listener.Stop();
				m_Listener.Close();
			}
		}

		/// <summary>
		/// The record the server holds for a user, for tests and the host.
		/// </summary>
		public UserRecord FindUser(string userId)
		{
			lock (m_Lock)
			{
				return m_Users.Find(userId);
			}
		}

		public List<UserRecord> Users
		{
			get { lock (m_Lock) { return new List<UserRecord>(m_Users.Users); } }
		}

		private async Task Loop()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = await m_Listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				Answer(ctx);
			}
		}

		private void Answer(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath;
			try
			{
				Func<string, Response> handler;
				if (!m_Handlers.TryGetValue(path, out handler))
				{
					Console.WriteLine("[GameServer] " + path + " 404");
					ctx.Response.StatusCode = 404;
					ctx.Response.Close();
					return;
				}

				MemoryStream body = new MemoryStream();
				ctx.Request.InputStream.CopyTo(body);
				string json = body.Length == 0 ? "{}" : NetIO.Decrypt(body.ToArray());

				Response res;
				lock (m_Lock)
				{
					res = handler(json);
					m_Users.Save();
				}
				Console.WriteLine("[GameServer] " + path + " " + res.response_code);

				byte[] bytes = NetIO.Encrypt(JsonConvert.SerializeObject(res));
				ctx.Response.ContentType = "application/octet-stream";
				ctx.Response.ContentLength64 = bytes.Length;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine("[GameServer] " + path + " 500 " + e.Message);
				ctx.Response.StatusCode = 500;
				ctx.Response.Close();
			}
		}

		private void AddHandlers()
		{
			foreach (string name in m_Meta.Keys)
			{
				JToken table = m_Meta[name];
				m_Handlers[name] = json => new MetaResponse { response_code = OK, app_data = table };
			}
			Open<VersionCheckReq>("/VersionCheck", VersionCheck);
			Open<RegisterReq>("/Register", Register);
			Open<LoginReq>("/Login", Login);
			Open<RegisterPushKeyReq>("/SetPushKey", SetPushKey);
			Open<BugReportReq>("/BugReport", BugReport);
			On<GetUserDataReq>("/GetUserData", GetUserData);
			On<SetDeckReq>("/SetDeck", SetDeck);
			On<PlatformLoginReq>("/PlatformLogin", PlatformLogin);
			On<PlatformSelectReq>("/PlatformSelect", PlatformSelect);
			On<LoadingBugReq>("/LoadingBug", (u, req) => { u.loading_bug_count++; return Ok(new ResponseLoadingBug()); });
			On<RequestGamePause>("/GamePause", (u, req) => { u.pause_count++; return Ok(new ResponseGamePause()); });
			On<TutorialReq>("/Tutorial", Tutorial);
			On<CostumeBuyReq>("/CostumeBuy", CostumeBuy);
			On<NameTagGradeUpReq>("/NameTagGradeUp", NameTagGradeUp);
			On<CostumeGradeUpReq>("/CostumeGradeUp", CostumeGradeUp);
			On<SkillLvUpReq>("/SkillLvUp", SkillLvUp);
			On<SkillLvUpCommitReq>("/SkillLvUpCommit", (u, req) => SkillLvUpFinish(u, req.char_id, req.costume_id, req.target_type, req.skill_id, req.skill_lv, true));
			On<SkillLvUpCompleteReq>("/SkillLvUpComplete", (u, req) => SkillLvUpFinish(u, req.char_id, req.costume_id, req.target_type, req.skill_id, req.skill_lv, false));
			On<UnlimitStartReq>("/UnlimitStart", UnlimitStart);
			On<UnlimitResultReq>("/UnlimitResult", UnlimitResult);
			On<UnlimitRevivalReq>("/UnlimitRevival", UnlimitRevival);
			On<MissionStartReq>("/MissionStart", MissionStart);
			On<MissionResultReq>("/MissionResult", MissionResult);
			On<ReserveInAppReq>("/ReserveInApp", (u, req) => ReserveInApp(u, req, false));
			On<ReserveInAppReq>("/ReserveInAppNametag", (u, req) => ReserveInApp(u, req, true));
			On<BuyItemOnStoreReq>("/BuyItemOnStore", BuyItemOnStore);
			On<RequestADReward>("/ADReward", ADReward);
			On<DailyRewardReq>("/DailyReward", DailyReward);
			On<UserRewardReq>("/EarlyReward", EarlyReward);
			On<RequestRank>("/Rank", Rank);
			On<RequestLeague>("/League", League);
			On<RequestMailList>("/MailList", MailListAnswer);
			On<RequestMailReward>("/MailReward", MailReward);
			On<RequestMailAllReward>("/MailAllReward", MailAllReward);
			On<RequestMailWrite>("/TestMail", (u, req) => { AddMail(u, m_MailTemplates[0], "Test mail"); return Ok(new ResponseMailWrite()); });
			On<RequestAchievementList>("/AchievementList", AchievementList);
			On<RequestAchievementComplete>("/AchievementComplete", AchievementComplete);
			On<RequestAchievementGoogleComplete>("/AchievementGoogleComplete", AchievementGoogleComplete);
			On<RequestAchievementReward>("/AchievementReward", AchievementReward);
			On<RequestAchievementAllReward>("/AchievementAllReward", AchievementAllReward);
		}

		/// <summary>
		/// A path whose packet carries no session, or checks it itself.
		/// </summary>
		private void Open<T>(string path, Func<T, Response> handler) where T : new()
		{
			m_Handlers[path] = json => handler(JsonConvert.DeserializeObject<T>(json) ?? new T());
		}

		/// <summary>
		/// A path for a logged-in user: user_id must exist (-106) and auth_token be the one Login gave (-10).
		/// </summary>
		private void On<T>(string path, Func<UserRecord, T, Response> handler) where T : Request, new()
		{
			m_Handlers[path] = json =>
			{
				T req = JsonConvert.DeserializeObject<T>(json) ?? new T();
				Response fail;
				UserRecord u = Session(req.user_id, req.auth_token, out fail);
				return u == null ? fail : handler(u, req);
			};
		}

		private UserRecord Session(string userId, string token, out Response fail)
		{
			UserRecord u = m_Users.Find(userId);
			fail = u == null ? Fail("-106") : (string.IsNullOrEmpty(token) || u.auth_token != token ? Fail("-10") : null);
			return fail == null ? u : null;
		}

		private static Response Fail(string code)
		{
			return new Response { response_code = code };
		}

		private static T Ok<T>(T res) where T : Response
		{
			res.response_code = OK;
			return res;
		}

		private static DateTime Now
		{
			get { return DateTime.Now; }
		}

		private MTB_GAME_MGR Game
		{
			get { return m_System.meta_game_mgr; }
		}

		/// <summary>
		/// The /Meta* answer: the table's file as app_data.
		/// </summary>
		private class MetaResponse : Response
		{
			public JToken app_data { get; set; }
		}

		private void LoadData(string folder)
		{
			foreach (string name in new string[] { "MetaSystem", "MetaCharacter", "MetaStore", "MetaUnlimit", "MetaMission", "MetaSkill", "MetaContents" })
			{
				m_Meta["/" + name] = JToken.Parse(File.ReadAllText(Path.Combine(folder, name + ".json")));
			}
			m_System = m_Meta["/MetaSystem"].ToObject<MetaSystemData>();
			m_Character = m_Meta["/MetaCharacter"].ToObject<MetaCharacterData>();
			m_Store = m_Meta["/MetaStore"].ToObject<MetaStoreData>();
			m_Unlimit = m_Meta["/MetaUnlimit"].ToObject<MetaUnlimitData>();
			m_Mission = m_Meta["/MetaMission"].ToObject<MetaMissionData>();
			m_Skill = m_Meta["/MetaSkill"].ToObject<MetaSkillData>();
			m_Contents = m_Meta["/MetaContents"].ToObject<MetaContentsData>();
			m_Rivals = JsonConvert.DeserializeObject<List<Rival>>(File.ReadAllText(Path.Combine(folder, "Rivals.json")));
			m_MailTemplates = JsonConvert.DeserializeObject<List<MailList>>(File.ReadAllText(Path.Combine(folder, "Mails.json")));
			m_HallOfFame = JsonConvert.DeserializeObject<List<HallOfFame>>(File.ReadAllText(Path.Combine(folder, "HallOfFame.json")));
		}

		/// <summary>
		/// A table's version is the highest "version" among its rows, so editing a file and raising one
		/// row's version makes the game fetch it again.
		/// </summary>
		private int MetaVersion(string name)
		{
			return m_Meta[name].SelectTokens("..version").Select(t => (int)t).DefaultIfEmpty(0).Max();
		}

		#region Account
		private Response VersionCheck(VersionCheckReq req)
		{
			// Clients older than 1.0.8 must update from the store.
			if (req.Major * 10000 + req.Minor * 100 + req.Build < 10008)
			{
				return Fail("99999");
			}
			return Ok(new ResponseVersionCheck
			{
				app_data = new AppDataVersionCheck
				{
					start_date = Now.Date,
					end_date = Now.Date.AddYears(1),
					meta_system = MetaVersion("/MetaSystem"),
					meta_character = MetaVersion("/MetaCharacter"),
					meta_store = MetaVersion("/MetaStore"),
					meta_unlimit = MetaVersion("/MetaUnlimit"),
					meta_mission = MetaVersion("/MetaMission"),
					meta_skill = MetaVersion("/MetaSkill"),
					meta_contents = MetaVersion("/MetaContents"),
					dev_server = string.Empty
				}
			});
		}

		/// <summary>
		/// A new user: the starting money of meta_game_mgr, the init_character_count chosen costumes (of
		/// different characters) as characters and deck, and the welcome mails.
		/// </summary>
		private Response Register(RegisterReq req)
		{
			if (string.IsNullOrEmpty(req.nickname))
			{
				return Fail("-1001");
			}
			if (m_Users.Users.Exists(p => p.nickname == req.nickname))
			{
				return Fail("101");
			}
			List<int> picks = req.select_character_list ?? new List<int>();
			if (picks.Count != Game.init_character_count || picks.Exists(p => Costume(p) == null)
				|| picks.Select(p => Costume(p).cha_idx).Distinct().Count() != picks.Count)
			{
				return Fail("-105");
			}

			UserRecord u = new UserRecord();
			u.user_id = "U" + Guid.NewGuid().ToString("N").Substring(0, 11);
			u.password = Guid.NewGuid().ToString("N");
			u.nickname = req.nickname;
			u.country = req.country;
			u.device_id = req.device_id;
			u.signup_date = Now;
			u.money = new PacketUserMoney
			{
				gold_qty = Game.user_start_gold,
				rcash_qty = Game.user_start_rcash,
				rshoes = new PacketTimeMoney { cnt = Game.user_start_rshoes, max_cnt = Game.rshoes_max, mark_time = Now, rf_time = Game.rshoes_recovery_seconds }
			};
			foreach (int costume in picks)
			{
				PacketCharacter ch;
				int refund;
				GiveCostume(u, costume, out ch, out refund);
			}
			u.deck = new List<int>(picks);
			foreach (MailList mail in m_MailTemplates)
			{
				AddMail(u, mail, null);
			}
			m_Users.Users.Add(u);
			return Ok(new ResponseRegister { app_data = new RegisterAppData { user_id = u.user_id, password = u.password, country = u.country } });
		}

		/// <summary>
		/// Unknown user 105, wrong password 106. A new token each login; the rewards the user's deck
		/// earned as a rival in others' races since the last login are paid and answered once.
		/// Their league points may promote the user.
		/// </summary>
		private Response Login(LoginReq req)
		{
			UserRecord u = m_Users.Find(req.user_id);
			if (u == null)
			{
				return Fail("105");
			}
			if (u.password != req.password)
			{
				return Fail("106");
			}
			u.auth_token = Guid.NewGuid().ToString("N");
			if (u.login_date.Date != Now.Date)
			{
				CountConnectDay(u);
			}
			u.login_date = Now;

			PacketNpcReward npc = u.npc_reward;
			u.money.gold_qty += npc.gold_qty;
			u.money.rcash_qty += npc.rcash_qty;
			u.league.league_point += npc.league_point;
			u.npc_reward = new PacketNpcReward { total_first = npc.total_first, total_second = npc.total_second, total_third = npc.total_third };
			bool promoted = CheckPromotion(u);

			return Ok(new ResponseLogin
			{
				app_data = new AppDataLogin
				{
					auth_token = u.auth_token,
					league = LeagueOf(u, promoted),
					distance_ranking = RankOf(u, eRANK_TYPE.DISTANCE),
					hell_ranking = RankOf(u, eRANK_TYPE.HELL),
					npc_reward = npc
				}
			});
		}

		private Response SetPushKey(RegisterPushKeyReq req)
		{
			Response fail;
			UserRecord u = Session(req.user_id, req.auth_token, out fail);
			if (u == null)
			{
				return fail;
			}
			u.push_key = req.push_key;
			return Ok(new Response());
		}

		private Response GetUserData(UserRecord u, GetUserDataReq req)
		{
			Refill(u);
			return Ok(new ResponseGetUserData
			{
				app_data = new AppDataUser
				{
					user = new ResponseUser
					{
						account_id = u.user_id,
						nickname = u.nickname,
						money = u.money,
						character_list = u.character_list,
						item_list = u.item_list,
						user_deck_list = u.deck.Select(c => DeckEntry(u, c)).ToList(),
						daily_list = new List<DailyCount>(),
						daily_check = new AttendInfo { is_check = u.daily_date.Date == Now.Date, daily_count = u.daily_check.daily_count, continue_count = u.daily_check.continue_count },
						auth_token = u.auth_token,
						server_time = Now,
						user_reward = u.user_reward
					}
				}
			});
		}

		/// <summary>
		/// Three owned costumes of three different characters.
		/// </summary>
		private Response SetDeck(UserRecord u, SetDeckReq req)
		{
			List<int> deck = req.deck_list ?? new List<int>();
			if (deck.Count != 3 || deck.Exists(c => OwnedCostume(u, c) == null))
			{
				return Fail("1411");
			}
			if (deck.Select(c => Costume(c).cha_idx).Distinct().Count() != 3)
			{
				return Fail("1410");
			}
			u.deck = new List<int>(deck);
			return Ok(new ResponseSetDeck());
		}

		/// <summary>
		/// Links a platform account. Free id: linked to this user, answered -904. Already this user's: 2011.
		/// Another user's: 0 with that account, so the game offers the choice (PlatformSelect).
		/// </summary>
		private Response PlatformLogin(UserRecord u, PlatformLoginReq req)
		{
			if (string.IsNullOrEmpty(req.platform_id) || string.IsNullOrEmpty(req.accesskey))
			{
				return Fail("-910");
			}
			UserRecord linked = m_Users.Users.Find(p => p.platform_id == req.platform_id && p.platform_type == req.platform_type);
			if (linked == null)
			{
				u.platform_id = req.platform_id;
				u.platform_type = req.platform_type;
				return Fail("-904");
			}
			if (linked == u)
			{
				return Fail("2011");
			}
			return Ok(new ResponsePlatformLogin
			{
				app_data = new AppDataPlatFormLogin
				{
					user_id = linked.user_id,
					nickname = linked.nickname,
					league = LeagueOf(linked, false),
					rcash = linked.money.rcash_qty,
					gold = linked.money.gold_qty,
					signup_date = linked.signup_date
				}
			});
		}

		/// <summary>
		/// The chosen account (this user or the one linked to the platform id) keeps the link; its
		/// credentials are answered so the game can restart as it.
		/// </summary>
		private Response PlatformSelect(UserRecord u, PlatformSelectReq req)
		{
			UserRecord chosen = m_Users.Find(req.select_user_id);
			if (chosen == null)
			{
				return Fail("-106");
			}
			if (chosen != u && chosen.platform_id != req.platform_id)
			{
				return Fail("-910");
			}
			foreach (UserRecord other in m_Users.Users.FindAll(p => p != chosen && p.platform_id == req.platform_id))
			{
				other.platform_id = null;
			}
			chosen.platform_id = req.platform_id;
			chosen.platform_type = req.platform_type;
			return Ok(new ResponsePlatformSelect { app_data = new AppDataPlatFormSelect { user_id = chosen.user_id, password = chosen.password, country = chosen.country } });
		}

		/// <summary>
		/// The report carries only user_id; its text is kept with the user and printed.
		/// </summary>
		private Response BugReport(BugReportReq req)
		{
			UserRecord u = m_Users.Find(req.user_id);
			if (u == null)
			{
				return Fail("-106");
			}
			u.bug_reports.Add(req.report_data);
			Console.WriteLine("[GameServer] bug report from " + u.user_id + ": " + req.report_data);
			return Ok(new ResponseBugReport());
		}

		private Response Tutorial(UserRecord u, TutorialReq req)
		{
			if (!u.tutorials.Contains(req.game_mode))
			{
				u.tutorials.Add(req.game_mode);
			}
			return Ok(new ResponseTutorial());
		}
		#endregion
	}
}
