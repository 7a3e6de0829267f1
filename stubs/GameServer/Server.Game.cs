// Stand-in for the game's server: characters, upgrades, skills, runs and the store.
using System;
using System.Collections.Generic;
using System.Linq;
using GALBENO.PACKET;

namespace GameServer
{
	public partial class Server
	{
		const int NametagKind = 4;	// product_kind of the name-tag product (nametag_001)

		#region Characters
		private MTB_COSTUME_MST Costume(int costumeIdx)
		{
			return m_Character.meta_costume_list.Find(p => p.costume_idx == costumeIdx);
		}

		private PacketCharacter Character(UserRecord u, int characterId)
		{
			return u.character_list.Find(p => p.character_id == characterId);
		}

		private PacketCostume OwnedCostume(UserRecord u, int costumeIdx)
		{
			MTB_COSTUME_MST cos = Costume(costumeIdx);
			PacketCharacter ch = cos == null ? null : Character(u, cos.cha_idx);
			return ch == null ? null : ch.costume_list.Find(p => p.costume_id == costumeIdx);
		}

		private static PacketSkill NewSkill(int skillId)
		{
			return new PacketSkill { skill_id = skillId, lv = skillId < 0 ? 0 : 1, status = skillId < 0 ? eSKILL_STATUS_TYPE.DISABLE : eSKILL_STATUS_TYPE.ABLE, mark_date = Now };
		}

		private PacketCostume NewCostume(MTB_COSTUME_MST cos)
		{
			PacketCostume pc = new PacketCostume
			{
				costume_id = cos.costume_idx,
				star_grade = cos.cos_grade,
				skill_list = new List<PacketSkill> { NewSkill(cos.cos_skill_1), NewSkill(cos.cos_skill_2) },
				enable_date = Now,
				disable_date = new DateTime(2099, 12, 31)
			};
			OpenCostumeSkills(pc);
			return pc;
		}

		/// <summary>
		/// A costume's skills open at cos_skill1_open_star / cos_skill2_open_star.
		/// </summary>
		private void OpenCostumeSkills(PacketCostume pc)
		{
			for (int i = 0; i < pc.skill_list.Count; i++)
			{
				PacketSkill s = pc.skill_list[i];
				bool open = pc.star_grade >= (i == 0 ? Game.cos_skill1_open_star : Game.cos_skill2_open_star);
				if (s.skill_id < 0 || !open)
				{
					s.status = eSKILL_STATUS_TYPE.DISABLE;
				}
				else if (s.status == eSKILL_STATUS_TYPE.DISABLE)
				{
					s.status = eSKILL_STATUS_TYPE.ABLE;
				}
			}
		}

		/// <summary>
		/// Gives a costume: a new character (with its base costume first) or a new costume; a star grade
		/// up when it is owned; at the top grade its refund from meta_costume_money_list.
		/// </summary>
		private GachaCostumeState GiveCostume(UserRecord u, int costumeIdx, out PacketCharacter ch, out int refund)
		{
			MTB_COSTUME_MST cos = Costume(costumeIdx);
			refund = 0;
			ch = Character(u, cos.cha_idx);
			bool fresh = ch == null;
			if (fresh)
			{
				MTB_CHAR_MST row = m_Character.meta_char_list.Find(p => p.character_idx == cos.cha_idx);
				ch = new PacketCharacter
				{
					character_id = cos.cha_idx,
					nametag_grade = row.cha_base_tag,
					equip_costume = row.cha_base_costume_idx,
					enable_date = Now,
					disable_date = new DateTime(2099, 12, 31),
					costume_list = new List<PacketCostume> { NewCostume(Costume(row.cha_base_costume_idx)) },
					skill_list = new List<PacketSkill> { NewSkill(row.cha_skill_1), NewSkill(row.cha_skill_2) }
				};
				u.character_list.Add(ch);
			}
			PacketCostume pc = ch.costume_list.Find(p => p.costume_id == costumeIdx);
			if (pc == null)
			{
				ch.costume_list.Add(NewCostume(cos));
				return GachaCostumeState.New;
			}
			if (fresh)
			{
				return GachaCostumeState.New;
			}
			if (pc.star_grade < Game.costume_max_star_grade)
			{
				pc.star_grade++;
				OpenCostumeSkills(pc);
				return GachaCostumeState.GradeUp;
			}
			MTB_COSTUME_MONEY_MST back = m_Character.meta_costume_money_list.Find(p => p.return_cos_grade == cos.cos_grade);
			if (back != null)
			{
				refund = back.return_amount;
				Give(u, (int)back.return_type, 0, refund, null);
			}
			return GachaCostumeState.Refund;
		}

		/// <summary>
		/// A deck slot as the races read it: the costume's star grade, its character's name tag and the
		/// skills of both.
		/// </summary>
		private PacketDeck DeckEntry(UserRecord u, int costumeIdx)
		{
			PacketCharacter ch = Character(u, Costume(costumeIdx).cha_idx);
			PacketCostume pc = ch.costume_list.Find(p => p.costume_id == costumeIdx);
			return new PacketDeck
			{
				costume_id = costumeIdx,
				star_grade = pc.star_grade,
				nametag_grade = ch.nametag_grade,
				skill_list = ch.skill_list.Concat(pc.skill_list).Where(s => s.skill_id >= 0).ToList()
			};
		}

