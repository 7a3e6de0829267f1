/*
 * A Request subclass with no fields of its own, so it carries only what Request itself holds.
 */
namespace GALBENO.PACKET
{
    public class GetUserDataReq : Request
	{
		public GetUserDataReq(){
		
		}
	}
}
