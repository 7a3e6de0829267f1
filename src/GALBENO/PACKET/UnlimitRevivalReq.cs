/*
 * A Request subclass with no fields of its own; it carries only what Request holds.
 */
namespace GALBENO.PACKET
{
    public class UnlimitRevivalReq : Request
	{
		public UnlimitRevivalReq(){
		
		}
	}
}