		private PacketDeck DeckEntry(Rival r, int costumeIdx)
		{
			MTB_COSTUME_MST cos = Costume(costumeIdx);
			MTB_CHAR_MST row = m_Character.meta_char_list.Find(p => p.character_idx == cos.cha_idx);
			List<PacketSkill> skills = new int[] { row.cha_skill_1, row.cha_skill_2, cos.cos_skill_1, cos.cos_skill_2 }.Where(s => s >= 0).Select(NewSkill).ToList();
			return new PacketDeck { costume_id = costumeIdx, star_grade = r.star_grade, nametag_grade = r.nametag_grade, skill_list = skills };
		}
		#endregion

		#region Money and items
		/// <summary>
		/// Takes a price in gold (700 when short) or R-cash (706 when short). Real money is never taken
		/// here (-708): it goes through the store and /BuyItemOnStore.
		/// </summary>
		private string Pay(UserRecord u, eMONEY_TYPE type, long amount)
		{
			if (type == eMONEY_TYPE.CASH)
			{
				return "-708";
			}
			if (amount <= 0)
			{
				return null;
			}
			if (type == eMONEY_TYPE.GOLD)
			{
				if (u.money.gold_qty < amount)
				{
					return "700";
				}
				u.money.gold_qty -= amount;
			}
			else
			{
				if (u.money.rcash_qty < amount)
				{
					return "706";
				}
				u.money.rcash_qty -= amount;
			}
			return null;
		}

		/// <summary>
		/// Shoes come back one per rf_time seconds up to rshoes_max_recovery.
		/// </summary>
		private void Refill(UserRecord u)
		{
			PacketTimeMoney shoes = u.money.rshoes;
			if (shoes.cnt >= Game.rshoes_max_recovery || shoes.rf_time <= 0)
			{
				shoes.mark_time = Now;
				return;
			}
			while (shoes.cnt < Game.rshoes_max_recovery && (Now - shoes.mark_time).TotalSeconds > shoes.rf_time)
			{
				shoes.cnt++;
				shoes.mark_time = shoes.mark_time.AddSeconds(shoes.rf_time);
			}
		}

		private PacketReward_Item AddItem(UserRecord u, int itemId, int count)
		{
			PacketReward_Item item = u.item_list.Find(p => p.item_id == itemId);
			if (item == null)
			{
				item = new PacketReward_Item { sub_cate = eITEM_SUB_CATE.SUPPLIES, item_id = itemId, lv = -1 };
				u.item_list.Add(item);
			}
			item.cnt += count;
			return item;
		}

		/// <summary>
		/// Uses one of each listed item: each must be allowed in the mode (902) and owned (901). Used
		/// entries stay in the list at 0 so the game finds them.
		/// </summary>
		private string UseItems(UserRecord u, List<int> ids, List<int> allowed, List<PacketReward_Item> used)
		{
			ids = ids ?? new List<int>();
			foreach (IGrouping<int, int> g in ids.GroupBy(i => i))
			{
				PacketReward_Item item = u.item_list.Find(p => p.item_id == g.Key);
				if (!allowed.Contains(g.Key))
				{
					return "902";
				}
				if (item == null || item.cnt < g.Count())
				{
					return "901";
				}
			}
			foreach (int id in ids)
			{
				PacketReward_Item item = u.item_list.Find(p => p.item_id == id);
				item.cnt--;
				if (!used.Contains(item))
				{
					used.Add(item);
				}
			}
			return null;
		}
		#endregion

		#region Member: costumes, name tags, star grades, skills
		/// <summary>
		/// Buys a costume at cos_nm_get_type/price. Another costume of a character needs the character
		/// first (-110); an owned costume is refused (1008).
		/// </summary>
		private Response CostumeBuy(UserRecord u, CostumeBuyReq req)
		{
			MTB_COSTUME_MST cos = Costume(req.costume_id);
			if (cos == null)
			{
				return Fail("1413");
			}
			MTB_CHAR_MST row = m_Character.meta_char_list.Find(p => p.character_idx == cos.cha_idx);
			if (Character(u, cos.cha_idx) == null && cos.costume_idx != row.cha_base_costume_idx)
			{
				return Fail("-110");
			}
			if (OwnedCostume(u, cos.costume_idx) != null)
			{
				return Fail("1008");
			}
			string code = Pay(u, cos.cos_nm_get_type, cos.cos_nm_get_price);
			if (code != null)
			{
				return Fail(code);
			}
			PacketCharacter ch;
			int refund;
			GiveCostume(u, cos.costume_idx, out ch, out refund);
			return Ok(new ResponseCostumeBuy { app_data = new AppDataCharacter { character_info = ch, gold_qty = u.money.gold_qty, rcash_qty = u.money.rcash_qty } });
		}

