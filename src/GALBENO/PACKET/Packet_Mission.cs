/*
 * Response packets for a mission run. The start payload lists the entrants with their decks, the
 * inventory items and the time-money balance; the result payload returns league data and the
 * reward list.
 */
namespace GALBENO.PACKET
{
    public class ResponseMissionStart : Response
    {
        public ResponseMissionStart(){}
        public AppDataMissionStart app_data { get; set; }
    }

    public class AppDataMissionStart
    {
        public AppDataMissionStart(){}
        public System.Collections.Generic.List<MissionUser> user_list { get; set; }
        public System.Collections.Generic.List<PacketReward_Item> user_inven_list { get; set; }
        public PacketTimeMoney rshoes { get; set; }
    }

    /// <summary>
    /// One mission entrant, identified by user_id and shown with nickname, country, league and deck
    /// list.
    /// </summary>
    public class MissionUser
    {
        public MissionUser(){}
        public eLEAGUE_TYPE league { get; set; }
        public string nickname { get; set; }
        public string country { get; set; }
        public string user_id { get; set; }
        public System.Collections.Generic.List<PacketDeck> deck_list { get; set; }
    }

    public class ResponseMissionResult : Response
    {
        public ResponseMissionResult(){}
        public AppDataMissionResult app_data { get; set; }
    }

    public class AppDataMissionResult
    {
        public AppDataMissionResult(){}
        public PacketLeague league { get; set; }
        public ItemResultResponse reward_list { get; set; }
    }
}
