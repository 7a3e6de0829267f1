/*
 * A Request subclass with the same five fields as SkillLvUpReq and SkillLvUpCompleteReq;
 * target_type is an enum, and the others are ints defaulting to 0.
 */
using System;

namespace GALBENO.PACKET
{
    public class SkillLvUpCommitReq : Request
    {
        public SkillLvUpCommitReq()
        {

        }

        public Int32 char_id { get; set; }
        public Int32 costume_id { get; set; }
        public eSKILL_TARGET_TYPE target_type { get; set; }
        public Int32 skill_id { get; set; }
        public Int32 skill_lv { get; set; }
    }
}