		/// <summary>
		/// Raises the name tag by one from the grade the game shows (1414 if it differs, 1401 at the top),
		/// at the cost of that grade's row: gold, R-cash, or real money (a reservation and the store's receipt).
		/// </summary>
		private Response NameTagGradeUp(UserRecord u, NameTagGradeUpReq req)
		{
			PacketCharacter ch = Character(u, req.char_id);
			if (ch == null)
			{
				return Fail("-110");
			}
			if (req.nametag_grade != ch.nametag_grade)
			{
				return Fail("1414");
			}
			MTB_NAMETAG_MST row = m_Character.meta_nametag_list.Find(p => p.tag_grade == ch.nametag_grade);
			if (row == null || ch.nametag_grade >= Game.character_max_nametag_grade)
			{
				return Fail("1401");
			}
			string code;
			if (row.tag_up_type == eMONEY_TYPE.CASH)
			{
				MTB_PRODUCT_MST product = m_Store.meta_product_list.Find(p => p.product_kind == NametagKind);
				code = TakeReservation(u, req.reserve_code, product.product_idx, req.google_signature_key, req.purchase_key);
			}
			else
			{
				code = Pay(u, row.tag_up_type, row.tag_up_amount);
			}
			if (code != null)
			{
				return Fail(code);
			}
			ch.nametag_grade++;
			return Ok(new ResponseNameTagGradeUp { app_data = new AppDataNameTagGradeUp { character_id = ch.character_id, grade = ch.nametag_grade, gold_qty = u.money.gold_qty, rcash_qty = u.money.rcash_qty } });
		}

		/// <summary>
		/// Raises a costume's star grade by one from the grade the game shows, at the cost of its stat row.
		/// </summary>
		private Response CostumeGradeUp(UserRecord u, CostumeGradeUpReq req)
		{
			PacketCostume pc = OwnedCostume(u, req.costume_id);
			if (pc == null)
			{
				return Fail("1413");
			}
			if (req.costume_grade != pc.star_grade || pc.star_grade >= Game.costume_max_star_grade)
			{
				return Fail("1416");
			}
			MTB_STAT_MST stat = m_Character.meta_stat_list.Find(p => p.cos_idx == req.costume_id && p.star_grade == pc.star_grade);
			string code = Pay(u, stat.star_up_type, stat.star_up_amount);
			if (code != null)
			{
				return Fail(code);
			}
			pc.star_grade++;
			OpenCostumeSkills(pc);
			return Ok(new ResponseCostumeGradeUp { app_data = new AppDataCostumeGradeUp { character_id = Costume(req.costume_id).cha_idx, costume_id = req.costume_id, grade = pc.star_grade, gold_qty = u.money.gold_qty, rcash_qty = u.money.rcash_qty } });
		}

		private PacketSkill FindSkill(UserRecord u, int charId, int costumeId, eSKILL_TARGET_TYPE target, int skillId)
		{
			PacketCharacter ch = Character(u, charId);
			if (ch == null)
			{
				return null;
			}
			if (target == eSKILL_TARGET_TYPE.CHARACTER)
			{
				return ch.skill_list.Find(s => s.skill_id == skillId);
			}
			PacketCostume pc = ch.costume_list.Find(p => p.costume_id == costumeId);
			return pc == null ? null : pc.skill_list.Find(s => s.skill_id == skillId);
		}

		/// <summary>
		/// The level-up time of a level row less the league's league_bonus_skillup percent.
		/// </summary>
		private int LvUpTime(UserRecord u, MTB_SKILL_LVDATA row)
		{
			MTB_LEAGUE_MST league = m_Contents.meta_league_list[(int)u.league.league_type];
			return row.skill_lv_up_time - row.skill_lv_up_time * league.league_bonus_skillup / 100;
		}

		/// <summary>
		/// Starts a level-up (ABLE -> LEVEL_UP, the time starts now) at the price of the current level's row.
		/// </summary>
		private Response SkillLvUp(UserRecord u, SkillLvUpReq req)
		{
			PacketSkill s = FindSkill(u, req.char_id, req.costume_id, req.target_type, req.skill_id);
			if (s == null)
			{
				return Fail("1501");
			}
			if (s.status == eSKILL_STATUS_TYPE.DISABLE)
			{
				return Fail("1503");
			}
			if (s.status != eSKILL_STATUS_TYPE.ABLE || s.lv != req.skill_lv)
			{
				return Fail("1505");
			}
			MTB_SKILL_LVDATA row = m_Skill.meta_skill_lvdata_list.Find(p => p.skill_idx == s.skill_id && p.skill_level == s.lv);
			if (row == null || s.lv >= Game.skill_lv_up_max)
			{
				return Fail("1412");
			}
			string code = Pay(u, row.skill_lv_up_type, row.skill_lv_up_amount);
			if (code != null)
			{
				return Fail(code);
			}
			s.status = eSKILL_STATUS_TYPE.LEVEL_UP;
			s.mark_date = Now;
			return Ok(new ResponseSkillLvUp { app_data = new AppDataSkillLvUp { character_id = req.char_id, costume_id = req.costume_id, target_type = req.target_type, skill_id = s.skill_id, mark_time = s.mark_date, gold_qty = u.money.gold_qty, rcash_qty = u.money.rcash_qty } });
		}

