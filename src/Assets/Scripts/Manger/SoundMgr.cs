/*
 * Lists sound items for one of two tabs and opens a detail window when an item is clicked. Refresh
 * rebuilds the grid from SoundModel for a tab. Each cell's name packs the item id and type so that
 * ItemBtn can decode both. Deleting from the detail window rebuilds the current tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundMgr : MonoSingleton<SoundMgr>
{
    [SerializeField]
    private UIScrollView m_scrollView;

    private SoundType m_tabType;

    private ObjInstantian m_objInstantian;
    private List<Transform> m_items;

    private UIGrid m_grid;

    private void Awake()
    {
        m_grid = m_scrollView.transform.GetOneCom<UIGrid>();
        m_items = new List<Transform>();
        m_objInstantian = new ObjInstantian();
        m_objInstantian.Init(m_grid.transform);
        // Forced so the first build happens even if m_tabType's default equals Normal. _1TabBtn
        // then finds Normal already shown and only plays the sound.
        Refresh(SoundType.Normal, true);
        _1TabBtn();

    }


    public void Refresh(SoundType tab, bool refresh = false)
    {

        if (m_tabType == tab && !refresh)
        {
            return;
        }
        m_tabType = tab;
        List<SoundItem> list = SoundModel.GetSoundItemList(tab);
        m_objInstantian.Instantiate(list.Count, ref m_items);
        m_grid.Reposition();
        for (int i = 0, count = m_items.Count; i < count; i++)
        {
            Transform _trans = m_items[i];
            SetItemValue(_trans, list[i]);
        }
    }

    private void SetItemValue(Transform trans, SoundItem data)
    {
        // Encodes id and type as id * 10 + type, e.g. id 7 with type 1 gives "71". This
        // round-trips only while the type value is 0 to 9.
        trans.name = (data.id * 10 + (int)data.type).ToString();
        trans.GetComponent<OnClickHandle>().OnClickEvent = ItemBtn;
        trans.ExSetTab((int)data.type);
    }


    public void ItemBtn(Transform trans)
    {
        MusicManager.Instance.PlaySE("click");
        int typeId = int.Parse(trans.name);
        // Undoes the encoding: 71 / 10 = 7 for the id and 71 % 10 = 1 for the type.
        int id = typeId / 10;
        SoundType type = (SoundType)(typeId % 10);
        OpenDetail(id, type);
    }

    public void Close()
    {
        SceneManager.Instance.LoadLastScene();
    }

    public void OpenDetail(int id, SoundType type)
    {
        SoundDetailUI ui = WindowManager.Instance.OpenWindow(WindowDef.SoundDetailUI) as SoundDetailUI;
        ui.Refresh(id, type);
        ui.OnDeleteEvent = delegate()
        {
            Refresh(m_tabType, true);
        };
    }

    public void _1TabBtn()
    {
        MusicManager.Instance.PlaySE("click");
        Refresh(SoundType.Normal);
    }

    public void _2TabBtn()
    {
        MusicManager.Instance.PlaySE("click");
        Refresh(SoundType.Rare);
    }
}
