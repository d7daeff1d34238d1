/*
 * Pages a horizontal grid one cell width at a time. Dragging shifts the panel directly. On
 * release, MovePage picks a page from the last drag delta, clamps it to the page range, and raises
 * OnPageChangeEvent with the zero-based index if it changed. Update then eases the panel to that
 * page.
 */
using UnityEngine;
using System;

public class DragMovePagePanel : MonoBehaviour {
    /// <summary>
    /// The smallest last-frame delta on release that turns to the neighbouring page instead of
    /// snapping to the nearest one.
    /// </summary>
    public const float OperationDrag = 5f;
    public Action<int> OnPageChangeEvent;
    public Transform MovePanel;
    [SerializeField]
    private GameObject PrePageBtn;
    [SerializeField]
    private GameObject NextPageBtn;
    public int currentPage
    {
        get { return m_currentPage + 1; }
    }
    public int maxPage
    {
        get { return m_pageCount; }
    }

    public bool isFirstPage
    {
        get { return m_currentPage == 0; }
    }

    public bool isEndPage
    {
        get { return m_currentPage == m_pageCount - 1; }
    }

    private UIGrid m_grid;
    private float m_offset;
    private float m_dragOffset;
    private int m_pageCount;
    private int m_currentPage;
    private float m_targetPos;
    void Awake()
    {
        if (MovePanel == null)
        {
            MovePanel = transform.GetChild(0);
        }

        m_grid = MovePanel.GetComponent<UIGrid>();
        MovePanel.localPosition = Vector3.zero;
        // One cell width is one page, so page n sits at x = -n * m_offset.
        m_offset = m_grid.cellWidth;
    }

    void Start()
    {
        Refresh();
    }


    public void OnDrag(Vector2 delta)
    {
        m_dragOffset = delta.x;

        m_targetPos += m_dragOffset;
        MovePanel.localPosition = new Vector3(m_targetPos, 0, 0);
    }

    public void OnPress(bool isPressed) 
    {
        if (!isPressed) 
        {
            MovePage(m_dragOffset);
            m_dragOffset = 0;
        }
    }

    public void Refresh()
    {
        m_pageCount = m_grid.transform.childCount;
        MovePage(0);
        SetBtnActive();
    }

    void Update()
    {
        if (MovePanel.localPosition.x != m_targetPos)
        {
            MovePanel.localPosition = Vector3.Lerp(MovePanel.localPosition, new Vector3(m_targetPos, 0, 0), Time.deltaTime * 8);
        }
    }

    private void MovePage(float move)
    {
        float page = m_targetPos / m_offset;
        // Example with cell width 800 and target -1000, giving page -1.25. A delta of 8 gives
        // floor + 1 = -1, which is page 1. A delta of -8 gives ceil - 1 = -2, which is page 2. A
        // small delta rounds to -1, which is page 1.
        if (move >= OperationDrag)
        {
            page = Mathf.Floor(page) + 1;
        }
        else if (move <= -OperationDrag)
        {
            page = Mathf.Ceil(page) - 1;
        }
        else
        { page = Mathf.Round(page); }

        int p = (int)-page;
        if (p < 0)
        {
            p = 0;
        }
        else if (p >= m_pageCount)
        {
            p = m_pageCount - 1;
        }

        if (m_currentPage != p) 
        {
            m_currentPage = p;
            if (OnPageChangeEvent != null) 
            {
                OnPageChangeEvent.Invoke(m_currentPage);
            }
            SetBtnActive();
        }
        
        // The target is reset onto an exact page position even when the page is unchanged.
        m_targetPos = -m_currentPage * m_offset;
    }

    public void PrePage()
    {
        // A positive delta counts as a right swipe, which moves back one page.
        MovePage(OperationDrag);
    }

    public void NextPage()
    {
        MovePage(-OperationDrag);
    }

    public void SetBtnActive()
    {

        if (NextPageBtn != null)
        {
            NextPageBtn.SetActive(!isEndPage);

        }
        if (PrePageBtn != null)
        {
            PrePageBtn.SetActive(!isFirstPage);
        }
    }

}