		/// <summary>
		/// Ends a running level-up: commit pays the speed-up for the whole minutes left (time_up_amount over
		/// the level-up time, per minute, as SkillItem shows it); complete needs the time to be over (1506).
		/// </summary>
		private Response SkillLvUpFinish(UserRecord u, int charId, int costumeId, eSKILL_TARGET_TYPE target, int skillId, int skillLv, bool commit)
		{
			PacketSkill s = FindSkill(u, charId, costumeId, target, skillId);
			if (s == null)
			{
				return Fail("1501");
			}
			if (s.status != eSKILL_STATUS_TYPE.LEVEL_UP || s.lv != skillLv)
			{
				return Fail("1505");
			}
			MTB_SKILL_LVDATA row = m_Skill.meta_skill_lvdata_list.Find(p => p.skill_idx == s.skill_id && p.skill_level == s.lv);
			int time = LvUpTime(u, row);
			double left = time - (Now - s.mark_date).TotalSeconds;
			if (commit && left > 0)
			{
				int cost = (int)((double)row.time_up_amount / time * 60) * (int)TimeSpan.FromSeconds(left).TotalMinutes;
				string code = Pay(u, row.time_up_type, cost);
				if (code != null)
				{
					return Fail(code);
				}
			}
			else if (!commit && left > 0)
			{
				return Fail("1506");
			}
			s.lv++;
			s.status = eSKILL_STATUS_TYPE.ABLE;
			s.mark_date = Now;
			return Ok(new ResponseSkillLvUpCommit { app_data = new AppDataSkillLvUpCommit { character_id = charId, costume_id = costumeId, target_type = target, skill_id = s.skill_id, skill_lv = s.lv, mark_time = s.mark_date, gold_qty = u.money.gold_qty, rcash_qty = u.money.rcash_qty } });
		}
		#endregion

		#region Runs
		/// <summary>
		/// An endless run: an owned costume, an open theme, the chosen run items used (meta_unlimit_instance_list).
		/// </summary>
		private Response UnlimitStart(UserRecord u, UnlimitStartReq req)
		{
			if (OwnedCostume(u, req.costume_id) == null)
			{
				return Fail("1413");
			}
			MTB_THEMA_MST theme = m_System.meta_thema_list.Find(p => p.theme_idx == req.theme_id);
			if (theme == null || theme.theme_open != 1)
			{
				return Fail("1000");
			}
			List<PacketReward_Item> used = new List<PacketReward_Item>();
			string code = UseItems(u, req.use_item_list, m_Unlimit.meta_unlimit_instance_list.Select(p => p.item_idx).ToList(), used);
			if (code != null)
			{
				return Fail(code);
			}
			u.revival_cnt = 0;
			return Ok(new ResponseUnlimitStart { app_data = new AppDataUnlimitStart { user_inven_list = used } });
		}

		/// <summary>
		/// Pays a revival at meta_revival_list[revivals so far] (1012 when none is left, 706 when short).
		/// </summary>
		private Response UnlimitRevival(UserRecord u, UnlimitRevivalReq req)
		{
			if (u.revival_cnt >= m_Unlimit.meta_revival_list.Count)
			{
				return Fail("1012");
			}
			MTB_REVIVAL_MST row = m_Unlimit.meta_revival_list[u.revival_cnt];
			string code = Pay(u, (eMONEY_TYPE)row.revival_pay_type, row.revival_pay_amount);
			if (code != null)
			{
				return Fail(code);
			}
			u.revival_cnt++;
			return Ok(new ResponseUnlimitRevival { app_data = new AppDataUnlimitRevival { rcash_qty = u.money.rcash_qty, revival_cnt = u.revival_cnt } });
		}

