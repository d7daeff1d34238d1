/*
 * Spreads a count of items across pages of pageItemNum slots. Page objects are created under the
 * grid, and item objects inside each page, each cloned from its parent's first child. The visible
 * item transforms are returned in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragMovePage : MonoBehaviour 
{
    public int pageItemNum = 6;

    private ObjInstantian m_pageObjIns;
    private UIGrid m_pageGrid;
    private List<Transform> m_pageItems;

    private ObjInstantian m_itemObjIns;

    private List<Transform> m_transBuf;

    private int m_pageCount;
    public int pageCount
    {
        get{ return this.m_pageCount;}
    }

	private void Awake () 
    {
        this.m_pageGrid = transform.ExComponent<UIGrid>(); 
        this.m_pageObjIns = new ObjInstantian();
        this.m_pageObjIns.Init(this.m_pageGrid.transform);

        this.m_itemObjIns = new ObjInstantian();
        this.m_pageItems = new List<Transform>();

        this.m_transBuf = new List<Transform>();
	}

    public void Init() 
    {

    }

    public void Refresh(int num, ref List<Transform> trans) 
    {
        trans.Clear();
        // The page count rounds up: 13 items at 6 per page give 2 + 1 = 3 pages.
        int pageNeedNum = num / pageItemNum;
        pageNeedNum += num % pageItemNum == 0 ? 0 : 1;
        this.m_pageCount = pageNeedNum;
        this.m_pageObjIns.Instantiate(this.m_pageCount, ref this.m_pageItems);
        this.m_pageGrid.Reposition();
        for (int i = 0, n = this.m_pageItems.Count; i < n; ++i ) 
        {
            Transform pageItemTran = this.m_pageItems[i];
            UIGrid pageItemGrid = pageItemTran.ExComponent<UIGrid>();
            if (pageItemGrid.transform.childCount < pageItemNum) 
            {
                // The single item instantiator is re-pointed at each page, so every page clones
                // its own first child.
                this.m_itemObjIns.Init(pageItemGrid.transform);
                this.m_itemObjIns.Instantiate(pageItemNum, ref this.m_transBuf);
                trans.AddRange(m_transBuf);
                pageItemGrid.Reposition();
            }
            else 
            {
                trans.AddRange(pageItemGrid.GetChildList());
            }
        }

        // Slots beyond num are hidden and dropped from the list; with 13 items, 18 slots leave 5
        // hidden.
        for (int i = trans.Count - 1; i >= num; --i) 
        {
            Transform t = trans[i];
            t.gameObject.SetActive(false);
            trans.RemoveAt(i);
        }
    }
}
