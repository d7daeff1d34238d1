/*
 * Prize list pop-up for a lottery type. Tab buttons switch the type, and each prize row shows an
 * icon. Pressing a row scales a description pop-up in with DOTween, and Update keeps it on the
 * pressed row until release scales it out. Init wires the tab buttons and row factory, so it must
 * run before Refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PrizeDetailUI : PopUIBase { 
    [SerializeField]
    private UIGrid m_grid;
    [SerializeField]
    private Transform m_gragMoveRoot;
    [SerializeField]
    private Transform m_popDes;
    [SerializeField]
    private TabBtnGroup m_tabBtnGroup;
    Transform m_curSelect;
    ObjInstantian m_objIns;
    List<Transform> m_items;

    public override void Init()
    {
        base.Init();
        // Each tab button's child name must be the numeric LotteryType value, since TabGroupBtn
        // parses it.
        for (int i = 0, imax = m_tabBtnGroup.transform.childCount; i < imax; ++i)
        {
            Transform tran = m_tabBtnGroup.transform.GetChild(i);
            tran.ExComponent<OnClickHandle>().OnClickEvent = TabGroupBtn;
        }
        m_objIns = new ObjInstantian();
        m_objIns.Init(m_grid.transform);
        m_items = new List<Transform>();
    }

    public override void Open(Hashtable param = null)
    {
        base.Open(param);
        Refresh();
    }

    public void Refresh()
    {
        // Starts with the description pop-up hidden.
        m_popDes.localScale = Vector3.zero;
        SetTab(LotteryType.LT_ShagnShang);
    }

    void TabGroupBtn(Transform trans)
    {
        int i = int.Parse(trans.name);
        SetTab((LotteryType)i);
    }

    public void SetTab(LotteryType type)
    {
        // LotteryType values start at 1 and tabs at 0, so type 1 selects tab 0 in both tab groups.
        int tabIndex = ((int)type - 1);
        m_tabBtnGroup.SetTab(tabIndex);
        m_gragMoveRoot.ExChild("head_root").ExComponent<TabGroup>().SetTab(tabIndex);
        RefreshPrizeList(type);  
    }

    public void RefreshPrizeList(LotteryType type)
    {
        List<int> prizeList = LotteryModel.GetPrizeList(type);
        m_objIns.Instantiate(prizeList.Count, ref m_items);
        for (int i = 0, imax = prizeList.Count; i < imax; ++i)
        {
            SetItemValue(m_items[i], prizeList[i]);
        }
        // The background is resized after the grid is laid out again.
        m_grid.Reposition();
        m_gragMoveRoot.ExChild("content_bg").ExComponent<ContentResizeBg>().Refresh();
        
    }

    void SetItemValue(Transform trans,int gid)
    {
        // The row name holds the prize goods id, which ItemPressBtn parses back.
        trans.name = gid.ToString();
        trans.ExSetIcon(gid);

        // AddMissingComponent keeps one handler on rows that are reused.
        OnClickHandle handle =  trans.gameObject.AddMissingComponent<OnClickHandle>();
        handle.OnPressEvent = ItemPressBtn;
    }

    public void ItemPressBtn(Transform trans,bool bPress)
    {
        int gid = 0;
        // Rows whose name is not a number are ignored.
        if (!int.TryParse(trans.name, out gid))
            return;

        if (bPress)
        {
            m_curSelect = trans;
            // Restarts the scale-in from zero on every press.
            m_popDes.transform.localScale = Vector3.zero;
            m_popDes.DOScale(1, 0.15f);
            m_popDes.ExSetLocalLabel(LotteryModel.GetItemDesByGid(gid));
            UILabel lb = m_popDes.ExLabel();
            // Joins a multi-line description into one line, for example "a\nb" becomes "a,b".
            lb.text = lb.text.Replace("\n", ",");
        }
        else
        {
            // Clearing this stops Update from moving the pop-up.
            m_curSelect = null;
            m_popDes.DOScale(0, 0.15f);
        }
    }

    public void Update()
    {
        if (m_curSelect != null)
        {
            // Keeps the pop-up on the pressed row each frame, for example while the grid is
            // dragged.
            m_popDes.position = m_curSelect.position;
        }
    }

    public void LotteryProbBtn()
    {
        WindowManager.Instance.OpenWindow(WindowDef.LotteryProbUI);
    }

}
