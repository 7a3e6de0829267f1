/*
 * Holds a character entry as ten int properties with no logic, and the empty constructor leaves
 * every property at 0 until assigned.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
    public class MTB_CHAR_MST 
    {
        public MTB_CHAR_MST() {}

        public int version {get;set;}
        public int character_idx {get;set;}
        public int cha_name_pack_v {get;set;}
        public int cha_view {get;set;}
        public int cha_status {get;set;}

        public int cha_able_league {get;set;}
        public int cha_base_tag {get;set;}
        public int cha_skill_1 {get;set;}
        public int cha_skill_2 {get;set;}
        public int cha_base_costume_idx {get;set;}
    }
}
