/*
 * Tips pop-up whose TabGroup has a tab for each TipsType. SetTipsType shows a tab, fills the
 * player's name into the label of the Phtot, GoOut and ComeBack tips, and plays the pop animation
 * on that tab. SetGainMoneyTicket shows a money or money-and-ticket gain under "status7" and also
 * credits it. RefreshFriendName and RefreshTitle fill in the parameter of the tab shown.
 */
using UnityEngine;

public class TipsUI : PopUIBase
{
    [SerializeField]
    private TabGroup m_tabGroup;

    void Awake()
    {
        // If no TabGroup is assigned in the inspector, one is fetched from this transform.
        if(m_tabGroup==null)            
            m_tabGroup = transform.ExComponent<TabGroup>();
    }

    public override void Close()
    {
        base.Close();
    }

    public void SetTipsType(TipsType type)
    {
        // The TipsType value is used directly as the tab index.
        Transform tabTrans = m_tabGroup.SetTab((int)type);     

        switch (type)
        {
            case TipsType.Phtot:
                tabTrans.ExLocalLabel().RefreshParam(PlayerModel.GetName());                
                break;
            case TipsType.GoOut:
                tabTrans.ExLocalLabel().RefreshParam(PlayerModel.GetName());                
                break;
            case TipsType.ComeBack:
                tabTrans.ExLocalLabel().RefreshParam(PlayerModel.GetName());
                break;
            case TipsType.GainTreasureSp:
                break;
        }
        WindowManager.Instance.PlayPopAnimation(tabTrans);
    }

    public void SetGainMoneyTicket(int money, int ticket=0)
    {
        Transform statusRoot =  transform.ExChild("status7");
        // A ticket count of zero shows tab 0 with money only; for example (100, 5) shows tab 1
        // with 100 and 5.
        if (ticket == 0)
        {
            Transform tabTrans = statusRoot.ExChild("tab_root").ExSetTab(0);
            tabTrans.ExChild("flower_root").ExSetLabel(money.ToString());
        }       
        else
        {
            Transform tabTrans = statusRoot.ExChild("tab_root").ExSetTab(1);
            tabTrans.ExChild("flower_root").ExSetLabel(money.ToString());
            tabTrans.ExChild("ticket_root").ExSetLabel(ticket.ToString());
        }
        // Showing the gain also credits it, so each call adds the money and tickets once more.
        MoneyModel.AddMoney(money);
        MoneyModel.AddTicket(ticket);
    }

    public void RefreshFriendName(int friendID)
    {
        m_tabGroup.currentTab.ExLocalLabel().RefreshParam(OutdoorModel.GetFriendName(friendID));
    }

    public void RefreshTitle(int index)
    {
        TitleItem item = TitleModel.GetTitleByIndex(index);
        // Uses the DesId of the title at that index as the label parameter.
        m_tabGroup.currentTab.ExSetLocalLabelParam(item.DesId);
    }
}
