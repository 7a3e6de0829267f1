/*
 * Defines five plain holders with no logic. MTB_GEM_STORE describes a product. The gold, two
 * stamina and skillpoint holders each start with an int buy_cnt, followed by cost and received
 * amounts.
 */
using Ionic.Zip;


namespace GALBENO.PACKET
{
    public class MTB_GEM_STORE
    {
        public MTB_GEM_STORE() { }
        
        public int product_id {get;set;}
        public eITEM_MAIN_CATE main_cate {get;set;}
        public int value {get;set;}
        public int buy_price {get;set;}
        public eLABEL_TYPE label_type {get;set;}
        public int first_buy_bonus {get;set;}
    }

    /// <summary>
    /// jakpot_con1 to jakpot_con3 are three separate ints, and this holder does not use them to
    /// compute recv_gold or add_seed.
    /// </summary>
    public class MTB_GOLD_STORE
    {
        public MTB_GOLD_STORE() { }

        
        public int buy_cnt {get;set;}
        public int need_gem {get;set;}
        public int recv_gold {get;set;}
        public int add_seed {get;set;}
        
        public int jakpot_con1 {get;set;}
        public int jakpot_con2 {get;set;}
        public int jakpot_con3 {get;set;}
    }

    public class MTB_N_STAMINA_STORE
    {
        public MTB_N_STAMINA_STORE() { }
        
        public int buy_cnt {get;set;}
        public int need_gem {get;set;}
        public int recv_stamina {get;set;}
    }

    /// <summary>
    /// Holds three parallel triples of money type, cost and stamina, suffixed _1 to _3. They are
    /// separate properties rather than an array, so a caller picks one by its suffix.
    /// </summary>
    public class MTB_V_STAMINA_STORE
    {
        public MTB_V_STAMINA_STORE() { }
        
        public int buy_cnt {get;set;}
        
        public eMONEY_TYPE money_type_1 {get;set;}
        public int need_money_1 {get;set;}
        public int recv_stamina_1 {get;set;}

        public eMONEY_TYPE money_type_2 {get;set;}
        public int need_money_2 {get;set;}
        public int recv_stamina_2 {get;set;}
        
        public eMONEY_TYPE money_type_3 {get;set;}
        public int need_money_3 {get;set;}
        public int recv_stamina_3 {get;set;}
    }

    public class MTB_SKILLPOINT_STORE
    {
        public MTB_SKILLPOINT_STORE() { }
        
        public int buy_cnt {get;set;}
        public int need_gem {get;set;}
        public int recv_skillpoint {get;set;}
    }
}