		/// <summary>
		/// The run's gold (capped at umode_max_gold) and shoes (umode_max_rshoes) as reported, gold, R-cash
		/// and league points of the completed challenges (times hell_plus_try_reward in hell mode), league points
		/// for the distance (one per 100 m times the league's correction), the league's bonus percents,
		/// the best distance and its ranking.
		/// </summary>
		private Response UnlimitResult(UserRecord u, UnlimitResultReq req)
		{
			bool hell = req.mode == eGAME_MODE.HELL_MODE;
			double factor = hell ? Game.hell_plus_try_reward : 1.0;
			long gold = Math.Min(Math.Max(req.get_gold, 0), Game.umode_max_gold);
			long rcash = Math.Min(Math.Max(req.get_rcash, 0), Game.umode_max_rcash);
			int shoes = Math.Min(Math.Max(req.get_rshoes, 0), Game.umode_max_rshoes);
			MTB_CORRECTION_MST correction = m_Unlimit.meta_correction_list.Find(p => p.reward_league == (int)u.league.league_type);
			long lp = (long)(Math.Max(req.distance, 0) / 100 * (correction == null ? 1.0 : correction.reward_league_val));
			foreach (int tryIdx in (req.complete_try_idx_list ?? new List<int>()).Distinct())
			{
				foreach (MTB_CHALLENGE_REWARD_MST reward in m_Unlimit.meta_challenge_reward_list.FindAll(p => p.try_idx == tryIdx))
				{
					if (reward.try_reward_type == eITEM_MAIN_CATE.GOLD)
					{
						gold += (int)(reward.try_reward_amount * factor);
					}
					else if (reward.try_reward_type == eITEM_MAIN_CATE.RCASH)
					{
						rcash += (int)(reward.try_reward_amount * factor);
					}
					else if (reward.try_reward_type == eITEM_MAIN_CATE.LPOINT)
					{
						lp += (int)(reward.try_reward_amount * factor);
					}
				}
			}

			bool best;
			if (hell)
			{
				best = req.distance > u.hell_distance;
				u.hell_distance = Math.Max(u.hell_distance, req.distance);
			}
			else
			{
				best = req.distance > u.best_distance;
				u.best_distance = Math.Max(u.best_distance, req.distance);
			}
			ItemResultResponse rewards = RunRewards(u, gold, rcash, lp, shoes);
			bool promoted = CheckPromotion(u);
			return Ok(new ResponseUnlimitResult
			{
				app_data = new AppDataUnlimitResult
				{
					best_distance = best,
					distance_ranking = RankOf(u, hell ? eRANK_TYPE.HELL : eRANK_TYPE.DISTANCE),
					reward_list = rewards,
					league = LeagueOf(u, promoted)
				}
			});
		}

		/// <summary>
		/// A mission run: an open mission, a deck of owned costumes, an open theme, mmode_1_rshoes shoes
		/// (1100 when short) and the chosen mission items. Answers two rivals near the user's league:
		/// other users first, then rivals from data/Rivals.json.
		/// </summary>
		private Response MissionStart(UserRecord u, MissionStartReq req)
		{
			MTB_MISSION_MST mission = m_Mission.meta_mission_list.Find(p => p.mission_idx == req.mission_id);
			MTB_THEMA_MST theme = m_System.meta_thema_list.Find(p => p.theme_idx == req.theme_id);
			if (mission == null || mission.mission_open_con < 0 || theme == null || theme.theme_open != 1)
			{
				return Fail("1000");
			}
			List<int> deck = req.deck_list ?? new List<int>();
			if (deck.Count == 0 || deck.Exists(c => OwnedCostume(u, c) == null))
			{
				return Fail("1411");
			}
			Refill(u);
			if (u.money.rshoes.cnt < Game.mmode_1_rshoes)
			{
				return Fail("1100");
			}
			List<PacketReward_Item> used = new List<PacketReward_Item>();
			string code = UseItems(u, req.use_item_list, m_Mission.meta_mission_instance_list.Select(p => p.item_idx).ToList(), used);
			if (code != null)
			{
				return Fail(code);
			}
			if (u.money.rshoes.cnt >= Game.rshoes_max_recovery)
			{
				u.money.rshoes.mark_time = Now;
			}
			u.money.rshoes.cnt -= Game.mmode_1_rshoes;

			int league = (int)u.league.league_type;
			List<Player> others = m_Users.Users.Where(p => p != u && p.deck.Count == 3).Cast<Player>().Concat(m_Rivals)
				.OrderBy(p => Math.Abs((int)p.league.league_type - league)).Take(2).ToList();
			List<MissionUser> rivals = others.Select(p => new MissionUser
			{
				league = p.league.league_type,
				nickname = p.nickname,
				country = p.country,
				user_id = p.user_id,
				deck_list = p.deck.Select(c => p is UserRecord ? DeckEntry((UserRecord)p, c) : DeckEntry((Rival)p, c)).ToList()
			}).ToList();
			return Ok(new ResponseMissionStart { app_data = new AppDataMissionStart { user_list = rivals, user_inven_list = used, rshoes = u.money.rshoes } });
		}

