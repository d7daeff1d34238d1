/*
 * Runs the ticket lottery. DoLottery spends lotteryConsume tickets, draws a prize through
 * RandomUtil.LottoGoods, adds one of it to the package and saves. The other methods read config to
 * describe prizes, and the probabilities come from the common config.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotteryModel
{
    public static int lotteryConsume   //一次抽奖消耗的票数
    {
        get { return GameConfig.Common(1, 1).TicketNum; }
    }

    public static bool CanDoLottery()
    {
        int ticket = MoneyModel.GetTicket();
        return ticket >= lotteryConsume;
    }

    public static void DoLottery(ref int gid, ref LotteryType type)
    {
        // With too few tickets nothing changes, and the caller's gid and type keep the values they
        // were passed in with.
        if (!CanDoLottery())
        {
            return;
        }
        
        // Tickets are taken before the draw. The draw writes gid and type back to the caller
        // through the ref parameters.
        Singleton<PlayerData>.Instance.ticket.Reduce(lotteryConsume);
        RandomUtil.LottoGoods(ref gid, ref type);
        PackageModel.AddPackItem(gid, 1);

        Singleton<PlayerData>.Instance.Save();

    }

    public static List<int> GetPrizeList(LotteryType type)
    {
        List<int> prizeList = new List<int>();

        int iType = (int)type;
        int count = GameConfig.Lotto_Num(iType);
        for (int i = 0; i < count; i++)
        {
            // Lotto config indices start at 1, so loop index 0 reads entry 1.
            cfg_Lotto info = GameConfig.Lotto(iType, i + 1);
            prizeList.Add(info.Gid);
        }

        return prizeList;
    }

    public static int GetItemDesByGid(int gid)
    {
        cfg_Goods goodsCfg = GoodsUtil.GetGoodsCfg(gid);
        return goodsCfg.DesShop;
    }

    public static int GetItemNameByGid(int gid)
    {
        cfg_Goods goodsCfg = GoodsUtil.GetGoodsCfg(gid);
        return goodsCfg.DesName;
    }

    public static int[] GetProbs()
    {
        return GameConfig.Common(1, 1).LottleProp;
    }
}
