// The shop and the lottery, through the scenes' managers and the windows they open.
using UnityEngine;
using Xunit;

public class ShopTests
{
    static PlayerData Data
    {
        get { return Singleton<PlayerData>.Instance; }
    }

    // a game after the guide with this much money, in the shop by the outdoor shop button
    static void OpenShop(int money)
    {
        GameHarness.StartAfterGuide();
        // The asserts below treat the given amount as the whole balance (50 less a price of 20
        // leaves 30), so the started game holds no money here; 30 frames cover the change into the
        // Shop scene.
        Data.money.Add(money);
        GameHarness.Tap("UI Root/Outdoor", "ShopBtn");
        GameHarness.Frames(30);
    }

    // a goods' item tapped twice: selected, then the buy question
    static string TapTwice(int gid)
    {
        // The first tap selects the item and the second on the same item asks to buy; after two
        // frames the message box's text is returned, whichever answer the buy gives.
        GameHarness.Tap("UI Root/Shop/movePanel/MovePanel/item/" + gid, "OnClick");
        GameHarness.Tap("UI Root/Shop/movePanel/MovePanel/item/" + gid, "OnClick");
        GameHarness.Frames(2);
        return GameHarness.Find("UI Root/MessageBoxUI/contentLb").GetComponent<UILabel>().text;
    }

    static int Count(int gid)
    {
        IGoods goods = Data.repository.FindGoods(gid);
        // A goods entry that is missing and one that is not Valid both count as 0, so both read as
        // none owned.
        return goods == null || !goods.Valid() ? 0 : goods.Count;
    }

    [Fact]
    public void AGoodIsSelectedAndBoughtWithCloverMoney()
    {
        OpenShop(50);
        Assert.Equal("Shop", GameHarness.Scene);
        GameHarness.Tap("UI Root/Shop/movePanel/MovePanel/item/100001", "OnClick");
        // A single tap only selects: the description label shows the goods' shop description.
        Assert.Equal(LanguageModel.GetLabel(GoodsUtil.GetGoodsCfg(100001).DesShop),
            GameHarness.Find("UI Root/Shop/goodsDes").GetComponent<UILabel>().text);

        GameHarness.Tap("UI Root/Shop/movePanel/MovePanel/item/100001", "OnClick");
        GameHarness.Frames(2);
        string name = LanguageModel.GetLabel(GoodsUtil.GetGoodsCfg(100001).DesName);
        // BUY_DECO_HINT is filled with the goods' name and its price 20; after OK the balance is
        // 30, one 100001 is owned and the goods stays buyable.
        Assert.Equal(string.Format(LanguageModel.GetLabel((int)LANGUAGE.BUY_DECO_HINT), name, 20),
            GameHarness.Find("UI Root/MessageBoxUI/contentLb").GetComponent<UILabel>().text);
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        Assert.Equal(30, MoneyModel.GetMoney());
        Assert.Equal(1, Count(100001));
        Assert.True(ShopModel.GetGoodsByGid(100001).bCanBy);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TooLittleMoneyOrASoldOutGoodBuysNothing()
    {
        OpenShop(290);
        // With 290 the buy of 300001 answers BUY_DECO_FAIL, and neither money nor count changes.
        Assert.Equal(LanguageModel.GetLabel((int)LANGUAGE.BUY_DECO_FAIL), TapTwice(300001));
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        Assert.Equal(290, MoneyModel.GetMoney());
        Assert.Equal(0, Count(300001));

        // a tool sells once: bought, it is sold out, also after a new start
        TapTwice(300004);
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        // 300004 costs 250 here (290 - 250 = 40); with 540 the second try answers BUY_DECO_MAX and
        // charges nothing, and bCanBy stays false after a restart.
        Assert.Equal(40, MoneyModel.GetMoney());
        Assert.Equal(1, Count(300004));
        Data.money.Add(500);
        Assert.Equal(LanguageModel.GetLabel((int)LANGUAGE.BUY_DECO_MAX), TapTwice(300004));
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        Assert.Equal(540, MoneyModel.GetMoney());
        Assert.Equal(1, Count(300004));
        GameHarness.Start(true);
        Assert.False(ShopModel.GetGoodsByGid(300004).bCanBy);
        Assert.Empty(UnityHost.Errors);
    }
}

public class LotteryTests
{
    static PlayerData Data
    {
        get { return Singleton<PlayerData>.Instance; }
    }

    // a game after the guide with these tickets, in the lottery by the outdoor lottery button
    static void OpenLottery(int tickets)
    {
        GameHarness.StartAfterGuide();
        Data.ticket.Add(tickets);
        GameHarness.Tap("UI Root/Outdoor", "LotteryBtn");
        GameHarness.Frames(30);
    }

