/*
 * Version data outside the Request hierarchy: Major, Minor and Build give the app version,
 * followed by seven separate meta_ ints.
 */
using System;

namespace GALBENO.PACKET
{

    public class VersionCheckReq
    {
        public VersionCheckReq()
        {

        }

        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }

        /// <summary>
        /// Each meta_ field is an independent int defaulting to 0, and nothing in this class
        /// compares or checks them.
        /// </summary>
        public Int32 meta_system { get; set; }
        public Int32 meta_character { get; set; }
        public Int32 meta_store { get; set; }
        public Int32 meta_unlimit { get; set; }
        public Int32 meta_mission { get; set; }
        public Int32 meta_skill { get; set; }
        public Int32 meta_contents { get; set; }
    }
}
