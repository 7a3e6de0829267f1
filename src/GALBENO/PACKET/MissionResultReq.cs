/*
 * MissionResultReq is a Request subclass that describes a finished mission, and it nests a list of
 * OutCharacter entries, each holding three ints. The empty constructors set nothing, so every list
 * starts null and a caller must create it before adding items.
 */
using System;
using System.Collections.Generic;

namespace GALBENO.PACKET
{

    public class MissionResultReq : Request
    {
        public MissionResultReq()
        {

        }

        public Int32 ranking { get; set; }
        public Int32 mission_id { get; set; }
        public Int32 out_count { get; set; }
        public Int32 theme_id { get; set; }
        public Int32 play_time { get; set; }
        /// <summary>
        /// deck_list holds plain ints, while out_list and npc_user_list hold objects.
        /// </summary>
        public List<Int32> deck_list { get; set; }
        public List<OutCharacter> out_list { get; set; }
        public List<NpcUser> npc_user_list { get; set; }
        public eGAME_MODE mode { get; set; }
        public bool auto { get; set; }
    }

    public class OutCharacter
    {
        public OutCharacter()
        {

        }

        public Int32 league { get; set; }
        public Int32 star_grade { get; set; }
        public Int32 nametag_grade { get; set; }
    }
}
