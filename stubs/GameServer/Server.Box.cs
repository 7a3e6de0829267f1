// Stand-in for the game's server: leagues, rankings, mails and achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using GALBENO.PACKET;
using Newtonsoft.Json;

namespace GameServer
{
	public partial class Server
	{
		// achievement_idx of the achievements the server counts itself (login days); the rest the game counts.
		const int ConnectDayAch = 14;
		const int ConnectDayMonthAch = 15;

		/// <summary>
		/// What a mail or an achievement gave, as their answers list it.
		/// </summary>
		private class Gain
		{
			public long gold;
			public long rcash;
			public long lpoint;
			public int rshoes;
			public List<PacketGItem> items = new List<PacketGItem>();
			public List<int> costumes = new List<int>();
			public List<PacketCharacter> characters = new List<PacketCharacter>();
		}

		/// <summary>
		/// Gives one reward by eITEM_MAIN_CATE: money, shoes (up to rshoes_max), league points, an item
		/// (ITEM_COSTUME_HEAD: item id and count) or a costume (ITEM_COSTUME_UPPER/LOWER_BODY: costume id).
		/// </summary>
		private void Give(UserRecord u, int cate, int target, int amount, Gain g)
		{
			g = g ?? new Gain();
			switch ((eITEM_MAIN_CATE)cate)
			{
				case eITEM_MAIN_CATE.GOLD:
					u.money.gold_qty = Math.Min(u.money.gold_qty + amount, Game.gold_max);
					g.gold += amount;
					break;
				case eITEM_MAIN_CATE.RCASH:
					u.money.rcash_qty = Math.Min(u.money.rcash_qty + amount, Game.rcash_max);
					g.rcash += amount;
					break;
				case eITEM_MAIN_CATE.RSHOES:
					u.money.rshoes.cnt = Math.Min(u.money.rshoes.cnt + amount, Game.rshoes_max);
					g.rshoes += amount;
					break;
				case eITEM_MAIN_CATE.LPOINT:
					u.league.league_point += amount;
					g.lpoint += amount;
					break;
				case eITEM_MAIN_CATE.ITEM_COSTUME_HEAD:
					AddItem(u, target, amount);
					g.items.Add(new PacketGItem { item_id = target, cnt = amount });
					break;
				case eITEM_MAIN_CATE.ITEM_COSTUME_UPPER_BODY:
				case eITEM_MAIN_CATE.ITEM_COSTUME_LOWER_BODY:
					PacketCharacter ch;
					int refund;
					GiveCostume(u, target, out ch, out refund);
					g.costumes.Add(target);
					if (!g.characters.Contains(ch))
					{
						g.characters.Add(ch);
					}
					break;
			}
		}

		#region League and rankings
		private static long Score(Player p, eRANK_TYPE type)
		{
			switch (type)
			{
				case eRANK_TYPE.LEAGUE: return p.league.league_point;
				case eRANK_TYPE.GOLD: return p.gold_total;
				case eRANK_TYPE.KILL: return p.kill_count;
				case eRANK_TYPE.DIE: return p.die_count;
				case eRANK_TYPE.DISTANCE: return p.best_distance;
				case eRANK_TYPE.HELL: return p.hell_distance;
				default: return p.first_win_count;
			}
		}

		/// <summary>
		/// Users and rivals by score, best first; the league ranking holds only the players of me's league.
		/// </summary>
		private List<Player> Ranked(Player me, eRANK_TYPE type)
		{
			return m_Users.Users.Cast<Player>().Concat(m_Rivals)
				.Where(p => type != eRANK_TYPE.LEAGUE || p.league.league_type == me.league.league_type)
				.OrderByDescending(p => Score(p, type)).ThenBy(p => p.nickname, StringComparer.Ordinal).ToList();
		}

		private int RankOf(Player me, eRANK_TYPE type)
		{
			return Ranked(me, type).IndexOf(me) + 1;
		}

		private PacketLeague LeagueOf(Player p, bool promoted)
		{
			return new PacketLeague
			{
				league_type = p.league.league_type,
				promotion_type = promoted ? eLEAGUE_PROMOTION_TYPE.PROMOTION : eLEAGUE_PROMOTION_TYPE.NONE,
				league_point = p.league.league_point,
				promotion_win_cnt = p.league.promotion_win_cnt,
				ranking = RankOf(p, eRANK_TYPE.LEAGUE)
			};
		}

