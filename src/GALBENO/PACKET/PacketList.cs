/*
 * Plain data shapes for client–server packets: each Response subclass keeps the shared
 * response_code and adds one app_data payload, while Request carries a user_id and auth_token
 * pair. The login and user-data payloads nest deeper objects such as league standing, NPC reward
 * tallies, money, characters, costumes, decks and items. PacketReward is the base for per-currency
 * reward records, and its mainCate field tags the kind. Every class has only a parameterless
 * constructor and settable members, so an instance starts empty and is filled member by member.
 * Unset lists stay null, ints zero, bools false and DateTimes DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace GALBENO.PACKET
{
    /// <summary>
    /// Error body with a numeric code and text. It does not derive from Response, so it has no
    /// response_code.
    /// </summary>
    public class APIError
    {
        public APIError() { }
        public int errorcode { get; set; }
        public string description { get; set; }
    }

    /// <summary>
    /// Base of every ResponseX type in this file. Each subclass adds only app_data, so
    /// response_code is the one member they all share.
    /// </summary>
    public class Response
    {
        public Response() { }
        /// <summary>
        /// Held as a string, not an int, so any check against it is a text comparison, and it reads
        /// null when the packet lacked it.
        /// </summary>
        public string response_code { get; set; }
    }

    /// <summary>
    /// No class in this file derives from Request. Its auth_token has the same string form as the
    /// auth_token in AppDataLogin and ResponseUser.
    /// </summary>
    public class Request
    {
        public Request() { }
        public string user_id { get; set; }
        public string auth_token { get; set; }
    }

    public class ResponseVersionCheck : Response
    {
        public ResponseVersionCheck() { }
        public AppDataVersionCheck app_data { get; set; }
    }

    /// <summary>
    /// Version-check payload: a start/end DateTime window, one int per meta_ section and a
    /// dev_server string. MetaData keeps a field for each of these seven section names, plus an
    /// item section that has no meta_ int here.
    /// </summary>
    public class AppDataVersionCheck
    {
        public AppDataVersionCheck() { }
        /// <summary>
        /// DateTime is a value type, so if it is never set it reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime start_date { get; set; }
        public DateTime end_date { get; set; }
        public int meta_system { get; set; }
        public int meta_character{ get; set; }
        public int meta_store { get; set; }
        public int meta_unlimit { get; set; }
        public int meta_mission { get; set; }
        public int meta_skill { get; set; }
        public int meta_contents { get; set; }
        public string dev_server { get; set; }
    }

    public class ResponseRegister : Response
    {
        public ResponseRegister() { }
        public RegisterAppData app_data { get; set; }
    }

    public class RegisterAppData
    {
        public RegisterAppData() { }
        public string user_id { get; set; }
        public string password { get; set; }
        public string country { get; set; }
    }

    public class ResponseLogin : Response
    {
        public ResponseLogin() { }
        public AppDataLogin app_data { get; set; }
    }

    /// <summary>
    /// Login payload combining the session auth_token with league standing, two ranking ints and
    /// the NPC reward tally.
    /// </summary>
    public class AppDataLogin
    {
        public AppDataLogin() { }

        public string auth_token { get; set; }

        public PacketLeague league { get; set; }

        public int distance_ranking { get; set; }

        public int hell_ranking { get; set; }

        public PacketNpcReward npc_reward { get; set; }
    }

    public class PacketNpcReward
    {
        public PacketNpcReward()
        {
        }

        public int play_count { get; set; }
        public int total_first { get; set; }
        public int total_second { get; set; }
        public int total_third { get; set; }
        public int play_first { get; set; }
        public int play_second { get; set; }
        public int play_third { get; set; }
        public int gold_qty { get; set; }
        public int league_point { get; set; }
        public int rcash_qty { get; set; }
    }

    public class ResponseGetUserData : Response
    {
        public ResponseGetUserData() { }
        public AppDataUser app_data { get; set; }
    }

    /// <summary>
    /// Extra wrapper level: reaching the user record takes ResponseGetUserData.app_data.user, and
    /// either step is null if the payload lacked it.
    /// </summary>
    public class AppDataUser
    {
        public AppDataUser() { }
        public ResponseUser user { get; set; }
    }

    /// <summary>
    /// Full user snapshot holding money, characters, items, decks, daily counts, attendance, reward
    /// flags and a server_time stamp. The list members are null, not empty, when unset, so check
    /// them before iterating.
    /// </summary>
    public class ResponseUser
    {
        public ResponseUser() { }
        public string account_id { get; set; }
        public string nickname { get; set; }
        public PacketUserMoney money { get; set; }
        public List<PacketCharacter> character_list { get; set; }
        public List<PacketReward_Item> item_list { get; set; }
        public List<PacketDeck> user_deck_list { get; set; }
        public List<DailyCount> daily_list { get; set; }
        public AttendInfo daily_check { get; set; }        
        public string auth_token { get; set; }
        public DateTime server_time { get; set; }
        public PacketUserReward user_reward { get; set; }
    }

    /// <summary>
    /// No constructor is declared, so the default one leaves all seven flags false.
    /// </summary>
    public class PacketUserReward
    {
        public bool run_tutorial { get; set; }
        public bool run_play { get; set; }
        public bool battle_tutorial { get; set; }
        public bool battle_play { get; set; }
        public bool training_1 { get; set; }
        public bool training_2 { get; set; }
        public bool training_3 { get; set; }
    }

    /// <summary>
    /// leader_type is kept as a raw int, while status uses eCHARACTER_STATUS_TYPE directly.
    /// costume_list and skill_list nest per-costume and per-skill data.
    /// </summary>
    public class PacketCharacter
    {
        public PacketCharacter() { }
        public int leader_type { get; set; }    // eLEADER_TYPE
        public int character_id { get; set; }
        public int nametag_grade { get; set; }
        public int equip_costume { get; set; }
        public eCHARACTER_STATUS_TYPE status { get; set; }
        public DateTime enable_date { get; set; }
        public DateTime disable_date { get; set; }
        public List<PacketCostume> costume_list { get; set; }
        public List<PacketSkill> skill_list { get; set; }

    }

    public class AddCostumeInfo
    {
        public AddCostumeInfo() { }

        public int AddCostumeIdx { get; set; }
        public GachaCostumeState CostumeState { get; set; }
        public int return_acount { get; set; }
    }

    /// <summary>
    /// Carries the same status and enable/disable date trio as PacketCharacter, plus star_grade and
    /// its own skill_list.
    /// </summary>
    public class PacketCostume
    {
        public PacketCostume() { }
        public int   costume_id     { get; set; }
        public int   star_grade     { get; set; }
        public List<PacketSkill> skill_list { get; set; }
        public eCHARACTER_STATUS_TYPE status { get; set; }
        public DateTime enable_date { get; set; }
        public DateTime disable_date { get; set; }
    }

    /// <summary>
    /// Holds its own int values for costume, star and nametag. Nothing in this file links a deck
    /// entry to the matching PacketCostume.
    /// </summary>
    public class PacketDeck
    {
        public PacketDeck() { }
        public int costume_id { get; set; }
        public int star_grade { get; set; }
        public int nametag_grade { get; set; }
        public List<PacketSkill> skill_list { get; set; }
    }

    /// <summary>
    /// Used for item_list entries. Because it derives from PacketReward, it also carries mainCate,
    /// which stays NONE unless something sets it.
    /// </summary>
    public class PacketReward_Item : PacketReward
    {
        public PacketReward_Item () { }
                
        public eITEM_SUB_CATE   sub_cate    { get; set; }
        public int              item_id     { get; set; }
        public int              cnt         { get; set; }
        public int              lv          { get; set; }
    }

    /// <summary>
    /// league_point is long here, while PacketReward_LPoint keeps points as int, so moving a value
    /// from here to there needs an explicit cast.
    /// </summary>
    public class PacketLeague
    {
        public eLEAGUE_TYPE league_type { get; set; }
        public eLEAGUE_PROMOTION_TYPE promotion_type { get; set; }
        public long league_point { get; set; }
        public int promotion_win_cnt { get; set; }
        public int ranking { get; set; }
    }


    /// <summary>
    /// Abstract, so only subclasses can be built. mainCate is a public field, not a property, and
    /// every instance starts it at eITEM_MAIN_CATE.NONE.
    /// </summary>
    public abstract class PacketReward
    {
        protected PacketReward() { }
        public eITEM_MAIN_CATE mainCate = eITEM_MAIN_CATE.NONE;
    }

    /// <summary>
    /// The balance is long and the change is int, so adding AddGold to CurrentGold widens the
    /// result to long.
    /// </summary>
    public class PacketReward_Gold : PacketReward
    {
        public PacketReward_Gold () { }
        public long CurrentGold { get; set; }    // 현재 보유 재화
        public int AddGold { get; set; }    // 가감 재화
    }

    public class PacketReward_RCash : PacketReward
    {
        public PacketReward_RCash() { }
        public long CurrentRCash { get; set; }    // 현재 보유 재화
        public int AddRCash { get; set; }    // 가감 재화
    }

    /// <summary>
    /// Same balance/change layout as the gold and RCash rewards, with the balance named CurrentGem
    /// and the change named AddRShoes.
    /// </summary>
    public class PacketReward_Shoes : PacketReward
    {
        public PacketReward_Shoes() { }
        public long CurrentGem { get; set; }    // 현재 보유 재화
        public int AddRShoes { get; set; }    // 가감 재화
    }

    /// <summary>
    /// BeforeLP, GetLP and AfterLP are three separate ints. Nothing here derives one from the
    /// others, so all three must be set.
    /// </summary>
    public class PacketReward_LPoint : PacketReward
    {
        public PacketReward_LPoint() { }
        public int AfterLP { get; set; }    // 현재 보유 재화
        public int BeforeLP { get; set; }
        public int GetLP { get; set; }    // 가감 재화
    }
}
