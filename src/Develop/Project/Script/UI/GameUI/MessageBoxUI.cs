/*
 * Message box pop-up. Open reads "title", "content" and "mb_type" from the parameter table and
 * passes them to Refresh, which can also be called directly after OpenWindow. OKBtn and CancelBtn
 * run the caller's callback, if one is set, and then close. Close clears both callbacks, so a
 * caller must assign them again each time it opens the box.
 */
using UnityEngine;
using System.Collections;

public class MessageBoxUI : PopUIBase
{
    [SerializeField]
    private UILabel m_titleLb;
    [SerializeField]
    private UILabel m_contentLb;
    [SerializeField]
    private TabGroup m_tabGroup;

    public System.Action OnOkEvent;
    public System.Action OnCancleEvent;

    public override void Open(Hashtable param = null)
    {
        base.Open(param);

        string title = GetParam<string>(param, "title");
        string content = GetParam<string>(param, "content");
        MessageBoxType type = GetParam<MessageBoxType>(param,"mb_type");
        Refresh(title, content, type);
    }

    public void Refresh(string title, string content, MessageBoxType type)
    {
        m_titleLb.text = title;
        m_contentLb.text = content;
        // The MessageBoxType value is used directly as the tab index.
        m_tabGroup.SetTab((int)type);
    }

    public override void Close()
    {
        base.Close();
        OnOkEvent = null;
        OnCancleEvent = null;
    }

    public void OKBtn()
    {
        if (OnOkEvent != null)
            OnOkEvent();
        Close();
    }

    public void CancelBtn()
    {
        if (OnCancleEvent != null)
            OnCancleEvent();
        Close();
    }
}
