/*
 * Its fields match SkillLvUpCommitReq one for one, but the classes are separate, so a field added
 * to one skill level request does not appear in the others.
 */
using System;

namespace GALBENO.PACKET
{
    public class SkillLvUpCompleteReq : Request
    {
        public SkillLvUpCompleteReq()
        {

        }

        public Int32 char_id { get; set; }
        public Int32 costume_id { get; set; }
        public eSKILL_TARGET_TYPE target_type { get; set; }
        public Int32 skill_id { get; set; }
        public Int32 skill_lv { get; set; }
    }
}
