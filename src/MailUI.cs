/*
 * Mail list popup. Refresh rebuilds one grid item per mail from MailModel and names each item by
 * its index, which is what links a clicked item back to its mail. A click opens a message box. Ads
 * and comments mails first ask for confirmation and are collected only if the external callback
 * succeeds; other types are collected at once. After any collection attempt the list is rebuilt
 * and the scroll view is pulled back within bounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailUI : PopUIBase {

    [SerializeField]
    UIGrid m_grid;

    [SerializeField]
    UIScrollView m_scrollView;

    /// <summary>
    /// Creates the item objects under the grid; set up in Awake.
    /// </summary>
    ObjInstantian m_objIns;

    List<Transform> m_items;

    /// <summary>
    /// Kept so the ads and comments callbacks, which arrive later, can recover the mail index from
    /// its name.
    /// </summary>
    Transform m_selectItem;



    void Awake()
    {
        m_objIns = new ObjInstantian();
        m_objIns.Init(m_grid.transform);
        m_items = new List<Transform>();
    }

    public override void Open(System.Collections.Hashtable param = null)
    {
        base.Open(param);
        Refresh();
    }

    public override void Close()
    {
        base.Close();
    }

    public void Refresh()
    {
        List<MailInfo> mails = MailModel.GetMail();
        // m_items is filled for mails.Count, and the loop reads mails by the same index i.
        m_objIns.Instantiate(mails.Count, ref m_items);

        int len = m_items.Count;
        for (int i = 0; i < len; i++)
        {
            Transform item = m_items[i];
            SetItemValue(item, mails[i], i);
        }
    }

    public void SetItemValue(Transform trans, MailInfo data, int i)
    {
        trans.name = i.ToString();
        OnClickHandle handle =
            NGUITools.AddMissingComponent<OnClickHandle>(trans.gameObject);
        handle.OnClickEvent = ItemBtn;

        Transform typeRoot = null;

        if (data.type == MailType.System)
        {
            typeRoot = trans.ExChild("mail_type_tab_root").ExSetTab("system");
        }
        else if (data.type == MailType.Friend)
        {
            typeRoot = trans.ExChild("mail_type_tab_root").ExSetTab("friend");

            typeRoot.ExChild("title_lb").ExSetLocalLabelParam(data.friendNameID);
            // The head tab index is zero-based, so friendID 1 selects tab 0.
            typeRoot.ExChild("head_root").ExSetTab(data.friendID - 1);
        }
        else if (data.type == MailType.Share)
        {
            typeRoot = trans.ExChild("mail_type_tab_root").ExSetTab("share");
        }
        else if (data.type == MailType.Ads)
        {
            typeRoot = trans.ExChild("mail_type_tab_root").ExSetTab("ads");
        }

        else if (data.type == MailType.Comments)
        {
            typeRoot = trans.ExChild("mail_type_tab_root").ExSetTab("comments");
        }

        // A mail of any other type is hidden and gets no reward display.
        if (typeRoot == null)
        {
            trans.ExSetActive(false);
            return;
        }

        // Shows the first non-zero reward among money, ticket and flower. With money 0 and ticket
        // 5 it shows tab 1 and "5"; if all are 0 it shows tab 0 and "0".
        int spType = 0;
        int num = 0;
        if (data.moneyNum != 0)
        {
            spType = 0;
            num = data.moneyNum;
        }
        else if (data.ticketNum != 0)
        {
            spType = 1;
            num = data.ticketNum;
        }
        else if (data.flowerNum != 0)
        {
            spType = 2;
            num = data.flowerNum;
        }

        typeRoot.ExChild("sp_root").ExSetTab(spType);
        typeRoot.ExChild("num_lb").ExSetLabel(num.ToString());
    }

    public void SelectItem(int index)
    {
        // An out-of-range index, including any index on an empty list, is ignored.
        if (index < 0 || index >= m_items.Count)
        {
            return;
        }

        ItemBtn(m_items[index]);
    }

    void ItemBtn(Transform trans)
    {
        m_selectItem = trans;

        MessageBoxUI messageBoxUI =
            GlobalMonoSingleton<WindowManager>.Instance.OpenWindow< MessageBoxUI>(WindowDef.MessageBoxUI);
        int index = int.Parse(trans.name);

        var list = MailModel.GetMail();
        var type = list[index].type;
        if (type == MailType.Ads)
        {
            messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(163), MessageBoxType.MB_OkCancle);
            messageBoxUI.OnOkEvent = delegate()
            {
                AdsModel.PlayAds(AdsCallback);
            };
        }
        else if (type == MailType.Comments)
        {
            messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(168), MessageBoxType.MB_OkCancle);
            messageBoxUI.OnOkEvent = delegate()
            {
                CommentsModel.GoComments(CommentCallBack);
            };
        }
        else
        {
            // Collecting changes the mail list, so Refresh rebuilds the items.
            // RestrictWithinBounds then pulls the scroll back if the content shrank.
            MailModel.CollectMail(index);

            messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(124), MessageBoxType.MB_Ok);

            Refresh();
            m_scrollView.RestrictWithinBounds(true);
        }
    }

    void AdsCallback(AdsRlt rlt)
    {
        // The index is read from m_selectItem's name when the callback fires, not captured when
        // the click happened.
        int index = int.Parse(m_selectItem.name);
        MessageBoxUI messageBoxUI =
            GlobalMonoSingleton<WindowManager>.Instance.OpenWindow<MessageBoxUI>(WindowDef.MessageBoxUI);

        if (rlt == AdsRlt.Succ)
        {
            MailModel.CollectMail(index);

            messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(124), MessageBoxType.MB_Ok);
        }
        else if (rlt == AdsRlt.Skip)
        {
            messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(164), MessageBoxType.MB_Ok);
        }
        else
        {
            messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(165), MessageBoxType.MB_Ok);
        }

        Refresh();
        m_scrollView.RestrictWithinBounds(true);
    }

    void CommentCallBack(CommentsRlt rlt)
    {
        var index = int.Parse(m_selectItem.name);
        var messageBoxUI =
           GlobalMonoSingleton<WindowManager>.Instance.OpenWindow<MessageBoxUI>(WindowDef.MessageBoxUI);
        if (rlt == CommentsRlt.Succ)
        {
            MailModel.CollectMail(index);
            messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(124), MessageBoxType.MB_Ok);
        }
        else
        {
            // On failure, the message box opened just above is closed again and no message is
            // shown.
            GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.MessageBoxUI);
        }

        Refresh();
        m_scrollView.RestrictWithinBounds(true);
        
    }
}
