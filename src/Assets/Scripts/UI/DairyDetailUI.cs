/*
 * A diary entry popup that shows one entry's text and can share a snapshot of it or delete it.
 * Refresh stores the entry index, and ConfirmDelete uses it later. Deleting runs behind a
 * confirmation box, tells the opener through OnDeleteEvent, and closes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DairyDetailUI : PopUIBase
{
    public Action OnDeleteEvent;

    [SerializeField]
    private Transform m_dairyLb;

    /// <summary>
    /// Area of the screen, center and size, that the share snapshot captures.
    /// </summary>
    public Vector2 shareScreenCenter;
    public Vector2 shareScreenSize;
    private int m_index;

    public DairyDetailUI()
    {
    }

    public override void Close()
    {
        base.Close();
    }

    public void ShareBtn()
    {
        MusicManager.Instance.PlaySE("click");
        StartCoroutine(Share());
    }

    IEnumerator Share()
    {
        string path = string.Empty;
        // The snapshot call fills path by reference, and sharing runs only after the yielded
        // operation finishes.
        yield return CaptrueCamera.Instance.Snapshot("dairy", shareScreenCenter, shareScreenSize, ref path);
        ShareModel.DoShare(path);
    }

    public void DeleteBtn()
    {
        MusicManager.Instance.PlaySE("click");
        MessageBoxUI ui = WindowManager.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
        ui.Refresh(string.Empty, LanguageModel.GetLabel((int)LANGUAGE.CLEAR_DESK_HINT), MessageBoxType.MB_OkCancle);
        ui.OnOkEvent = ConfirmDelete;
    }

    private void ConfirmDelete()
    {
        DairyModel.DeleteDairy(m_index);
        // OnDeleteEvent is cleared after firing, so one handler runs for one deletion.
        if (OnDeleteEvent != null)
        {
            OnDeleteEvent();
            OnDeleteEvent = null;
        }
        Close();

    }

    public void Refresh(int index)
    {
        m_index = index;
        List<DairyItem> list = DairyModel.GetDairyList();
        // The index must be within DairyModel's current list, because list[index] is read without
        // a check.
        m_dairyLb.ExSetLocalLabel(list[index].desLbId);
    }

    public void RefreshLbID(int lbId)
    {
        // Changes only the text. m_index keeps whatever Refresh last set.
        m_dairyLb.ExSetLocalLabel(lbId);
    }
}
