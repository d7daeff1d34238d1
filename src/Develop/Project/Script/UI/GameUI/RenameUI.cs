/*
 * Rename pop-up with a title picker. Open fills the name input with the player's name, shows the
 * current title on "title_select_btn" and hides the picker panel. The picker has TitleMaxCount
 * slots: each first shows as locked, then each owned title fills the slot at its index minus one.
 * Picking a title selects it and closes the panel, and OK renames the player and closes the
 * window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RenameUI : PopUIBase {

    [SerializeField]
    private GameObject m_titleObj;

    [SerializeField]
    private UIGrid m_titleGrid;

    [SerializeField]
    private UIInput m_nameInput;

    private ObjInstantian m_titleObjIns;
    private List<Transform> m_titleItems;

    void Awake()
    {
        m_titleObjIns = new ObjInstantian();
        m_titleObjIns.Init(m_titleGrid.transform);
        m_titleItems = new List<Transform>();
    }

    public override void Open(System.Collections.Hashtable param = null)
    {
        base.Open(param);
        Refresh();
        CloseTitleSelect();
    }
    
    public void Refresh()
    {
        m_nameInput.value = PlayerModel.GetName();
        // The current name also becomes the input's default text.
        m_nameInput.defaultText = m_nameInput.value;
        RefreshTitle();
    }

    public void RefreshTitle()
    {
        TitleItem item = TitleModel.GetCurTitle();
        // A missing title, or one with DesId or index 0, shows an empty label.
        if (item == null || item.DesId==0 || item.index ==0)
            transform.ExChild("title_select_btn").ExSetLabel(string.Empty);
        else
            transform.ExChild("title_select_btn").ExSetLocalLabel(item.DesId);
    }

    public void Return()
    {
        // Return closes the picker first if it is open, and only then the window.
        if (m_titleObj.activeSelf)
            CloseTitleSelect();
        else
            Close();
    }

    public void NameInputChange()
    {
        // Strips the platform newline so the name stays one line.
        m_nameInput.value = m_nameInput.value.Replace(System.Environment.NewLine, string.Empty);
    }

    public void OkBtn()
    {
        PlayerModel.Rename(m_nameInput.value);
        Close();
    }

    public void OpenTitleSelect()
    {
        m_titleObj.SetActive(true);
        RefreshAllTitle();
    }

    public void CloseTitleSelect()
    {
        m_titleObj.SetActive(false);
    }

    public void RefreshAllTitle()
    {
        // Every slot is first reset to the locked look so slots from an earlier refresh carry no
        // stale title.
        m_titleObjIns.Instantiate(TitleModel.TitleMaxCount, ref m_titleItems);

        for (int i = 0, imax = m_titleItems.Count; i < imax; ++i)
        {
            Transform item = m_titleItems[i];
            SetItemValue(item, null);
        }
        List<TitleItem> titles = TitleModel.GetTitleItemList();

        for (int i = 0, imax = titles.Count; i < imax; ++i)
        {
            // Title indexes start at 1, so index 1 fills slot 0; each index must lie between 1 and
            // TitleMaxCount.
            SetItemValue(m_titleItems[titles[i].index-1], titles[i]);
        }
        m_titleGrid.Reposition();       
    }


    void SetItemValue(Transform trans, TitleItem data)
    {
        if (data == null)
        {
            // Locked slots are named "-1" and get no click handler assigned here.
            trans.name = "-1";
            trans.ExComponent<UISprite>().color = Color.gray;
            trans.ExSetLabel("？？？？？");
        }
        else
        {
            trans.name = data.index.ToString();
            trans.ExComponent<UISprite>().color = Color.white;

            OnClickHandle handle = trans.gameObject.AddMissingComponent<OnClickHandle>();
            handle.OnClickEvent = TitleItemBtn;
            trans.ExSetLocalLabel(data.DesId);
        }
    }

    void TitleItemBtn(Transform trans)
    {
        // The slot name is the title index set in SetItemValue.
        int id = int.Parse(trans.name);
        TitleModel.SelectTitle(id);
        RefreshTitle();
        CloseTitleSelect();
    }
}
