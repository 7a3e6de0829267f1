/*
 * Runs a second confirm/cancel popup that works like MsgPopupWindow, with its buttons placed lower
 * at y -125. Awake stores the instance, and Open or Open2 bind the buttons to close the popup and
 * then run the caller's action. TypeInit supports only the one-button and two-button layouts.
 */
using System;
using UnityEngine;

public class MsgPopupWindow1 : MonoBehaviour {
   
    public static MsgPopupWindow1 instance;

    public UIEventTrigger ConfirmBtn;
    public UIEventTrigger CancelBtn;
    public UILabel MSG;
    [HideInInspector]
    public Vector3 ConfirmPosition;
    [HideInInspector]
    public Vector3 ConfirmPositionZero;
    [HideInInspector]
    public bool isOpen = false;

    public string MSGStringSet {
        set {
            MSG.text = value;
        }
    }
    public void Awake()
    {
        // Each Awake overwrites instance, so the last popup to wake is the one stored.
        instance = this;
        ConfirmPosition = new Vector3 (150, -125, 0);
        ConfirmPositionZero = new Vector3 (0, -125, 0);
        gameObject.SetActive(false);
    }
    public void Open(Action ConfirmAction, Action CancelAction, string MSG = null, int Type = 0)
    {
        gameObject.transform.localPosition = new Vector3(0,0,-1000);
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
    /// Differs from Open by placing the popup at the origin with z 0 and playing no click sound; it
    /// still applies TypeInit.
    /// </summary>
    public void Open2(Action ConfirmAction, Action CancelAction, string MSG = null, int Type = 0)
    {
        gameObject.transform.localPosition = Vector3.zero;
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
        TypeInit(Type);
    }

    /// <summary>
    /// Parks the popup at x -2000 and deactivates it; Open moves it back.
    /// </summary>
    public void Close()
    {
        isOpen = false;
        gameObject.transform.localPosition = new Vector3(-2000, 0, 0);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Only type 2 shows Cancel with Confirm at (150,-125,0). Every other value, including 3, hides
    /// Cancel and centers Confirm at (0,-125,0). Button labels are never changed here.
    /// </summary>
    public void TypeInit(int type)
    {
        switch(type)
        {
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
