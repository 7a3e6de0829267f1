/*
 * Mail row component: forwards clicks to its MailboxMgr and, once Val holds a string key,
 * refreshes its name label when enabled.
 */
using UnityEngine;

public class MaillboxData : MonoBehaviour 
{
    public MailboxMgr m_MailBoxMgr;
    public GALBENO.PACKET.MailList m_MailData;
    public UILabel NameLbl;
    public int Val = -1;
    

    public void MailBoxOpen()
    {
        m_MailBoxMgr.OnClickMessageBoxOpen(this);
    }

    void OnEnable()
    {
        if (Val == -1)
            return;
        NameLbl.text = StringUtil.GetString(Val);
    }
}
