/*
 * Builds the recharge list shown in the UI from pay config group 1, keeping entries whose bShowUI
 * is 1. A payment is started by an index into that same list, after the mask window is opened.
 */
using System.Collections.Generic;

/// <summary>
/// 充值
/// </summary>
public class PayModel
{
    //界面上显示的充值项
    public static List<PayInfoItem> GetPayList()
    {
        List<PayInfoItem> list = new List<PayInfoItem>();
        for (int i = 1, count = GameConfig.Pay_Num(1); i <= count; ++i)
        {
            cfg_Pay cfg = GameConfig.Pay(1, i);
            if (cfg != null && cfg.bShowUI == 1)
            {
                list.Add(new PayInfoItem() { payNum = cfg.Rmb, money = cfg.MoneyCount, ticket = cfg.TicketCount, waresID = cfg.WaresID });
            }
        }
        return list;
    }

    //遮罩等sdk的回答关闭
    public static void DoPay(int index)
    {
        GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MaskUI);
        // index counts only the shown entries, because the list is rebuilt here with the same
        // filter, not the config order.
        xUtils.doPay(GetPayList()[index].waresID);
    }
}
