/*
 * Defines MTB_AI_MST, whose SetData copies its three level values into a list, and
 * MTB_TRAINING_MST, a plain holder of ints.
 */
using System.Collections.Generic;


using Ionic.Zip;



namespace GALBENO.PACKET
{
    public class MTB_AI_MST
    {
        public MTB_AI_MST() {
        }
        
        public eLEAGUE_TYPE league_idx {get;set;}

        public double level1 {get;set;}
        public double level2 {get;set;}
        public double level3 {get;set;}
        
        /// <summary>
        /// Empty at construction, and only SetData fills it, so it stays empty until that call.
        /// </summary>
        public List<double> levels = new List<double>();

        /// <summary>
        /// Appends level1, level2 and level3 in that order, so levels[0] is level1. A second call
        /// appends them again and leaves six entries.
        /// </summary>
        public void SetData()
        {
            levels.Add(level1);
            levels.Add(level2);
            levels.Add(level3);
        }
    }
    
    public class MTB_TRAINING_MST
    {
        public MTB_TRAINING_MST() { }
        
        public int training_idx {get;set;}
        public int training_stack {get;set;}
        
        public int training_name_pack_v {get;set;}
        public int training_explain_pack_v {get;set;}
        public int training_clear {get;set;}
    }
}