		/// <summary>
		/// Moves the user up one league when the next open league's league_min_point is reached and the
		/// user's place in the league is within its league_rate percent (not asked of a TRAINER).
		/// </summary>
		private bool CheckPromotion(UserRecord u)
		{
			int next = (int)u.league.league_type + 1;
			if (next >= m_Contents.meta_league_list.Count)
			{
				return false;
			}
			MTB_LEAGUE_MST row = m_Contents.meta_league_list[next];
			if (row.league_open == 0 || u.league.league_point < row.league_min_point)
			{
				return false;
			}
			if (u.league.league_type != eLEAGUE_TYPE.TRAINER && RankOf(u, eRANK_TYPE.LEAGUE) * 100.0 / Ranked(u, eRANK_TYPE.LEAGUE).Count > row.league_rate)
			{
				return false;
			}
			u.league.league_type = (eLEAGUE_TYPE)next;
			u.league.promotion_win_cnt = 0;
			return true;
		}

		/// <summary>
		/// Time left in the current period of the given days, periods counted from 2024-01-01.
		/// </summary>
		private static TimeSpan PeriodLeft(int days)
		{
			DateTime epoch = new DateTime(2024, 1, 1);
			int n = (int)((Now - epoch).TotalDays / days) + 1;
			return epoch.AddDays((double)n * days) - Now;
		}

		/// <summary>
		/// The seven rankings: the first view_ranking_user players, and the user's own row after them if
		/// the user is further down.
		/// </summary>
		private Response Rank(UserRecord u, RequestRank req)
		{
			List<RankInfo> ranks = new List<RankInfo>();
			foreach (eRANK_TYPE type in Enum.GetValues(typeof(eRANK_TYPE)))
			{
				List<Player> list = Ranked(u, type);
				int mine = list.IndexOf(u);
				List<RankUser> rows = new List<RankUser>();
				for (int i = 0; i < list.Count; i++)
				{
					if (i < Game.view_ranking_user || i == mine)
					{
						Player p = list[i];
						rows.Add(new RankUser { ranking = i + 1, nickname = p.nickname, user_id = p.user_id, value = (int)Score(p, type), costume_id = p.deck.Count > 0 ? p.deck[0] : 0, country = p.country });
					}
				}
				ranks.Add(new RankInfo { type = type, my_ranking = mine + 1, my_score = (int)Score(u, type), user_list = rows });
			}
			return Ok(new ResponseRank { app_data = new AppDataRank { period_date = PeriodLeft(Game.unlimited_ranking_period_date), rank_list = ranks } });
		}

		private Response League(UserRecord u, RequestLeague req)
		{
			List<Player> list = Ranked(u, eRANK_TYPE.LEAGUE);
			int next = (int)u.league.league_type + 1;
			MTB_LEAGUE_MST nextRow = next < m_Contents.meta_league_list.Count ? m_Contents.meta_league_list[next] : null;
			return Ok(new ResponseLeague
			{
				app_data = new AppDataLeague
				{
					league_max = list.Count,
					league_min = 1,
					next_league_point = nextRow == null ? 0 : nextRow.league_min_point,
					league_point = u.league.league_point,
					first_win_count = u.first_win_count,
					second_win_count = u.second_win_count,
					third_win_count = u.third_win_count,
					user_percent = (list.IndexOf(u) + 1) * 100.0 / list.Count,
					npc_first_count = u.npc_reward.total_first,
					npc_second_count = u.npc_reward.total_second,
					npc_third_count = u.npc_reward.total_third,
					period_date = PeriodLeft(Game.league_period_date),
					user_honor_count = m_HallOfFame.Count(h => h.user_list.Exists(p => p.user_id == u.user_id)),
					honor_list = m_HallOfFame,
					league = LeagueOf(u, false)
				}
			});
		}
		#endregion