		/// <summary>
		/// The rewards of meta_mission_reward_list for the mission (mission_id is a mission_data_idx, or a
		/// mission_idx; rows with mission_data_idx 0 are for every mission), the user's league and the rank
		/// (mission_standing), capped at mmode_max_*, plus the league's bonus percents. Counts the wins,
		/// knock-outs and outs for the rankings, and credits the rival users' decks with their ranks.
		/// </summary>
		private Response MissionResult(UserRecord u, MissionResultReq req)
		{
			MTB_MISSION_DETAIL_MST detail = m_Mission.meta_mission_detail_list.Find(p => p.mission_data_idx == req.mission_id)
				?? m_Mission.meta_mission_detail_list.Find(p => p.mission_idx == req.mission_id);
			int dataIdx = detail == null ? -1 : detail.mission_data_idx;
			long gold = 0, rcash = 0, lp = 0;
			int shoes = 0;
			foreach (MTB_MISSION_REWARD_MST row in m_Mission.meta_mission_reward_list.FindAll(p => (p.mission_data_idx == dataIdx || p.mission_data_idx == 0)
				&& p.mission_reward_league == u.league.league_type && p.mission_standing == req.ranking))
			{
				switch (row.mission_reward_type)
				{
					case eITEM_MAIN_CATE.GOLD: gold += row.mission_reward_amount; break;
					case eITEM_MAIN_CATE.RCASH: rcash += row.mission_reward_amount; break;
					case eITEM_MAIN_CATE.RSHOES: shoes += row.mission_reward_amount; break;
					case eITEM_MAIN_CATE.LPOINT: lp += row.mission_reward_amount; break;
				}
			}
			gold = Math.Min(gold, Game.mmode_max_gold);
			rcash = Math.Min(rcash, Game.mmode_max_rcash);
			shoes = Math.Min(shoes, Game.mmode_max_rshoes);

			switch (req.ranking)
			{
				case 1: u.first_win_count++; break;
				case 2: u.second_win_count++; break;
				case 3: u.third_win_count++; break;
			}
			u.kill_count += req.out_list == null ? 0 : req.out_list.Count;
			u.die_count += req.out_count;
			foreach (NpcUser npc in req.npc_user_list ?? new List<NpcUser>())
			{
				CreditRival(m_Users.Find(npc.user_id), npc.rank);
			}

			ItemResultResponse rewards = RunRewards(u, gold, rcash, lp, shoes);
			bool promoted = CheckPromotion(u);
			return Ok(new ResponseMissionResult { app_data = new AppDataMissionResult { league = LeagueOf(u, promoted), reward_list = rewards } });
		}

		/// <summary>
		/// A user whose deck raced as a rival: the rank is counted, and npc_play_reward gold is owed for the
		/// first npc_play_limit races; Login pays it.
		/// </summary>
		private void CreditRival(UserRecord r, int rank)
		{
			if (r == null)
			{
				return;
			}
			PacketNpcReward n = r.npc_reward;
			n.play_count++;
			switch (rank)
			{
				case 1: n.play_first++; n.total_first++; break;
				case 2: n.play_second++; n.total_second++; break;
				case 3: n.play_third++; n.total_third++; break;
			}
			if (n.play_count <= Game.npc_play_limit)
			{
				n.gold_qty += Game.npc_play_reward;
			}
		}

		/// <summary>
		/// Adds a run's rewards with the league's bonus percents and answers them as the result windows read
		/// them: the amount added and the balance after.
		/// </summary>
		private ItemResultResponse RunRewards(UserRecord u, long gold, long rcash, long lp, int shoes)
		{
			MTB_LEAGUE_MST league = m_Contents.meta_league_list[(int)u.league.league_type];
			gold += gold * league.league_bonus_gold / 100;
			rcash += rcash * league.league_bonus_rcash / 100;
			lp += lp * league.league_bonus_lpoint / 100;

			ItemResultResponse r = new ItemResultResponse();
			u.money.gold_qty = Math.Min(u.money.gold_qty + gold, Game.gold_max);
			u.gold_total += gold;
			if (gold > 0)
			{
				r.gold_list.Add(new PacketReward_Gold { mainCate = eITEM_MAIN_CATE.GOLD, AddGold = (int)gold, CurrentGold = u.money.gold_qty });
			}
			u.money.rcash_qty = Math.Min(u.money.rcash_qty + rcash, Game.rcash_max);
			if (rcash > 0)
			{
				r.rcash_list.Add(new PacketReward_RCash { mainCate = eITEM_MAIN_CATE.RCASH, AddRCash = (int)rcash, CurrentRCash = u.money.rcash_qty });
			}
			if (lp > 0)
			{
				long before = u.league.league_point;
				u.league.league_point += lp;
				r.league_point_list.Add(new PacketReward_LPoint { mainCate = eITEM_MAIN_CATE.LPOINT, BeforeLP = (int)before, AfterLP = (int)u.league.league_point, GetLP = (int)lp });
			}
			if (shoes > 0)
			{
				u.money.rshoes.cnt = Math.Min(u.money.rshoes.cnt + shoes, Game.rshoes_max);
				r.stamina_list.Add(new PacketReward_Rshoes { mainCate = eITEM_MAIN_CATE.RSHOES, AddRshoes = shoes, CurrentRshoes = u.money.rshoes.cnt });
			}
			return r;
		}
		#endregion

		#region Store
		private MTB_PRODUCT_MST Product(int productIdx)
		{
			MTB_PRODUCT_MST p = m_Store.meta_product_list.Find(x => x.product_idx == productIdx);
			return p != null && p.product_buy_start <= Now && Now <= p.product_buy_end ? p : null;
		}

		/// <summary>
		/// A reserve code for a real-money product before the store is asked; /ReserveInAppNametag only for
		/// the name-tag product, /ReserveInApp for the others.
		/// </summary>
		private Response ReserveInApp(UserRecord u, ReserveInAppReq req, bool nametag)
		{
			MTB_PRODUCT_MST product = Product(req.product_idx);
			if (product == null)
			{
				return Fail("-707");
			}
			if (product.product_buy_type != (int)BH.ConstDefine.PRODUCT_BUYTYPE.INAPP || nametag != (product.product_kind == NametagKind))
			{
				return Fail("-708");
			}
			string code = Guid.NewGuid().ToString("N");
			u.reservations[code] = product.product_idx;
			return Ok(new ResponseReserveInApp { app_data = new TB_RESERVE_INAPP_CODE { user_id = u.user_id, product_idx = product.product_idx, reserve_code = code, platform_type = req.platform_type, reserve_date = Now } });
		}

