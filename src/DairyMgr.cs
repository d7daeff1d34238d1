/*
 * Drives a paged diary list: Refresh reads the entries from DairyModel, has DragMovePage size
 * m_items to that count, and names each item after its list index. A first click on an item
 * selects it and lights its select_bg child, and a second click on the same item opens the detail
 * window for that index. The selection is held in m_nowSelect and is dropped on a page change, a
 * confirmed delete or a delete from the detail window. The delete button's enabled look follows
 * the selection. Delete asks for confirmation in a message box before ConfirmDelete removes the
 * entry and rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DairyMgr : MonoSingleton<DairyMgr>
{
    [SerializeField]
    DragMovePagePanel m_movePanel;
    [SerializeField]
    GameObject ShareBtn;
    [SerializeField]
    GameObject DeleteBtn;
    [SerializeField]
    GameObject PageNumLabel;

    DragMovePage m_dragMovePage;
    List<Transform> m_items;

    /// <summary>
    /// The selected item, or null; its name is the diary index, which ConfirmDelete and a repeat
    /// click parse back to an int.
    /// </summary>
    Transform  m_nowSelect;

    void Awake()
    {
        // Wired in Awake, so page changes already clear the selection before Start runs the first
        // Refresh.
        m_movePanel.OnPageChangeEvent = OnPageChange;
        m_dragMovePage = m_movePanel.transform.ExComponent<DragMovePage>();
        m_items = new List<Transform>();
    }

    // Use this for initialization
    void Start () {
        Refresh();
    }

    public void Close()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadLastScene();
    }

    public void OpenDetail(int index)
    {
        DairyDetailUI ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.DairyDetailUI) as DairyDetailUI;
        ui.Refresh(index);
        // A delete in the detail window shifts the indexes that are baked into item names, so the
        // selection is dropped and the list is rebuilt.
        ui.OnDeleteEvent = ()=>{
            m_nowSelect = null;
            Refresh();
        };
    }

    public void Share()
    {
        if(m_nowSelect == null){
            return ;
        }
        Debug.Log("share");
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
    }

    public void Delete()
    {
        if(m_nowSelect == null){
            return ;
        }
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
        MessageBoxUI ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
        ui.Refresh(string.Empty, LanguageModel.GetLabel(14), MessageBoxType.MB_OkCancle);
        ui.OnOkEvent = this.ConfirmDelete;
    }

    void ConfirmDelete()
    {
        // The name was set by SetItemValue; for example, the third item is named "2" and deletes
        // diary index 2.
        int index = int.Parse(m_nowSelect.name);
        DairyModel.DeleteDairy(index);
        m_nowSelect = null;
        Refresh();
    }
    
    public void Refresh()
    {
        List<DairyItem> list = DairyModel.GetDairyList();

        // Both the count and m_items are passed by ref; the loop below reads list[i] for each
        // item, so m_items must not come back longer than list.
        m_dragMovePage.Refresh(list.Count, ref m_items);

        for(int i =0, max = m_items.Count;i < max; ++i)
        {
            Transform trans = m_items[i];
            SetItemValue(trans, list[i], i);
        }
        m_movePanel.Refresh();
        RefreshPageNum(m_movePanel.currentPage,m_movePanel.maxPage);

        RefreshBtnActive();
    }

    void SetItemValue(Transform trans, DairyItem data, int index)
    {
        // Naming by index is what lets clicks and deletes map an item back to its DairyModel
        // entry.
        trans.name = index.ToString();
        trans.ExComponent<OnClickHandle>().OnClickEvent = this.ItemClickEvent;
        // Rebuilt items start unhighlighted; callers that rebuild after a delete set m_nowSelect
        // to null first.
        trans.ExChild("select_bg").gameObject.SetActive(false);
    }
    
    public void ItemClickEvent(Transform trans)
    {
        // A click on a different item, or with nothing selected, moves the highlight; a click on
        // the item already selected opens its detail instead.
        if(m_nowSelect == null || m_nowSelect != trans){
            if(m_nowSelect != null){
                m_nowSelect.GetFirstTransByName("select_bg").gameObject.SetActive(false);
            }
            m_nowSelect = trans;
            m_nowSelect.GetFirstTransByName("select_bg").gameObject.SetActive(true);
            GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
            RefreshBtnActive();
        }else{
            int index = int.Parse(trans.name);
            OpenDetail(index);
            GlobalMonoSingleton<MusicManager>.Instance.PlaySE("double_click");
        }
    }

    public void OnPageChange(int page)
    {
        // A page change drops any selection and turns the delete button off.
        if(m_nowSelect != null){
            m_nowSelect.GetFirstTransByName("select_bg").gameObject.SetActive(false);
            m_nowSelect = null;
            RefreshBtnActive();
        }

        RefreshPageNum(m_movePanel.currentPage, m_movePanel.maxPage);
    }

    void RefreshBtnActive()
    {
        SetBtnActive(DeleteBtn.transform,m_nowSelect != null);
    }

    void SetBtnActive(Transform btn, bool active)
    {
        // The active state enables the collider so the button takes clicks and shows its "active"
        // child; the inactive state does the reverse.
        if(active){

            btn.GetComponent<BoxCollider>().enabled = true;
            btn.FindChild("active").gameObject.SetActive(true);
            btn.FindChild("inactive").gameObject.SetActive(false);
        }else{
            btn.GetComponent<BoxCollider>().enabled = false;
            btn.FindChild("active").gameObject.SetActive(false);
            btn.FindChild("inactive").gameObject.SetActive(true);
        }
    }

    public void RefreshPageNum(int index, int max)
    {
        // Clamps both values to at least 1, so an empty list with index 0 and max 0 shows "1  /
        // 1".
        index = index <= 0 ? 1 : index;
        max = max <= 0 ? 1 : max;
        PageNumLabel.GetComponent<UILabel>().text = string.Format("{0}  /  {1}",index,max);
    }
}
