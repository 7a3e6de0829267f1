/*
 * Describes a character given as a reward, adding to the shared PacketReward base its leader type,
 * name-tag grade, equipped costume, status, enable and disable dates, and its costume and skill
 * lists.
 */
namespace GALBENO.PACKET
{
    public class PacketReward_Character : PacketReward
    {
        public PacketReward_Character(){}
        /// <summary>
        /// eLEADER_TYPE
        /// </summary>
        public int leader_type { get; set; }
        public int character_id { get; set; }
        public int nametag_grade { get; set; }
        public int equip_costume { get; set; }
        public eCHARACTER_STATUS_TYPE status { get; set; }
        public System.DateTime enable_date { get; set; }
        public System.DateTime disable_date { get; set; }
        public System.Collections.Generic.List<PacketCostume> costume_list { get; set; }
        public System.Collections.Generic.List<PacketSkill> skill_list { get; set; }
    }
}