		/// <summary>
		/// A real-money purchase needs this product's reserve code (-711) and the store's receipt: the
		/// signature and the purchase data (-920). The code is used up.
		/// </summary>
		private static string TakeReservation(UserRecord u, string code, int productIdx, string signature, string purchase)
		{
			int reserved;
			if (string.IsNullOrEmpty(code) || !u.reservations.TryGetValue(code, out reserved) || reserved != productIdx)
			{
				return "-711";
			}
			if (string.IsNullOrEmpty(signature) || string.IsNullOrEmpty(purchase))
			{
				return "-920";
			}
			u.reservations.Remove(code);
			return null;
		}

		/// <summary>
		/// Pays the product (gold, R-cash, or real money with a reservation and receipt) and gives it by
		/// product_kind: 0 gold, 1 R-cash, 2 shoes (item_value_1 of its item), 3 a costume pack of set_count
		/// draws, 5 set_count run items (up to item_have_max, 903).
		/// </summary>
		private Response BuyItemOnStore(UserRecord u, BuyItemOnStoreReq req)
		{
			MTB_PRODUCT_MST product = Product(req.product_idx);
			if (product == null)
			{
				return Fail("-707");
			}
			MTB_ITEM_MST item = m_Store.meta_item_data_list.Find(p => p.item_idx == product.item_idx);
			if (product.product_kind == NametagKind || item == null)
			{
				return Fail("-708");
			}
			int count = Math.Max(product.set_count, 1);
			if (product.product_kind == 5)
			{
				PacketReward_Item have = u.item_list.Find(p => p.item_id == item.item_idx);
				if ((have == null ? 0 : have.cnt) + count > Game.item_have_max)
				{
					return Fail("903");
				}
			}
			string code = product.product_buy_type == (int)BH.ConstDefine.PRODUCT_BUYTYPE.INAPP
				? TakeReservation(u, req.reserve_code, product.product_idx, req.google_signature_key, req.purchase_key)
				: Pay(u, (eMONEY_TYPE)product.product_buy_type, product.product_buy_amount);
			if (code != null)
			{
				return Fail(code);
			}

			BuyItemOnStoreResult res = new BuyItemOnStoreResult { addCharacter = new List<PacketCharacter>(), AddCostume = new List<AddCostumeInfo>() };
			switch (product.product_kind)
			{
				case 0: Give(u, (int)eITEM_MAIN_CATE.GOLD, 0, item.item_value_1, null); break;
				case 1: Give(u, (int)eITEM_MAIN_CATE.RCASH, 0, item.item_value_1, null); break;
				case 2: Give(u, (int)eITEM_MAIN_CATE.RSHOES, 0, item.item_value_1, null); break;
				case 3:
					List<MTB_COSTUME_MST> pool = m_Character.meta_costume_list.FindAll(p => p.cos_state == 1);
					for (int i = 0; i < count; i++)
					{
						int costume = pool[m_Random.Next(pool.Count)].costume_idx;
						PacketCharacter ch;
						int refund;
						GachaCostumeState state = GiveCostume(u, costume, out ch, out refund);
						res.AddCostume.Add(new AddCostumeInfo { AddCostumeIdx = costume, CostumeState = state, return_acount = refund });
						if (!res.addCharacter.Contains(ch))
						{
							res.addCharacter.Add(ch);
						}
					}
					break;
				case 5:
					AddItem(u, item.item_idx, count);
					res.addItem = new AddItemInfo { user_id = u.user_id, id = string.Empty, item_list = u.item_list.Select(p => new ItemListInfo { item_id = p.item_id, item_lv = p.lv, item_cnt = p.cnt }).ToList() };
					break;
			}
			res.gold = (int)u.money.gold_qty;
			res.rcash = (int)u.money.rcash_qty;
			res.rshoes = new RshoesInfo { count = u.money.rshoes.cnt, mark_date = u.money.rshoes.mark_time };
			return Ok(new ResponseBuyItemOnStore { app_data = res });
		}

		/// <summary>
		/// A watched ad (its trans_id is needed): a revival in the endless run, or else the active
		/// video-reward event of meta_event_list (event_type 1).
		/// </summary>
		private Response ADReward(UserRecord u, RequestADReward req)
		{
			if (string.IsNullOrEmpty(req.trans_id))
			{
				return Fail("-1001");
			}
			if (req.isRevive)
			{
				u.revival_cnt++;
				return Ok(new Response());
			}
			MTB_EVENT_MST ev = m_Contents.meta_event_list.Find(p => p.event_type == 1 && p.event_start_time <= Now && Now <= p.event_end_time);
			if (ev == null)
			{
				return Fail("-707");
			}
			Give(u, ev.event_goods_type, ev.event_goods_idx, ev.event_goods_amount, null);
			return Ok(new Response());
		}
		#endregion

