/*
 * Runs the shop screen, a paged grid of goods where one click selects an item and shows its
 * description. A second click on the same item starts a purchase. Each cell's name holds its goods
 * gid, and selection, description and purchase all read that gid back. BuyConfirm checks
 * affordability with ShopModel and opens a message box, whose Ok runs BuyGoods. BuyGoods then
 * redraws only the bought cell. The remaining buttons hand navigation to SceneManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopMgr : MonoSingleton<ShopMgr>
{
    [SerializeField]
    private DragMovePagePanel m_movePanel;
    [SerializeField]
    private Transform m_goodsDes;

    private DragMovePage m_dragMovePage;
    private List<Transform> m_items;

    /// <summary>
    /// Selected goods cell. It persists across Refresh, and only OnPageChange clears it.
    /// </summary>
    private Transform m_nowSelect = null;

    private void Awake()
    {
        m_movePanel.OnPageChangeEvent = OnPageChange;
        m_dragMovePage = m_movePanel.transform.ExComponent<DragMovePage>();
        m_items = new List<Transform>();
    }

    private void Start()
    {
        Refresh();
    }


    public void Refresh()
    {
        List<ShopItem> items = ShopModel.GetShopGoodsItem();
        m_dragMovePage.Refresh(items.Count, ref m_items);
        for (int i = 0, count = m_items.Count; i < count; i++)
        {
            Transform _trans = m_items[i];
            SetItemValue(_trans, items[i],i);
        }

        RefreshSelectItem();
    }

    private void SetItemValue(Transform trans, ShopItem data, int index)
    {
        // The gid, not the position, is stored in the name, so later lookups do not depend on page
        // order.
        trans.name = data.Gid.ToString();
        trans.ExComponent<OnClickHandle>().OnClickEvent = ItemClickEvent;
        trans.ExChild("select_bg").gameObject.SetActive(false);
        trans.ExSetIcon(data.Gid);
        // Cycles four cell styles by position, e.g. index 5 uses style 1. BuyGoods passes the
        // item's list index so a redrawn cell keeps its style.
        trans.ExComponent<TabGroup>().SetTab(index % 4);
        trans.ExChild("name_des").ExSetLocalLabel(data.NameId);
        // bCanBy chooses between showing the price and the unavailable tab.
        if (data.bCanBy)
        {
            Transform _price = trans.ExChild("price_root").ExComponent<TabGroup>().SetTab("have");
            _price.ExSetLabel(data.Price.ToString());
        }
        else
        {
            trans.ExChild("price_root").ExComponent<TabGroup>().SetTab("no_have");
        }
   
    }

    public void ItemClickEvent(Transform trans)
    {
        if (m_nowSelect == null || m_nowSelect != trans)
        {
            if (m_nowSelect != null)
            {
                m_nowSelect.GetFirstTransByName("select_bg").gameObject.SetActive(false);
            }
            m_nowSelect = trans;
            RefreshSelectItem();
            MusicManager.Instance.PlaySE("click");
        }
        else
        {
            BuyConfirm();
            MusicManager.Instance.PlaySE("double_click");
        }

    }

    public void RefreshSelectItem()
    {
        if (m_nowSelect != null)
        {
            m_nowSelect.GetFirstTransByName("select_bg").gameObject.SetActive(true);
            int gid = int.Parse(m_nowSelect.name);
            m_goodsDes.ExSetLocalLabel(ShopModel.GetGoodsByGid(gid).DesId);
        }
        else
        {
            m_goodsDes.ExSetLabel(string.Empty);
        }
    }

    public void OnPageChange(int page)
    {
        if (m_nowSelect != null)
        {
            m_nowSelect.GetFirstTransByName("select_bg").gameObject.SetActive(false);
            m_goodsDes.ExSetLabel(string.Empty);
            m_nowSelect = null;
        }
    }

    public void Return()
    {
        SceneManager.Instance.LoadLastScene();
    }

    public void CloseBtn()
    {
        SceneManager.Instance.LoadLastScene();
    }

    public void LotteryBtn()
    {
        SceneManager.Instance.LoadScene(SceneType.Lottery);
    }

    public void IndoorBtn()
    {
        SceneManager.Instance.LoadScene(SceneType.Indoor);
    }

    public void OutdoorBtn()
    {
        SceneManager.Instance.LoadScene(SceneType.Outdoor);
    }

    public void Close()
    {
        SceneManager.Instance.LoadLastScene();
    }

    public void BuyConfirm()
    {
        int gid = int.Parse(m_nowSelect.name);
        int price = 0;
        ShopItem item = ShopModel.GetGoodsByGid(gid);
        // Fills price by reference. A result of 0 means the item can be bought, 1 means the limit
        // is reached, and any other value means failure.
        int result = ShopModel.CanBuyGoods(gid, ref price);
        MessageBoxUI ui = WindowManager.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
        if (result == 0)
        {
            GoodsType type = IGoods.GetTypeByGid(gid);
            string name = LanguageModel.GetLabel(item.NameId);
            string label = string.Empty;
            // Food messages include the price. Other goods use a different text with only the
            // name.
            if (type == GoodsType.Gs_Food)
            {
                label = string.Format(LanguageModel.GetLabel((int)LANGUAGE.BUY_DECO_HINT), name, price);
            }
            else
            {
                label = string.Format(LanguageModel.GetLabel((int)LANGUAGE.BUY_SELL_DECO_HINT), name); 
            }

            ui.Refresh(string.Empty, label, MessageBoxType.MB_OkCancle);
            // The purchase runs only if the user confirms. The limit and failure cases show an
            // Ok-only box.
            ui.OnOkEvent = BuyGoods;
        }
        else if(result == 1)
        {
            ui.Refresh(string.Empty, LanguageModel.GetLabel((int)LANGUAGE.BUY_DECO_MAX), MessageBoxType.MB_Ok);
        }
        else
        {
            ui.Refresh(string.Empty, LanguageModel.GetLabel((int)LANGUAGE.BUY_DECO_FAIL), MessageBoxType.MB_Ok);
        }

    }

    public void BuyGoods()
    {
        int gid = int.Parse(m_nowSelect.name);
        ShopModel.BuyGoods(gid);
        ShopItem item = ShopModel.GetGoodsByGid(gid);
        // The item's position in the full list gives the same index % 4 style the cell had in
        // Refresh.
        int index = ShopModel.GetShopGoodsItem().IndexOf(item);
        SetItemValue(m_nowSelect, item, index);
        RefreshSelectItem();
    }

    public void Prepage()
    {
        m_movePanel.PrePage();

    }

    public void NextPage()
    {
        m_movePanel.NextPage();
    }

}
