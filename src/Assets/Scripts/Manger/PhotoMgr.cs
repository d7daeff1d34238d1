/*
 * Runs the photo album screen, which lays out saved photos across pages and lets the user select,
 * open or delete one. Refresh gets the photo list, has DragMovePage size the cell list to match,
 * and moves each photo object into its cell. Each cell's name holds its index, and ItemClickEvent,
 * OpenDetail and ConfirmDelete read that name back. m_nowSelect is the shared selection state.
 * Selecting, deleting or turning the page updates it, and the delete button's state follows it.
 */
using UnityEngine;
using System.Collections.Generic;


public class PhotoMgr : MonoSingleton<PhotoMgr>
{
    [SerializeField]
    private DragMovePagePanel m_movePanel;

    [SerializeField]
    private GameObject ShareBtn;
    [SerializeField]
    private GameObject DeleteBtn;

    [SerializeField]
    private GameObject PageNumLabel;

    /// <summary>
    /// Pager component on the same object as m_movePanel. Its Refresh grows or shrinks m_items to
    /// the photo count.
    /// </summary>
    private DragMovePage m_dragMovePage;
    private List<Transform> m_items;

    /// <summary>
    /// Cell currently highlighted, or null. A first click on a cell sets it, and a second click on
    /// the same cell opens the detail window.
    /// </summary>
    private Transform m_nowSelect = null;

    private void Awake()
    {
        // The page-change hook is set before Start runs Refresh, so a page change during the first
        // layout already clears the selection.
        m_movePanel.OnPageChangeEvent = OnPageChange;
        m_dragMovePage = m_movePanel.transform.ExComponent<DragMovePage>();
        m_items = new List<Transform>();
    }

    private void Start()
    {
        Refresh();
    }

    public void Close()
    {
        SceneManager.Instance.LoadLastScene();
    }

    public void OpenDetail(int index)
    {
        PhotoDetailUI ui = WindowManager.Instance.OpenWindow(WindowDef.PhotoDetailUI) as PhotoDetailUI;
        ui.Refresh(index);
        // When the detail window deletes a photo, the indices shift. Clearing the selection and
        // rebuilding keeps the cell names in line with the photo list.
        ui.OnDeleteEvent = delegate()
        {
            m_nowSelect = null;
            Refresh();
        };
    }

    public void Share()
    {
        if (m_nowSelect == null)
            return;
        Debug.Log("share");
        MusicManager.Instance.PlaySE("click");
    }

    public void Delete()
    {
        if (m_nowSelect == null)
            return;
        MusicManager.Instance.PlaySE("click");
        MessageBoxUI ui = WindowManager.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
        // The Ok/Cancel box only stores ConfirmDelete as a callback, so nothing is deleted until
        // the user confirms.
        ui.Refresh(string.Empty, LanguageModel.GetLabel((int)LANGUAGE.CLEAR_DESK_HINT), MessageBoxType.MB_OkCancle);
        ui.OnOkEvent = ConfirmDelete;
    }

    private void ConfirmDelete()
    {
        // The cell name was set to its list index in SetItemValue, so parsing it gives the photo's
        // position for PhotoModel.
        int index = int.Parse(m_nowSelect.name);
        PhotoModel.DeletePhoto(index);
        m_nowSelect = null;
        Refresh();
    }

    public void Refresh()
    {
        List<GameObject> photoList = PhotoModel.GetPhotoList();
        // Afterwards m_items.Count equals photoList.Count, so indexing photoList[i] in the loop
        // stays in range.
        m_dragMovePage.Refresh(photoList.Count, ref m_items);
        for (int i = 0, count = m_items.Count; i < count; i++)
        {
            Transform _trans = m_items[i];
            SetItemValue(_trans, photoList[i],i);
        }
        m_movePanel.Refresh();
        // Refreshing m_movePanel first makes currentPage and maxPage reflect the new item count
        // before the label is rebuilt.
        RefreshPageNum(m_movePanel.currentPage, m_movePanel.maxPage);
        RefreshBtnActive();
    }

    private void SetItemValue(Transform trans, GameObject data,int index)
    {
        trans.name = index.ToString();
        trans.ExComponent<OnClickHandle>().OnClickEvent = ItemClickEvent;
        // Every rebuilt cell starts unhighlighted. A selection that survives the rebuild is not
        // re-highlighted here.
        trans.ExChild("select_bg").gameObject.SetActive(false);
        Transform _root = trans.ExChild("photo_root");
        // Clears the photo left by the previous Refresh before reparenting the new one. Destroy is
        // deferred, but counting down by index still visits every old child.
        for (int i = _root.childCount - 1; i >= 0; i--)
        {
            Destroy(_root.GetChild(i).gameObject);
        }
        data.transform.parent = _root;
        data.transform.localPosition = Vector3.zero;
        // Reparenting with the parent setter keeps world position, so local position and scale are
        // reset to sit the photo at the root's origin.
        data.transform.localScale = Vector3.one;
    }

    public void ItemClickEvent(Transform trans)
    {
        // Clicking a new cell moves the highlight from the old one. Clicking the already selected
        // cell counts as a double click and opens the detail view.
        if (m_nowSelect == null || m_nowSelect != trans)
        {
            if (m_nowSelect != null)
            {
                m_nowSelect.GetFirstTransByName("select_bg").gameObject.SetActive(false);
            }
            m_nowSelect = trans;
            m_nowSelect.GetFirstTransByName("select_bg").gameObject.SetActive(true);
            MusicManager.Instance.PlaySE("click");
            RefreshBtnActive();
        }
        else
        {
            int index = int.Parse(trans.name);
            OpenDetail(index);
            MusicManager.Instance.PlaySE("double_click");
        }
    }

    public void OnPageChange(int page)
    {
        if (m_nowSelect != null)
        {
            m_nowSelect.GetFirstTransByName("select_bg").gameObject.SetActive(false);
            m_nowSelect = null;
            RefreshBtnActive();
        }
        RefreshPageNum(m_movePanel.currentPage, m_movePanel.maxPage);
    }

    /// <summary>
    /// Only the delete button follows the selection.
    /// </summary>
    private void RefreshBtnActive()
    {
        SetBtnActive(DeleteBtn.transform, m_nowSelect != null);
    }

    private void SetBtnActive(Transform btn, bool active)
    {
        if (active)
        {
            // Disabling the BoxCollider stops the button receiving clicks, and the active/inactive
            // children swap its look.
            btn.GetComponent<BoxCollider>().enabled = true;
            btn.FindChild("active").gameObject.SetActive(true);
            btn.FindChild("inactive").gameObject.SetActive(false);
        }
        else
        {
            btn.GetComponent<BoxCollider>().enabled = false;
            btn.FindChild("active").gameObject.SetActive(false);
            btn.FindChild("inactive").gameObject.SetActive(true);
        }
    }

    public void RefreshPageNum(int index, int max)
    {
        // Both values are clamped to at least 1, so an empty album shows "1  /  1" rather than "0
        // /  0".
        index = index <= 0 ? 1 : index;
        max = max <= 0 ? 1 : max;
        PageNumLabel.GetComponent<UILabel>().text = index + "  /  " + max;

    }

    public void SetPhotoItemValue(Transform trans, object data)
    {
    }

}
