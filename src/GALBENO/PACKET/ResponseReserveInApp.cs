using System;
namespace GALBENO.PACKET
{
    /// <summary>
    /// Reply to reserving an in-app purchase before paying through the platform store.
    /// </summary>
    public class ResponseReserveInApp : Response
    {
        public ResponseReserveInApp(){}
        public TB_RESERVE_INAPP_CODE app_data { get; set; }
    }

    /// <summary>
    /// Reservation row; the comments give the database column types and sizes.
    /// </summary>
    public class TB_RESERVE_INAPP_CODE
    {
        public TB_RESERVE_INAPP_CODE(){}
        public string user_id { get; set; } // varchar(36)
        public int product_idx { get; set; } // int(11)
        /// <summary>
        /// Reserve code ties the platform receipt back to this reservation.
        /// </summary>
        public string reserve_code { get; set; } // varchar(36)
        /// <summary>
        /// 플랫폼 타입 (0: 구글, 1: 애플스토어, 2: 원스토어, 3: 갤럭시스토어)
        /// </summary>
        public ePLATFORM_TYPE platform_type { get; set; } // int(11)
        public System.DateTime reserve_date { get; set; } // datetime
    }
}
