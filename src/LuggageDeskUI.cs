/*
 * Two-panel window for packing items: a luggage panel with 4 slots and a desk panel with 8, placed
 * side by side under m_packMoveRoot, which slides to show one or the other. Each slot's transform
 * name is overwritten with the item id it shows, and OpenPack and SelectPack read that name back.
 * Clicking a slot stores its index and panel in m_selectIndex and m_bLuggage, then opens PackageUI
 * filtered to the slot's goods type. PackageUI's click calls SelectPack, which swaps the item into
 * LuggageDeskModel and redraws that slot. Locking the luggage disables and greys out its slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LuggageDeskUI : PopUIBase
{

    /// <summary>
    /// Length in seconds of the DOTween slide between the two panels.
    /// </summary>
    public float moveTime = 0.25f;

    [SerializeField]
    GameObject m_packMoveRoot;

    [SerializeField]
    Transform m_luggageOkBtn;

    /// <summary>
    /// Negative of the desk panel's local x. Moving the shared root there brings the desk panel to
    /// where the luggage panel sat; with the desk at x=800, the root moves to -800.
    /// </summary>
    private float m_move = 0f;

    //行李
    private Transform m_luggageRoot;
    /// <summary>
    /// Fixed order: 0 food, 1 luck, 2 and 3 tools. These indices match the OnLuggage* handlers and
    /// the model's list.
    /// </summary>
    private List<Transform> m_luggages;

    //桌子
    private Transform m_deskRoot;
    /// <summary>
    /// Fixed order: 0 and 1 food, 2 and 3 luck, 4 to 7 tools. These indices match the OnDesk*
    /// handlers.
    /// </summary>
    private List<Transform> m_desks;

    //tab类型
    private LuggageDeskTabType m_tabType;

    //点击
    //索引值
    private int m_selectIndex;
    private bool m_bLuggage;

    void Awake()
    {
        m_move = -transform.ExChild("desk_tab_root").localPosition.x;

        m_luggageRoot = transform.ExChild("lugage_tab_root");
        // The constant is only a capacity hint. The list ends up with exactly as many entries as
        // there are Add calls below.
        m_luggages = new List<Transform>(LuggageDeskModel.LUGGAGE_COUNT);
        m_luggages.Add(m_luggageRoot.ExChild("food_root"));
        m_luggages.Add(m_luggageRoot.ExChild("luck_root"));
        m_luggages.Add(m_luggageRoot.ExChild("tools1"));
        m_luggages.Add(m_luggageRoot.ExChild("tools2"));

        m_deskRoot = transform.ExChild("desk_tab_root");
        m_desks = new List<Transform>(LuggageDeskModel.DESK_COUNT);
        m_desks.Add(m_deskRoot.ExChild("food1"));
        m_desks.Add(m_deskRoot.ExChild("food2"));
        m_desks.Add(m_deskRoot.ExChild("luck1"));
        m_desks.Add(m_deskRoot.ExChild("luck2"));
        m_desks.Add(m_deskRoot.ExChild("tools1"));
        m_desks.Add(m_deskRoot.ExChild("tools2"));
        m_desks.Add(m_deskRoot.ExChild("tools3"));
        m_desks.Add(m_deskRoot.ExChild("tools4"));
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
        // Shows the panel-switch buttons again in case TabLock(true) hid them.
        TabLock(false);
        RefreshLuggage();
        RefreshDesk();
        RefreshLuggageLock();
    }

    public void RefreshLuggage()
    {
        LuggageData data = LuggageDeskModel.GetLuggageItem();
        int len = m_luggages.Count;
        for (int i = 0; i < len; i++)
        {
            // data.list is read at each slot index, so it needs at least as many entries as there
            // are slots.
            SetItemValue(m_luggages[i], data.list[i]);
        }
    }

    public void RefreshDesk()
    {
        DeskData data = LuggageDeskModel.GetDeskItem();
        int len = m_desks.Count;
        for (int i = 0; i < len; i++)
        {
            SetItemValue(m_desks[i], data.list[i]);
        }
    }

    public void RefreshLuggageLock()
    {
        int len = m_luggages.Count;
        for (int i = 0; i < len; i++)
        {
          // Each slot's collider is turned off and its texture tinted gray while the luggage is
          // locked.
          m_luggages[i].ExComponent<BoxCollider>().enabled = !LuggageDeskModel.IsLuggageLock();
          m_luggages[i].ExTexture().color = LuggageDeskModel.IsLuggageLock() ? Color.gray : Color.white;
        }

    }

    void SetItemValue(Transform trans, int gid)
    {
        // The name becomes the gid as text, which OpenPack and SelectPack parse back. The "sp"
        // child is shown when the gid is not a valid item.
        trans.name = gid.ToString();
        trans.ExSetIcon(gid);
        trans.ExChild("sp").ExSetActive(!ItemModel.IsValidGID(gid));
    }

    /// <summary>
    /// Chooses the panel from the m_bLuggage field, reloads the gid at index from the model and
    /// redraws only that slot.
    /// </summary>
    void RefreshItem(int index, bool bLuggage)
    {
        int gid = 0;
        Transform trans = null;
        if (m_bLuggage)
        {
            gid = LuggageDeskModel.GetLuggageItem().list[index];
            trans = m_luggages[index];
        }
        else
        {
            gid = LuggageDeskModel.GetDeskItem().list[index];
            trans = m_desks[index];
        }

        SetItemValue(trans, gid);
    }






    Transform GetCurSelectTrans()
    {
        if (m_bLuggage)
        {
            return m_luggages[m_selectIndex];
        }
        else
        {
            return m_desks[m_selectIndex];
        }
    }

    /// <summary>
    /// All tool slots across both panels: luggage 2 and 3, desk 4 to 7.
    /// </summary>
    List<Transform> GetToolsTransList()
    {
        List<Transform> list = new List<Transform>();
        list.Add(m_luggages[2]);
        list.Add(m_luggages[3]);
        list.Add(m_desks[4]);
        list.Add(m_desks[5]);
        list.Add(m_desks[6]);
        list.Add(m_desks[7]);

        return list;
    }

    /// <summary>
    /// All luck slots across both panels: luggage 1, desk 2 and 3.
    /// </summary>
    List<Transform> GetLuckTransList()
    {
        List<Transform> list = new List<Transform>();
        list.Add(m_luggages[1]);
        list.Add(m_desks[2]);
        list.Add(m_desks[3]);
        return list;
    }

    public void SetTab(LuggageDeskTabType tabType, bool animation = true)
    {
        // Returning early when the tab is unchanged avoids restarting the slide tween.
        if (m_tabType == tabType)
        {
            return;
        }

        m_tabType = tabType;

        if (m_tabType == LuggageDeskTabType.Luggage)
        {
            //向右移动0
            if (animation)
            {
                m_packMoveRoot.transform.DOLocalMove(Vector3.zero, moveTime);
            }
            else
            {
                m_packMoveRoot.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            //向左移动
            if (animation)
            {
                // Passing false for animation jumps straight to the position instead of tweening.
                m_packMoveRoot.transform.DOLocalMove(new Vector3(m_move, 0), moveTime);
            }
            else
            {
                m_packMoveRoot.transform.localPosition = new Vector3(m_move, 0);
            }
        }
    }

    /// <summary>
    /// Hides or shows both panel-switch buttons together. The default argument hides them.
    /// </summary>
    public void TabLock(bool bLock = true)
    {
        m_packMoveRoot.transform.ExChild("desk_pre_btn").gameObject.SetActive(!bLock);
        m_packMoveRoot.transform.ExChild("lugage_next_btn").gameObject.SetActive(!bLock);
    }

    public void OpenPack(GoodsType type = GoodsType.Gs_Food)
    {
        // Each opened PackageUI's click is routed back to SelectPack.
        PackageUI packageUI =
            GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.PackageUI) as PackageUI;
        packageUI.SetStyle(PackageStyle.CanSelect);
        packageUI.SetTab(type, false, true);
        packageUI.OnClickEvent = SelectPack;

        //tag显示
        List<Transform> list = null;
        // Only tools and amulets get extra tags. Food slots are not tagged here.
        if (type == GoodsType.Gs_Tools)
        {
            list = GetToolsTransList();
        }
        else if (type == GoodsType.Gs_Amulet)
        {
            list = GetLuckTransList();
        }

        if (list != null)
        {
            int gid = 0;
            int len = list.Count;
            for (int i = 0; i < len; i++)
            {
                // A slot whose name is not an integer is skipped. Every permanent item already
                // placed in a slot of the same kind is tagged with false, including the current
                // slot.
                if (int.TryParse(list[i].name, out gid))
                {
                    if (ItemModel.IsPermanent(gid))
                    {
                        packageUI.SetSelectTag(gid, false);
                    }
                }
            }
        }

        Transform trans = GetCurSelectTrans();
        int selectGid = 0;
        if (int.TryParse(trans.name, out selectGid))
        {
            // The current slot's item is tagged with true last, so it overrides the false tag set
            // in the loop above.
            packageUI.SetSelectTag(selectGid, true);
        }
    }

    public void SelectPack(Transform trans)
    {
        // int.Parse throws if the clicked transform's name is not an integer, so package entries
        // must be named by gid.
        int gid = int.Parse(trans.name);
        LuggageDeskModel.Swap(gid, m_selectIndex, m_bLuggage);
        RefreshItem(m_selectIndex, m_bLuggage);

        GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.PackageUI);
    }

    public void LockLuggage(bool bLock)
    {
        // Does nothing if the luggage is already in the requested state.
        if (LuggageDeskModel.IsLuggageLock() == bLock)
        {
            return;
        }

        // Locking is refused while the luggage food slot is empty: a message box shows label 88
        // and the state is left as it was. Unlocking is never blocked.
        if (bLock && LuggageDeskModel.IsLuggageFoodEmpty())
        {
            MessageBoxUI messageBoxUI =
              GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
            string str = LanguageModel.GetLabel(88);
            messageBoxUI.Refresh(string.Empty, str, MessageBoxType.MB_Ok);
            return;
        }

        LuggageDeskModel.LockLuggage(bLock);
        RefreshLuggageLock();
    }

    public void OnLuggageOk()
    {
        Close();
    }

    public void OnLuggageLock()
    {
        LockLuggage(!LuggageDeskModel.IsLuggageLock());
    }

    public void OnDeskOk()
    {
        Close();
    }

    public void OnDeskClear()
    {
        MessageBoxUI messageBoxUI =
            GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
        messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(113), MessageBoxType.MB_OkCancle);
        // The desk is cleared and redrawn only if the player confirms with OK.
        messageBoxUI.OnOkEvent = delegate()
        {
            LuggageDeskModel.ClearDesk();
            RefreshDesk();
        };
    }

    public void OnDeskPre()
    {
        SetTab(LuggageDeskTabType.Luggage);

        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
    }

    public void OnLuggageNext()
    {
        SetTab(LuggageDeskTabType.Desk);

        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
    }

    public void OpenPackFood()
    {
        OpenPack(GoodsType.Gs_Food);
    }

    public void OpenPackLuck()
    {
        OpenPack(GoodsType.Gs_Amulet);
    }

    public void OpenPackTools()
    {
        OpenPack(GoodsType.Gs_Tools);
    }




    //luggage food
    public void OnLuggageFood()
    {
        // Luggage slot 0 is the food slot (see m_luggages).
        m_selectIndex = 0;
        m_bLuggage = true;
        OpenPackFood();
    }

    public void OnLuggageLuck()
    {
        m_selectIndex = 1;
        m_bLuggage = true;
        OpenPackLuck();
    }

    public void OnLuggageTools1()
    {
        m_selectIndex = 2;
        m_bLuggage = true;
        OpenPackTools();
    }

    public void OnLuggageTools2()
    {
        m_selectIndex = 3;
        m_bLuggage = true;
        OpenPackTools();
    }


    //desk food
    public void OnDeskFood1()
    {
        // Desk slots 0 and 1 hold food, 2 and 3 luck, and 4 to 7 tools (see m_desks).
        m_selectIndex = 0;
        m_bLuggage = false;
        OpenPackFood();
    }

    public void OnDeskFood2()
    {
        m_selectIndex = 1;
        m_bLuggage = false;
        OpenPackFood();
    }

    //desk luck
    public void OnDeskLuck1()
    {
        m_selectIndex = 2;
        m_bLuggage = false;
        OpenPackLuck();
    }

    public void OnDeskLuck2()
    {
        m_selectIndex = 3;
        m_bLuggage = false;
        OpenPackLuck();
    }
    //desk tools
    public void OnDeskTools1()
    {
        m_selectIndex = 4;
        m_bLuggage = false;
        OpenPackTools();
    }

    public void OnDeskTools2()
    {
        m_selectIndex = 5;
        m_bLuggage = false;
        OpenPackTools();
    }

    public void OnDeskTools3()
    {
        m_selectIndex = 6;
        m_bLuggage = false;
        OpenPackTools();
    }

    public void OnDeskTools4()
    {
        m_selectIndex = 7;
        m_bLuggage = false;
        OpenPackTools();
    }
}
