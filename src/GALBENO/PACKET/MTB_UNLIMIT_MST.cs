/*
 * Defines three plain holders, each led by an int version. The first is a correction entry with a
 * double reward_league_val. The second is a revival entry with count and pay fields. The third is
 * an instance entry pairing u_instance_idx with item_idx.
 */
namespace GALBENO.PACKET
{
    public class MTB_CORRECTION_MST
    {
        public MTB_CORRECTION_MST() {}
        
        public int version {get;set;}
        public int reward_league_idx {get;set;}
        public int reward_league {get;set;}
        public double reward_league_val {get;set;}
    }

    public class MTB_REVIVAL_MST
    {
        public MTB_REVIVAL_MST() { }
        
        public int version {get;set;}
        public int revival_idx {get;set;}
        public int revival_cnt {get;set;}
        public int revival_pay_type {get;set;}
        public int revival_pay_amount {get;set;}
    }

    public class MTB_UNLIMIT_INSTANCE_MST
    {
        public MTB_UNLIMIT_INSTANCE_MST() { }
        
        public int version {get;set;}
        public int u_instance_idx {get;set;}
        public int item_idx {get;set;}
    }
}
