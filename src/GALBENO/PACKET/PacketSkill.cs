/*
 * One skill entry with its id, level, status type and mark date.
 */
namespace GALBENO.PACKET
{
    public class PacketSkill
    {
        public PacketSkill(){}
        public int skill_id { get; set; }
        public int lv { get; set; }
        public eSKILL_STATUS_TYPE status { get; set; }
        public System.DateTime mark_date { get; set; }
    }
}