		#region Mails
		/// <summary>
		/// A copy of a mail of data/Mails.json; the oldest goes when the box holds mailbox_max_cnt.
		/// </summary>
		private void AddMail(UserRecord u, MailList template, string comment)
		{
			MailList m = JsonConvert.DeserializeObject<MailList>(JsonConvert.SerializeObject(template));
			m.mail_id = ++u.mail_seq;
			m.date = Now;
			m.recv_date = Now;
			m.league_type = u.league.league_type;
			m.mail_item_list = m.mail_item_list ?? new List<PacketGItemCate>();
			if (comment != null)
			{
				m.comment = comment;
			}
			u.mails.Add(m);
			if (u.mails.Count > Game.mailbox_max_cnt)
			{
				u.mails.RemoveAt(0);
			}
		}

		/// <summary>
		/// The box, less the mails older than mailbox_period_date days; period_date is each one's time left.
		/// </summary>
		private Response MailListAnswer(UserRecord u, RequestMailList req)
		{
			u.mails.RemoveAll(m => m.date.AddDays(Game.mailbox_period_date) < Now);
			foreach (MailList m in u.mails)
			{
				m.period_date = m.date.AddDays(Game.mailbox_period_date) - Now;
			}
			return Ok(new ResponseMailList { app_data = new AppDataMailList { mail_list = u.mails } });
		}

		/// <summary>
		/// Gives a mail's items and removes it (-114 when it is not in the box).
		/// </summary>
		private Response MailReward(UserRecord u, RequestMailReward req)
		{
			MailList mail = u.mails.Find(p => p.mail_id == req.mailbox_id);
			if (mail == null)
			{
				return Fail("-114");
			}
			Gain g = TakeMails(u, new List<MailList> { mail });
			bool promoted = CheckPromotion(u);
			return Ok(new ResponseMailReward
			{
				app_data = new AppDataMailReward
				{
					reward_gold = g.gold, reward_rcash = g.rcash, reward_lpoint = g.lpoint, reward_rshoes = g.rshoes,
					reward_item = g.items, reward_costume_id = g.costumes, reward_costume_info = g.characters,
					league = LeagueOf(u, promoted)
				}
			});
		}

		private Response MailAllReward(UserRecord u, RequestMailAllReward req)
		{
			Gain g = TakeMails(u, new List<MailList>(u.mails));
			CheckPromotion(u);
			return Ok(new ResponseMailAllReward
			{
				app_data = new AppDataMailAllReward
				{
					reward_gold = g.gold, reward_rcash = g.rcash, reward_lpoint = g.lpoint, reward_rshoes = g.rshoes,
					reward_item = g.items, reward_costume_id = g.costumes, reward_costume_info = g.characters
				}
			});
		}

		private Gain TakeMails(UserRecord u, List<MailList> mails)
		{
			Gain g = new Gain();
			foreach (MailList mail in mails)
			{
				foreach (PacketGItemCate item in mail.mail_item_list)
				{
					Give(u, (int)item.main_cate, item.item_id, item.cnt, g);
				}
				u.mails.Remove(mail);
			}
			return g;
		}
		#endregion

		#region Achievements
		/// <summary>
		/// The user's state of an achievement; a daily one starts again each day.
		/// </summary>
		private Achievement_Info AchInfo(UserRecord u, MTB_ACHIEVEMENT_MST mst)
		{
			Achievement_Info a = u.achievements.Find(p => p.achievement_id == mst.achievement_idx);
			if (a == null)
			{
				a = new Achievement_Info { achievement_type = mst.achievement_type, achievement_id = mst.achievement_idx, update_date = Now };
				u.achievements.Add(a);
			}
			if (a.achievement_type == eACHIEVEMENT_TYPE.DAYLY && a.update_date.Date != Now.Date)
			{
				a.achievement_count = 0;
				a.is_complete = false;
				a.is_reward = false;
				a.update_date = Now;
			}
			return a;
		}

		private MTB_ACHIEVEMENT_MST AchMeta(int id)
		{
			return m_Contents.meta_ach_mst_list.Find(p => p.achievement_idx == id);
		}

