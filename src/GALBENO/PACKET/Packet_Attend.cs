/*
 * Attendance data: DailyCount pairs a daily reset type with a count, while AttendInfo holds the
 * is_check flag plus daily and continue counts.
 */
namespace GALBENO.PACKET
{
    public class DailyCount
    {
        public DailyCount(){}
        /// <summary>
        /// eACT_DAILY_RESET_TYPE
        /// </summary>
        public eACT_DAILY_RESET_TYPE type { get; set; }
        public int cnt { get; set; }
    }

    public class AttendInfo
    {
        public AttendInfo(){}
        public bool is_check { get; set; }
        public int daily_count { get; set; }
        public int continue_count { get; set; }
    }
}