    [Fact]
    public void ADrawTakesTheTicketsAndGivesAPrizeOfItsGrade()
    {
        OpenLottery(6);
        // Label 28 filled with 5 is the cost shown, so 6 tickets leave 1 after one draw.
        Assert.Equal(string.Format(LanguageModel.GetLabel(28), 5),
            GameHarness.Find("UI Root/Lottery/lottertDetail/consume_des_lb").GetComponent<UILabel>().text);
        GameHarness.Tap("UI Root/Lottery", "DoLotteryBtn");
        Assert.Equal(1, MoneyModel.GetTicket());
        // The prize is the first Valid goods; the repository holds none before a draw, as the next
        // test shows.
        Goods prize = Data.repository.GoodsList.Find(g => g.Valid());
        Assert.NotNull(prize);

        TabGroup pages = GameHarness.Find("UI Root/DoingLotteryUI/pages").GetComponent<TabGroup>();
        Assert.Equal("page1", pages.currentTab.name);
        // A Next tap right away stays on page1; after 61 frames it turns to page2, whose lb_group
        // tab name is the grade, parsed to a LotteryType whose prize list must hold the prize; 61
        // more frames and Next closes the window.
        GameHarness.Tap("UI Root/DoingLotteryUI", "Next");
        Assert.Equal("page1", pages.currentTab.name);
        GameHarness.Frames(61);
        GameHarness.Tap("UI Root/DoingLotteryUI", "Next");
        Assert.Equal("page2", pages.currentTab.name);
        string grade = GameHarness.Find("UI Root/DoingLotteryUI/pages/page2/lb_group").GetComponent<TabGroup>().currentTab.name;
        Assert.Contains(prize.mGid, LotteryModel.GetPrizeList((LotteryType)int.Parse(grade)));
        Assert.Equal(LanguageModel.GetLabel(10089, LanguageModel.GetLabel(prize.NameId)),
            GameHarness.Find("UI Root/DoingLotteryUI/pages/page2").GetComponent<UILabel>().text);
        GameHarness.Frames(61);
        GameHarness.Tap("UI Root/DoingLotteryUI", "Next");
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.DoingLotteryUI));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TooFewTicketsDrawNothing()
    {
        // 4 tickets are below the cost of 5, so the draw answers label 46, takes nothing, opens no
        // DoingLotteryUI and gives no prize.
        OpenLottery(4);
        GameHarness.Tap("UI Root/Lottery", "DoLotteryBtn");
        GameHarness.Frames(2);
        Assert.Equal(LanguageModel.GetLabel(46), GameHarness.Find("UI Root/MessageBoxUI/contentLb").GetComponent<UILabel>().text);
        Assert.Equal(4, MoneyModel.GetTicket());
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.DoingLotteryUI));
        Assert.DoesNotContain(Data.repository.GoodsList, g => g.Valid());
    }

    [Fact]
    public void ThePrizeListShowsEachGradeAndTheOdds()
    {
        OpenLottery(0);
        GameHarness.Tap("UI Root/Lottery", "LotteryDetailBtn");
        GameHarness.Frames(2);
        // With no tab pressed the grid already lists 300004; tab 3 sets the header to "3" and the
        // grid to 200005 then 100017.
        Assert.NotNull(GameHarness.Find("UI Root/PrizeDetailUI/drag/grid/300004"));
        GameHarness.Tap("UI Root/PrizeDetailUI/tab_btns/3", "OnClick");
        Assert.Equal("3", GameHarness.Find("UI Root/PrizeDetailUI/drag/head_root").GetComponent<TabGroup>().currentTab.name);
        Transform grid = GameHarness.Find("UI Root/PrizeDetailUI/drag/grid").transform;
        Assert.Equal(new[] { "200005", "100017" }, new[] { grid.GetChild(0).name, grid.GetChild(1).name });

        GameHarness.Tap("UI Root/PrizeDetailUI", "LotteryProbBtn");
        GameHarness.Frames(2);
        // Label 10072 is filled with the first five odds of the Common(1, 1) LottleProp, in order.
        int[] p = GameConfig.Common(1, 1).LottleProp;
        Assert.Equal(string.Format(LanguageModel.GetLabel(10072), p[0], p[1], p[2], p[3], p[4]),
            GameHarness.Find("UI Root/LotteryProbUI/lb").GetComponent<UILabel>().text);
        Assert.Empty(UnityHost.Errors);
    }
}
