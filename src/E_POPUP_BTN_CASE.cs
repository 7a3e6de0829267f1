/// <summary>
/// The button layouts of MsgPopupWindow.Open's type: TWO shows confirm and cancel.
/// </summary>
public enum E_POPUP_BTN_CASE
{
	TWO = 2
}