		/// <summary>
		/// Login days, for the achievements whose count the server keeps.
		/// </summary>
		private void CountConnectDay(UserRecord u)
		{
			foreach (MTB_ACHIEVEMENT_MST mst in m_Contents.meta_ach_mst_list.FindAll(p => p.achievement_idx == ConnectDayAch || p.achievement_idx == ConnectDayMonthAch))
			{
				Achievement_Info a = AchInfo(u, mst);
				if (a.is_complete)
				{
					continue;
				}
				a.achievement_count++;
				a.update_date = Now;
				if (a.achievement_count >= mst.achievement_value)
				{
					a.is_complete = true;
					a.complete_date = Now;
				}
			}
		}

		private Response AchievementList(UserRecord u, RequestAchievementList req)
		{
			return Ok(new ResponseAchievementList { app_data = new AppDataAchievementList { achievement_list = m_Contents.meta_ach_mst_list.Select(m => AchInfo(u, m)).ToList() } });
		}

		/// <summary>
		/// The game reached the achievement's value (unknown 1200, already complete 1203).
		/// </summary>
		private Response AchievementComplete(UserRecord u, RequestAchievementComplete req)
		{
			MTB_ACHIEVEMENT_MST mst = AchMeta(req.achievement_id);
			if (mst == null)
			{
				return Fail("1200");
			}
			Achievement_Info a = AchInfo(u, mst);
			if (a.is_complete)
			{
				return Fail("1203");
			}
			a.is_complete = true;
			a.achievement_count = mst.achievement_value;
			a.complete_date = Now;
			a.update_date = Now;
			return Ok(new ResponseAchievementComplete());
		}

		private Response AchievementGoogleComplete(UserRecord u, RequestAchievementGoogleComplete req)
		{
			MTB_ACHIEVEMENT_MST mst = AchMeta(req.achievement_id);
			if (mst == null)
			{
				return Fail("1200");
			}
			AchInfo(u, mst).is_google = true;
			return Ok(new ResponseAchievementGoogleComplete());
		}

		/// <summary>
		/// The rewards of meta_ach_reward_list for a complete achievement (1201 if not complete, 1202 if
		/// already taken).
		/// </summary>
		private Response AchievementReward(UserRecord u, RequestAchievementReward req)
		{
			MTB_ACHIEVEMENT_MST mst = AchMeta(req.achievement_id);
			if (mst == null)
			{
				return Fail("1200");
			}
			Achievement_Info a = AchInfo(u, mst);
			if (!a.is_complete)
			{
				return Fail("1201");
			}
			if (a.is_reward)
			{
				return Fail("1202");
			}
			Gain g = TakeAchievements(u, new List<Achievement_Info> { a });
			return Ok(new ResponseAchievementReward
			{
				app_data = new AppDataAchievementReward
				{
					reward_gold = g.gold, reward_rcash = g.rcash, reward_lpoint = g.lpoint, reward_rshoes = g.rshoes,
					reward_item = g.items.FirstOrDefault(), reward_costume_id = g.costumes.FirstOrDefault(), reward_costume_info = g.characters.FirstOrDefault()
				}
			});
		}

		/// <summary>
		/// The rewards of every complete achievement not taken yet.
		/// </summary>
		private Response AchievementAllReward(UserRecord u, RequestAchievementAllReward req)
		{
			List<Achievement_Info> list = m_Contents.meta_ach_mst_list.Select(m => AchInfo(u, m)).Where(a => a.is_complete && !a.is_reward).ToList();
			Gain g = TakeAchievements(u, list);
			return Ok(new ResponseAchievementAllReward
			{
				app_data = new AppDataAchievementAllReward
				{
					achievement_list = list,
					reward_gold = g.gold, reward_rcash = g.rcash, reward_lpoint = g.lpoint, reward_rshoes = g.rshoes,
					reward_item = g.items, reward_costume_id = g.costumes, reward_costume_info = g.characters
				}
			});
		}

		private Gain TakeAchievements(UserRecord u, List<Achievement_Info> list)
		{
			Gain g = new Gain();
			foreach (Achievement_Info a in list)
			{
				foreach (MTB_ACHIEVEMENT_REWARD row in m_Contents.meta_ach_reward_list.FindAll(p => p.achievement_idx == a.achievement_id))
				{
					Give(u, row.achievement_reward_type, row.achievement_reward_target_idx, row.achievement_reward_amount, g);
				}
				a.is_reward = true;
				a.update_date = Now;
			}
			return g;
		}
		#endregion
	}
}
