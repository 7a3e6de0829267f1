/*
 * One shared instance forwards network responses, with or without a payload, to the inherited
 * dispatch under an event id.
 */
namespace TELDELIX
{
	public class NetworkEvent : ObjectEventDispatcher
	{
		private NetworkEvent(){}
		private static NetworkEvent instance = new NetworkEvent();
		
		public static NetworkEvent Instance {
			get{
				return instance;
			}
		}
		
		public void ResponseEvent(string id, object message){
			dispatch(id, message);	
		}
		
		public void ResponseEvent(string id){
			dispatch(id);	
		}
		
	}
}
