/*
 * A Request subclass holding only a deck list, which starts null until assigned.
 */
using System.Collections.Generic;

namespace GALBENO.PACKET
{
    public class SetDeckReq : Request
	{
		public SetDeckReq(){
		
		}

		public List<int> deck_list { get; set; }
	}
}
