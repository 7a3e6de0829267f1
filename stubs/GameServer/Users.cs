// Stand-in for the game's server: the players it knows, kept in users.json in its data folder.
using System;
using System.Collections.Generic;
using System.IO;
using GALBENO.PACKET;
using Newtonsoft.Json;

namespace GameServer
{
	/// <summary>
	/// What the rankings and the matching read of a player, registered user or rival from data/Rivals.json.
	/// </summary>
	public class Player
	{
		public string user_id;
		public string nickname;
		public string country;
		public PacketLeague league = new PacketLeague();
		public List<int> deck = new List<int>();	// costume ids
		public long best_distance;
		public long hell_distance;
		public long gold_total;
		public int kill_count;
		public int die_count;
		public int first_win_count;
		public int second_win_count;
		public int third_win_count;
	}

	/// <summary>
	/// A rival that fills the races and the rankings when there are few registered users.
	/// </summary>
	public class Rival : Player
	{
		public int star_grade;
		public int nametag_grade;
	}

	/// <summary>
	/// A registered user with everything the server keeps of them.
	/// </summary>
	public class UserRecord : Player
	{
		public string password;
		public string auth_token;
		public string device_id;
		public string push_key;
		public ePLATFORM_TYPE platform_type;
		public string platform_id;
		public DateTime signup_date;
		public DateTime login_date;
		public DateTime daily_date;
		public PacketUserMoney money;
		public List<PacketCharacter> character_list = new List<PacketCharacter>();
		public List<PacketReward_Item> item_list = new List<PacketReward_Item>();
		public AttendInfo daily_check = new AttendInfo();
		public PacketUserReward user_reward = new PacketUserReward();
		public PacketNpcReward npc_reward = new PacketNpcReward();
		public List<MailList> mails = new List<MailList>();
		public long mail_seq;
		public List<Achievement_Info> achievements = new List<Achievement_Info>();
		public Dictionary<string, int> reservations = new Dictionary<string, int>();	// reserve code -> product_idx
		public int revival_cnt;
		public List<int> tutorials = new List<int>();
		public int pause_count;
		public int loading_bug_count;
		public List<string> bug_reports = new List<string>();
	}

	public class UserStore
	{
		private string m_Path;

		public List<UserRecord> Users = new List<UserRecord>();

		public UserStore(string path)
		{
			m_Path = Path.GetFullPath(path);
			if (File.Exists(m_Path))
			{
				Users = JsonConvert.DeserializeObject<List<UserRecord>>(File.ReadAllText(m_Path)) ?? new List<UserRecord>();
			}
		}

		public UserRecord Find(string userId)
		{
			return Users.Find(p => p.user_id == userId);
		}

		public void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(m_Path));
			File.WriteAllText(m_Path, JsonConvert.SerializeObject(Users, Formatting.Indented));
		}
	}
}
