/*
 * Response packets for character upgrades: setting the deck, raising a name-tag grade, raising a
 * costume grade, and the steps of a skill level-up. Each upgrade payload identifies what was
 * changed and carries the gold and paid-cash balances as changed by the purchase. The skill
 * level-up runs as three responses; the commit and complete steps share one payload type.
 */
namespace GALBENO.PACKET
{
    /// <summary>
    /// Confirms a deck change and adds nothing to the fields of Response.
    /// </summary>
    public class ResponseSetDeck : Response
    {
        public ResponseSetDeck(){}
    }

    public class ResponseNameTagGradeUp : Response
    {
        public ResponseNameTagGradeUp(){}
        public AppDataNameTagGradeUp app_data { get; set; }
    }

    /// <summary>
    /// Identifies the character and the grade value its name tag now holds.
    /// </summary>
    public class AppDataNameTagGradeUp
    {
        public AppDataNameTagGradeUp(){}
        public int character_id { get; set; }
        public int grade { get; set; }
        /// <summary>
        /// 구매시 변경된 재화값
        /// </summary>
        public long gold_qty { get; set; }
        public long rcash_qty { get; set; }
    }

    public class ResponseCostumeGradeUp : Response
    {
        public ResponseCostumeGradeUp(){}
        public AppDataCostumeGradeUp app_data { get; set; }
    }

    /// <summary>
    /// Costume grade-ups are keyed by both character_id and costume_id, because a costume is
    /// addressed within its character.
    /// </summary>
    public class AppDataCostumeGradeUp
    {
        public AppDataCostumeGradeUp(){}
        public int character_id { get; set; }
        public int costume_id { get; set; }
        public int grade { get; set; }
        /// <summary>
        /// 구매시 변경된 재화값
        /// </summary>
        public long gold_qty { get; set; }
        public long rcash_qty { get; set; }
    }

    public class ResponseSkillLvUp : Response
    {
        public ResponseSkillLvUp(){}
        public AppDataSkillLvUp app_data { get; set; }
    }

    /// <summary>
    /// Payload of the first skill level-up step: it names the character, costume, target type and
    /// skill, and gives a mark_time, but it has no level field.
    /// </summary>
    public class AppDataSkillLvUp
    {
        public AppDataSkillLvUp(){}
        public int character_id { get; set; }
        public int costume_id { get; set; }
        /// <summary>
        /// eSKILL_TARGET_TYPE
        /// </summary>
        public eSKILL_TARGET_TYPE target_type { get; set; }
        public int skill_id { get; set; }
        public System.DateTime mark_time { get; set; }
        /// <summary>
        /// 구매시 변경된 재화값
        /// </summary>
        public long gold_qty { get; set; }
        public long rcash_qty { get; set; }

    }

    /// <summary>
    /// Commit and complete both wrap AppDataSkillLvUpCommit, so any field added to that class shows
    /// up in both responses.
    /// </summary>
    public class ResponseSkillLvUpCommit : Response
    {
        public ResponseSkillLvUpCommit(){}
        public AppDataSkillLvUpCommit app_data { get; set; }
    }

    public class ResponseSkillLvUpComplete : Response
    {
        public ResponseSkillLvUpComplete(){}
        public AppDataSkillLvUpCommit app_data { get; set; }
    }

    /// <summary>
    /// Carries the same identifying fields as AppDataSkillLvUp and adds skill_lv.
    /// </summary>
    public class AppDataSkillLvUpCommit
    {
        public AppDataSkillLvUpCommit(){}
        public int character_id { get; set; }
        public int costume_id { get; set; }
        /// <summary>
        /// eSKILL_TARGET_TYPE
        /// </summary>
        public eSKILL_TARGET_TYPE target_type { get; set; }
        public int skill_id { get; set; }
        public int skill_lv { get; set; }
        public System.DateTime mark_time { get; set; }
        /// <summary>
        /// 구매시 변경된 재화값
        /// </summary>
        public long gold_qty { get; set; }
        public long rcash_qty { get; set; }
        
    }   
}
