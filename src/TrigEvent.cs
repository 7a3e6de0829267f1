/// <summary>
/// Holds the two event ids that TriggerCheck passes to TriggerEvent.
/// </summary>
public class TrigEvent {
	public TrigEvent () {}

	public const string TRIGGER 	= "TRIGGER";
	public const string TRIGGERNPC 	= "TRIGGERNPC";

	}
