/// <summary>
/// Which of the lobby's three character spots is in front; the values are the carousel's steps
/// (MainBGMgr reads -1 as Left and 1 as Right).
/// </summary>
public enum CenterState
{
	Left = -1,
	Center = 0,
	Right = 1,
}
