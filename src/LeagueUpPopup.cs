using UnityEngine;

public class LeagueUpPopup : MonoBehaviour
{
    
    public UILabel _lbl_Message;

    /// <summary>
    /// Clears the message text each time the popup is enabled.
    /// </summary>
    private void OnEnable()
    {
        _lbl_Message.text = string.Empty;
    }
}
