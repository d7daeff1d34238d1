/*
 * Shows postcard photos one at a time. Refresh(card) places the postcard's photo object under
 * "photo_root" in place of the last one. Refresh(list) queues a list: Close then shows the next
 * card and replays the pop animation instead of closing, until the list runs out; after that it
 * destroys the photo, resets all state and closes. Share saves a snapshot of a screen area and
 * shares its path, and Delete asks for confirmation through MessageBoxUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhotoDetailUI : PopUIBase
{
    private GameObject m_photoObj;
    private Postcard m_postCard;
    private List<Postcard> m_bufList;
    private int m_index = 0;

    public Vector2 shareScreenCenter;
    public Vector2 shareScreenSize;

    public System.Action OnDeleteEvent;

    public override void Close()
    {
        // m_index is the next card to show. With three cards, the first two Close calls show cards
        // 1 and 2, and the third Close really closes.
        if (m_bufList != null && m_index < m_bufList.Count)
        {
            Refresh(m_bufList[m_index++]);
            WindowManager.Instance.PlayPopAnimation(transform);
            return;
        }
        if (m_photoObj != null)
            Destroy(m_photoObj);
        m_postCard = null;
        m_bufList = null;
        m_index = 0;
        m_photoObj = null;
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
        // path is passed by ref to Snapshot, and its value after the yield is what gets shared.
        yield return CaptrueCamera.Instance.Snapshot("photo", shareScreenCenter,shareScreenSize, ref path);
        Debug.Log("Path::" + path);
        ShareModel.DoShare(path);
    }

    public void DeleteBtn()
    {
        MusicManager.Instance.PlaySE("click");
        MessageBoxUI messageBoxUI = WindowManager.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
        messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(14), MessageBoxType.MB_OkCancle);
        // Only OK is handled; Cancel just closes the message box.
        messageBoxUI.OnOkEvent = ConfirmDelete;
    }

    void ConfirmDelete()
    {
        if(m_postCard!=null)
            PhotoModel.DeletePhoto(m_postCard);

        if(OnDeleteEvent!=null)
        {
            OnDeleteEvent();
            // Cleared after firing, so the callback runs at most once.
            OnDeleteEvent = null;
        }
        // With a queued list this shows the next card instead of closing.
        Close();
    }

    public void Refresh(int index)
    {
        // index is a position in the player's Postcards list.
        Refresh(Singleton<PlayerData>.Instance.Postcards[index]);
    }

    public void Refresh(Postcard card)
    {
        m_postCard = card;
        GameObject obj = PhotoModel.GetPhotoObj(m_postCard);
        obj.transform.parent = transform.ExChild("photo_root");
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // The new photo is attached before the old one is destroyed.
        if (m_photoObj != null)
            Destroy(m_photoObj);
        m_photoObj = obj;
    }


    public void Refresh(List<Postcard> list)
    {
        m_bufList = list;
        m_index = 0;
        // Shows the first card and leaves m_index at 1 for the next Close.
        Refresh(list[m_index++]);
    }
}
