/*
 * Shows the record book, a fixed grid of treasure or specialty slots for one of two tabs. SetTab
 * builds as many cells as the tab's maximum count and first blanks them all. It then fills the
 * slots that have saved records, placing each by its own index. Clicking a filled slot opens a
 * detail window for that slot in the current tab.
 */
using UnityEngine;
using System.Collections.Generic;
public class RecordMgr : MonoSingleton<RecordMgr>
{
    [SerializeField]
    private UIScrollView m_scrollView;

    /// <summary>
    /// Current tab. SetTab skips work when asked for the same tab unless forced.
    /// </summary>
    private RecordType m_tabType;

    private ObjInstantian m_objInstantian;
    private List<Transform> m_items;

    private UIGrid m_grid;

    private void Awake()
    {
        m_grid =  m_scrollView.transform.ExComponent<UIGrid>();
        m_objInstantian = new ObjInstantian();
        m_objInstantian.Init(m_grid.transform);
        m_items = new List<Transform>();

    }

    private void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        // Forced so the grid builds even when m_tabType already equals Treasure by default. The
        // following TreasureTabBtn then finds the same tab and only plays the click sound.
        SetTab(RecordType.Treasure, true);
        TreasureTabBtn();
    }

    public void SetTab(RecordType type, bool refresh = false)
    {
        if (m_tabType == type && !refresh)
            return;
        m_tabType = type;
        int count = type == RecordType.Special ? RecordModel.SpecialtyMaxCount : RecordModel.TreasureMaxCount;
        m_objInstantian.Instantiate(count, ref m_items);
        m_grid.Reposition();
        for (int i = 0, icount = m_items.Count; i < icount; i++)
        {
            Transform _trans = m_items[i];
            _trans.name = i.ToString();
            // A blank RecordItem sends every slot through the locked branch of SetItemValue before
            // real data overwrites some of them.
            SetItemValue(_trans, new RecordItem());
        }

        List<RecordItem> items = RecordModel.GetTrSpDataList(type);
        for (int i = 0, icount = items.Count; i < icount; i++)
        {
            RecordItem temp = items[i];
            // Records are placed by temp.index rather than list order, so index must be below the
            // tab's max count.
            SetItemValue(m_items[temp.index], temp);
        }
        m_scrollView.ResetPosition();
    }

    private void SetItemValue(Transform trans, RecordItem data)
    {
        // A slot shows its icon and takes clicks only if its gid is valid and it is complete.
        // Otherwise it shows the placeholder and has no click handler.
        if (!ItemModel.IsValidGID(data.gid) || !data.bComplete)
        {
            trans.GetComponent<OnClickHandle>().OnClickEvent = null;
            trans.ExSetIconNull();
            trans.ExChild("none_sp").ExSetActive(true);
        }
        else
        {
            trans.GetComponent<OnClickHandle>().OnClickEvent = ItemBtn;
            trans.ExChild("none_sp").ExSetActive(false);
            trans.ExSetIcon(data.gid);
        }
    }

    public void ItemBtn(Transform trans)
    {
        MusicManager.Instance.PlaySE("click");
        // Cell names are zero-based, and one is added here, so cell "0" asks RecordModel for
        // detail index 1.
        int id = int.Parse(trans.name) + 1;
        OpenDetail(id);
    }

    public void Close()
    {
        SceneManager.Instance.LoadLastScene();
    }

    public void OpenDetail(int index)
    {
        RecordDetailUI ui = WindowManager.Instance.OpenWindow(WindowDef.RecordDetailUI) as RecordDetailUI;
        RecordItemDetail detail = RecordModel.GetDetailByIndex(index, m_tabType);
        ui.Refresh(detail);
    }

    public void TreasureTabBtn()
    {
        MusicManager.Instance.PlaySE("click");
        SetTab(RecordType.Treasure);
    }

    public void SpecialTabBtn()
    {
        MusicManager.Instance.PlaySE("click");
        SetTab(RecordType.Special);
    }


}