		#region Rewards of the day and of the tutorials
		/// <summary>
		/// Once a day (2001): the meta_attend_list row at daily_count, which then moves on (back to 0
		/// after max_attend_cnt days).
		/// </summary>
		private Response DailyReward(UserRecord u, DailyRewardReq req)
		{
			if (u.daily_date.Date == Now.Date)
			{
				return Fail("2001");
			}
			MTB_ATTENDANCE_REWARD row = m_Contents.meta_attend_list[u.daily_check.daily_count % m_Contents.meta_attend_list.Count];
			Give(u, (int)row.attend_reward_type, row.attend_reward_idx, row.attend_reward_amount, null);
			u.daily_check.continue_count = u.daily_date.Date == Now.Date.AddDays(-1) ? u.daily_check.continue_count + 1 : 1;
			u.daily_check.daily_count = (u.daily_check.daily_count + 1) % Math.Min(Game.max_attend_cnt, m_Contents.meta_attend_list.Count);
			u.daily_date = Now;
			bool promoted = CheckPromotion(u);
			return Ok(new ResponseDailyReward
			{
				app_data = new AppDataDailyReward
				{
					daily_count = u.daily_check.daily_count,
					reward_item = new PacketReward_Attend { mainCate = row.attend_reward_type, item_idx = row.attend_reward_idx, value = row.attend_reward_amount },
					league = LeagueOf(u, promoted)
				}
			});
		}

		/// <summary>
		/// A tutorial or trainer reward, once each (2006), from meta_early_reward_detail_list. STAR, NAMETAG
		/// and SKILL raise the target costume (or the deck leader with target -1); CHARACTER gives a costume;
		/// ITEM gives items. The rewarded costume is first in the answered character's costume_list.
		/// </summary>
		private Response EarlyReward(UserRecord u, UserRewardReq req)
		{
			int type = (int)req.reward_type;
			List<MTB_EARLY_REWARD_DETAIL> details = m_Contents.meta_early_reward_detail_list.FindAll(p => p.s_reward_idx == type);
			if (details.Count == 0)
			{
				return Fail("2005");
			}
			if (RewardTaken(u.user_reward, type, false))
			{
				return Fail("2006");
			}
			AppDataUserReward a = new AppDataUserReward { reward_item = new List<PacketGItem>() };
			foreach (MTB_EARLY_REWARD_DETAIL d in details)
			{
				if (d.s_reward_type == eEARLY_REWARD_TYPE.ITEM)
				{
					AddItem(u, d.s_reward_target_idx, d.s_reward_amount);
					a.reward_item.Add(new PacketGItem { item_id = d.s_reward_target_idx, cnt = d.s_reward_amount });
					continue;
				}
				int costume = d.s_reward_target_idx >= 0 ? d.s_reward_target_idx : u.deck[0];
				PacketCharacter ch;
				int refund = 0;
				GachaCostumeState state = GachaCostumeState.GradeUp;
				if (d.s_reward_type == eEARLY_REWARD_TYPE.CHARACTER || d.s_reward_type == eEARLY_REWARD_TYPE.STAR || OwnedCostume(u, costume) == null)
				{
					state = GiveCostume(u, costume, out ch, out refund);
				}
				else
				{
					ch = Character(u, Costume(costume).cha_idx);
					if (d.s_reward_type == eEARLY_REWARD_TYPE.NAMETAG)
					{
						ch.nametag_grade = Math.Min(ch.nametag_grade + 1, Game.character_max_nametag_grade);
					}
					else if (ch.skill_list[0].skill_id >= 0)
					{
						ch.skill_list[0].lv = Math.Min(ch.skill_list[0].lv + 1, Game.skill_lv_up_max);
					}
				}
				if (state == GachaCostumeState.Refund)
				{
					a.reward_gold += refund;
				}
				a.reward_costume_status = (eGACHA_COSTUME_STATE)(int)state;
				a.reward_costume_info = new PacketCharacter
				{
					leader_type = ch.leader_type, character_id = ch.character_id, nametag_grade = ch.nametag_grade, equip_costume = ch.equip_costume,
					status = ch.status, enable_date = ch.enable_date, disable_date = ch.disable_date, skill_list = ch.skill_list,
					costume_list = ch.costume_list.OrderBy(p => p.costume_id == costume ? 0 : 1).ToList()
				};
			}
			RewardTaken(u.user_reward, type, true);
			return Ok(new ResponseUserReward { app_data = a });
		}

		/// <summary>
		/// The user_reward flag of an eEARLY_REWARD value, read or set.
		/// </summary>
		private static bool RewardTaken(PacketUserReward r, int type, bool set)
		{
			switch (type)
			{
				case 0: r.run_tutorial |= set; return r.run_tutorial;
				case 1: r.run_play |= set; return r.run_play;
				case 2: r.battle_tutorial |= set; return r.battle_tutorial;
				case 3: r.battle_play |= set; return r.battle_play;
				case 4: r.training_1 |= set; return r.training_1;
				case 5: r.training_2 |= set; return r.training_2;
				default: r.training_3 |= set; return r.training_3;
			}
		}
		#endregion
	}
}
