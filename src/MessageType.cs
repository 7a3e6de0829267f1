/// <summary>
/// MsgPopupWindow's Type argument by what it shows: NONE the confirm button alone, RCASH confirm and
/// cancel relabelled (type 3 of MsgPopupWindow.TypeInit).
/// </summary>
public static class MessageType
{
	public const int NONE = 0;
	public const int RCASH = 3;
}
