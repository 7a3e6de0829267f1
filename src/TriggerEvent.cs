/// <summary>
/// Singleton on ObjectEventDispatcher. All three methods pass id and message to dispatch unchanged,
/// so only the event id tells player and NPC listeners apart.
/// </summary>
public class TriggerEvent : ObjectEventDispatcher
{
    private TriggerEvent() { }
    private static TriggerEvent instance = new TriggerEvent();
    public static TriggerEvent Instance { get { return instance; } }

    public void TriggerEventFire(string id, object message)
    {
        dispatch(id, message);
    }

    public void TriggerEventFirePC(string id, object message)
    {
        dispatch(id, message);
    }

    public void TriggerEventFireNPC(string id, object message)
    {
        dispatch(id, message);
    }
}
