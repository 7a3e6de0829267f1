/*
 * Drives a modal message popup with a Confirm button and a Cancel button. Awake stores the first
 * instance in a static field, sets the two Confirm positions and hides the object. Each Open
 * variant moves the popup into place, activates it, sets the text, and binds each button so that a
 * click closes the popup and then runs the caller's action. TypeInit chooses between the
 * one-button and two-button layouts. Close marks the popup closed, moves it aside and deactivates
 * it.
 */
using System;
using System.Text;
using UnityEngine;

public class MsgPopupWindow : MonoBehaviour
{
   
    /// <summary>
    /// Holds the first popup to run Awake; later instances leave it unchanged.
    /// </summary>
    public static MsgPopupWindow instance;

    public UIEventTrigger ConfirmBtn;
    public UIEventTrigger CancelBtn;
    public UILabel MSG;
    /// <summary>
    /// Set in Awake: ConfirmPosition shifts Confirm to the right when Cancel is visible, and
    /// ConfirmPositionZero centers it when Cancel is hidden.
    /// </summary>
    [HideInInspector]
    public Vector3 ConfirmPosition;
    [HideInInspector]
    public Vector3 ConfirmPositionZero;
    [HideInInspector]
    public bool isOpen = false;
    public string MSGStringSet
    {
        set
        {
            MSG.text = value;
        }
    }
    public void Awake()
    {
        if (instance == null)
            instance = this;
        ConfirmPosition = new Vector3(150, -40, 0);
        ConfirmPositionZero = new Vector3(0, -40, 0);
        gameObject.SetActive(false);
    }
    public void Open(Action ConfirmAction, Action CancelAction, string MSG = null, int Type = 0)
    {
        // Moves the popup back to the origin at z -1000 from the x -2000 spot that Close leaves it
        // in.
        gameObject.transform.localPosition = new Vector3(0,0,-1000);
        gameObject.SetActive(true);
        isOpen = true;
        MSGStringSet = MSG;
        // EventDelegate.Set replaces the button's earlier handlers, so only the most recent
        // caller's actions run. Close runs before the action, so an action that reopens the popup
        // keeps its new open state.
        EventDelegate.Set(ConfirmBtn.onClick, delegate ()
        {
            SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
            Close();
            if (ConfirmAction != null)
                ConfirmAction();
        });
        EventDelegate.Set(CancelBtn.onClick, delegate ()
        {
            SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
            Close();
            if (CancelAction != null)
                CancelAction();
        });
        TypeInit(Type);
    }
    /// <summary>
    /// Skips the sound and TypeInit, so the button layout stays as the last open left it.
    /// </summary>
    public void Open2(Action ConfirmAction, Action CancelAction, string MSG = null, int Type = 0)
    {
        gameObject.transform.localPosition = new Vector3(0, 0, -1000);
        gameObject.SetActive(true);
        isOpen = true;
        MSGStringSet = MSG;
        EventDelegate.Set(ConfirmBtn.onClick, delegate ()
        {
            Close();
            if (ConfirmAction != null)
                ConfirmAction();
        });
        EventDelegate.Set(CancelBtn.onClick, delegate ()
        {
            Close();
            if (CancelAction != null)
                CancelAction();
        });
    }
    /// <summary>
    /// Takes the same steps as Open, including the click sound and TypeInit.
    /// </summary>
    public void Open3(Action ConfirmAction, Action CancelAction, string MSG = null, int Type = 0)
    {
        gameObject.transform.localPosition = new Vector3(0, 0, -1000);
        gameObject.SetActive(true);
        isOpen = true;
        MSGStringSet = MSG;
        EventDelegate.Set(ConfirmBtn.onClick, delegate ()
        {
            SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
            Close();
            if (ConfirmAction != null)
                ConfirmAction();
        });
        EventDelegate.Set(CancelBtn.onClick, delegate ()
        {
            SoundPlayer.Instance.PlaySound("ui_button_effect_01", 1f, transform.position, 0f);
            Close();
            if (CancelAction != null)
                CancelAction();
        });
        TypeInit(Type);
    }
    /// <summary>
    /// Clears isOpen and parks the popup at x -2000 before deactivating it.
    /// </summary>
    public void Close()
    {
        isOpen = false;
        gameObject.transform.localPosition = new Vector3(-2000, 0, 0);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Type 3 shows Cancel, moves Confirm to (150,-40,0) and relabels both buttons from string ids
    /// 192 and 17. Type 2 uses the same layout but keeps the current labels. Any other value, such
    /// as the default 0, hides Cancel and centers Confirm at (0,-40,0).
    /// </summary>
    public void TypeInit(int type)
    {
        switch(type)
        {
            case 3:
                {
                    CancelBtn.gameObject.SetActive(true);
                    ConfirmBtn.gameObject.transform.localPosition = ConfirmPosition;
                    ConfirmBtn.gameObject.GetComponentInChildren<UILabel>().text = StringUtil.GetString(192);
                    CancelBtn.gameObject.GetComponentInChildren<UILabel>().text = StringUtil.GetString(17);
                   break;
                }
            case 2:
                {
                    CancelBtn.gameObject.SetActive(true);
                    ConfirmBtn.gameObject.transform.localPosition = ConfirmPosition;
                    break;
                }
            default:
                {
                    CancelBtn.gameObject.SetActive(false);
                    ConfirmBtn.gameObject.transform.localPosition = ConfirmPositionZero;
                    break;
                }
        }
    }
}
