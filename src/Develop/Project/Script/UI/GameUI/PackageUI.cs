/*
 * Inventory pop-up that lists the package items of one goods type in a scrolling grid, with a tab
 * button for each type. SetTab rebuilds the rows from PackageModel, and each row's click goes
 * through ItemBtn to OnClickEvent, but only in the CanSelect style. SetSelectTag marks a row by
 * goods id, adding a row if the goods are not in the current list. Close clears OnClickEvent, so
 * callers subscribe again after each open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PackageUI : PopUIBase {   
    [SerializeField]
    private UIGrid m_grid;
    [SerializeField]
    private TabBtnGroup m_tabGropup;
    [SerializeField]
    private UIScrollView m_scrollView;

    /// <summary>
    /// Creates and recycles the row objects under the grid; Awake must run Init before any
    /// Instantiate or Add call.
    /// </summary>
    private ObjInstantian m_objInstantian;
    private List<Transform> m_items = new List<Transform>();
    /// <summary>
    /// Whether the tab buttons' colliders are currently disabled.
    /// </summary>
    private bool m_lock;

    private GoodsType m_tabType = GoodsType.Gs_Food;
    private PackageStyle m_style;

    public PackageStyle style
    {
        get {
            return m_style;
        }
        set
        {
            SetStyle(value);
        }
    }

    public GoodsType tabType
    {
        get
        {
            return m_tabType;
        }

        set
        {
            // Passes no force flag, so setting the tab that is already shown does not rebuild the
            // list.
            SetTab(value,false);
        }
    }

    public System.Action<Transform> OnClickEvent;

    void Awake()
    {
        m_objInstantian = new ObjInstantian();
        m_objInstantian.Init(m_grid.transform);      
    }

    public override void Open(Hashtable param = null)
    {
        base.Open(param);
        // Forced so the list reflects current package contents even when the tab has not changed.
        // lockTab defaults to false here, so each open unlocks the tabs.
        SetTab(m_tabType, true);
    }
 
    public override void Close()
    {
        base.Close();
        OnClickEvent = null;
    }

    public void SetTab(GoodsType tab,bool forceRefresh=false ,bool lockTab =false)
    {
        // Runs before the early return, so a call that does not rebuild still updates the lock
        // state.
        LockTab(lockTab);
        if (m_tabType == tab && !forceRefresh)
            return;
        m_tabType = tab;
        List<PackageItem> itemList = PackageModel.GetPackItems(m_tabType);
        // The loop below indexes itemList with every index of m_items, so m_items must not end up
        // longer than itemList.
        m_objInstantian.Instantiate(itemList.Count, ref m_items);

        m_grid.Reposition();
        for (int i = 0, imax = m_items.Count; i < imax; ++i)
        {
            Transform item = m_items[i];
            SetItemValue(item, itemList[i]);
        }
        // Highlights the tab button by its object name; any goods type not listed falls back to
        // the food button.
        switch (m_tabType)
        {
            case GoodsType.Gs_Food:
                m_tabGropup.SetTab("food_tab_btn"); break;
            case GoodsType.Gs_Amulet:
                m_tabGropup.SetTab("luck_tab_btn"); break;
            case GoodsType.Gs_Tools:
                m_tabGropup.SetTab("tools_tab_btn"); break;
            case GoodsType.Gs_Specialty:
                m_tabGropup.SetTab("special_tab_btn"); break;
            default:
                m_tabGropup.SetTab("food_tab_btn"); break;            
        }
        m_scrollView.ResetPosition();
    }

    public void LockTab(bool bLock)
    {
        // Skips the collider walk when the lock state is unchanged.
        if (m_lock == bLock)
            return;
        m_lock = bLock;
        List<BoxCollider> boxList = m_tabGropup.transform.ExAllComponent<BoxCollider>();
        boxList.ForEach(delegate(BoxCollider box)
        {
            // A locked tab group cannot be clicked, so a tab change can then only come from code.
            box.enabled = !m_lock;
        });
    }

    void SetItemValue(Transform trans,PackageItem data)
    {
        // The row name holds the goods id as text.
        trans.name = data.gID.ToString();
        trans.GetComponent<OnClickHandle>().OnClickEvent = ItemBtn;
        trans.ExChild("icon").ExSetIcon(data.icon);
        trans.ExChild("title_lb").ExSetLocalLabel(data.title);
        trans.ExChild("des_lb").ExSetLocalLabel(data.des);

        Transform countTran = trans.ExChild("count");
        // Permanent items hide the count label; others show it, for example "3".
        if (!data.permanent)
        {
            countTran.ExSetActive(true);
            countTran.ExSetLabel(data.count.ToString());
        }
            
        else
            countTran.ExSetActive(false);
        // Clears any selection tag left on a reused row.
        SetItemTagValue(trans, false);
    }

    void SetItemTagValue(Transform trans,bool active,bool select=false)
    {
        trans.ExChild("select_status").ExSetActive(active);
        trans.ExChild("select_status").ExChild("select_sp").ExSetActive(select);
        // Three states: no tag keeps the row clickable; a tag with the select sprite stays
        // clickable; a tag without it removes the click handler.
        if (active && !select)
            trans.GetComponent<OnClickHandle>().OnClickEvent = null;
        else
            trans.GetComponent<OnClickHandle>().OnClickEvent = ItemBtn;
    }

    public void ItemBtn(Transform trans)
    {
        if (m_style == PackageStyle.CanSelect && OnClickEvent!=null)
            OnClickEvent(trans);
    }

    public void SelectItem(int index)
    {
        // Out-of-range indexes are ignored, including on an empty list.
        if (index < 0 || index >= m_items.Count)
        {
            return;
        }
        this.ItemBtn(m_items[index]);
    }

    public void SetStyle(PackageStyle style)
    {
        m_style = style;
    }

    public void SetSelectTag(int gid, bool select)
    {
        // Invalid ids and the Specialty tab are ignored.
        if (!ItemModel.IsValidGID(gid) || m_tabType == GoodsType.Gs_Specialty)
            return;

        List<PackageItem> itemList = PackageModel.GetPackItems(m_tabType);

        for (int i = 0, imax = itemList.Count; i < imax; ++i)
        {
            // Rows were built in itemList order, so list position i is row m_items[i].
            if (itemList[i].gID == gid)
            {
                SetItemTagValue(m_items[i],true, select);
                return;
            }         
        }

        // The goods are not in this tab's list, so a new row is added for them and the grid is
        // laid out again.
        Transform trans = m_objInstantian.Add();
        SetItemValue(trans, PackageModel.QueryPackageGoodsByGid(gid));
        SetItemTagValue(trans, true, select);
        m_grid.Reposition();
    }

    public void TabFoodBtn()
    {
        MusicManager.Instance.PlaySE("click");
        // Passes no force flag, so clicking the tab already shown only plays the sound.
        SetTab(GoodsType.Gs_Food);
    }

    public void TabLuckdBtn()
    {
        MusicManager.Instance.PlaySE("click");
        SetTab(GoodsType.Gs_Amulet);
    }

    public void TabToolsBtn()
    {
        MusicManager.Instance.PlaySE("click");
        SetTab(GoodsType.Gs_Tools);
    }

    public void TabSpecialBtn()
    {
        MusicManager.Instance.PlaySE("click");
        SetTab(GoodsType.Gs_Specialty);
    }

    public void OnShopBtn()
    {
        SceneManager.Instance.LoadScene(SceneType.Shop);
    }
}
