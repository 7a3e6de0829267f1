/*
 * A Request subclass with the skill level field set; char_id is written as int, which is the same
 * type as the Int32 used for the other fields.
 */
using System;

namespace GALBENO.PACKET
{

    public class SkillLvUpReq : Request
    {
        public SkillLvUpReq()
        {

        }

        public int char_id { get; set; }
        public Int32 costume_id { get; set; }
        public eSKILL_TARGET_TYPE target_type { get; set; }
        public Int32 skill_id { get; set; }
        public Int32 skill_lv { get; set; }
    }
}
