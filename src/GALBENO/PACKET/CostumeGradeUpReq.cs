/*
 * A Request subclass that pairs a costume id with a grade; both ints default to 0 because nothing
 * sets them.
 */
using System;

namespace GALBENO.PACKET
{

    public class CostumeGradeUpReq : Request
    {
        public CostumeGradeUpReq()
        {

        }

        public Int32 costume_id { get; set; }
        public Int32 costume_grade { get; set; }
    }
}
