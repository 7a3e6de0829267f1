/*
 * Holds one event entry of int fields plus start and end DateTime values, which read DateTime's
 * default value until assigned.
 */
using System;

namespace GALBENO.PACKET
{
    public class MTB_EVENT_MST 
    {
        public MTB_EVENT_MST() { }
        
        public int event_idx {get;set;}
        public int event_period_type {get;set;}
        public int event_type {get;set;}
        public int event_goods_type {get;set;}
        public int event_goods_idx {get;set;}
        public int event_goods_amount {get;set;}
        public DateTime event_start_time {get;set;}
        public DateTime event_end_time {get;set;}
    }
}
