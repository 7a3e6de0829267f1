/*
 * A Request subclass that holds one costume id; the empty constructor sets nothing, so costume_id
 * stays 0 until assigned.
 */
using System;

namespace GALBENO.PACKET
{

    public class CostumeBuyReq : Request
    {
        public CostumeBuyReq()
        {

        }

        public Int32 costume_id { get; set; }
    }
}
