// Travel (TimeLine's home/travel state machine, driven by the GM panel's time step) and the GM panel (FuncTest:
// shown by a double click, each button).
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TravelTests
{
    static PlayerData Data
    {
        get { return PlayerData.Instance; }
    }

    static bool Open(WindowDef w)
    {
        return WindowManager.Instance.IsWindowOpen(w);
    }

    // closes the window on show and names it (a tip by its tab); null when none is left
    static string CloseShown()
    {
        // Checks the windows in this fixed order and closes only the first open one, waiting three
        // frames before the next call, so repeated calls list the shown windows and tips one at a
        // time; a detail window open together with a tip is reported first.
        WindowDef[] windows = { WindowDef.PhotoDetailUI, WindowDef.GainTreasureSpUI, WindowDef.SoundDetailUI, WindowDef.DairyDetailUI, WindowDef.TipsUI };
        foreach (WindowDef w in windows)
        {
            if (!Open(w))
                continue;
            string name = w.ToString();
            if (w == WindowDef.TipsUI)
                name = GameHarness.Find("UI Root/TipsUI/tabs").GetComponent<TabGroup>().currentTab.name;
            GameHarness.Tap("UI Root/" + w, "Close");
            GameHarness.Frames(3);
            return name;
        }
        return null;
    }

    [Fact]
    public void TheGmTimeStepTakesThePackedFrogOnATripAndItsEventsShowInTurn()
    {
        GameHarness.StartAfterGuide();
        GameHarness.OpenGm();
        // The GM "商品" button supplies the goods; the luggage desk's food slot then takes the first
        // package item, and OK packs it as the trip's food.
        GameHarness.Gm("商品");
        GameHarness.Tap("UI Root/Outdoor", "IndoorBtn");
        GameHarness.Frames(30);
        GameHarness.Tap("UI Root/Indoor", "LuggageBtn");
        GameHarness.Frames(3);
        GameHarness.Tap("UI Root/LuggageDeskUI", "OnLuggageFood");
        GameHarness.Frames(3);
        GameHarness.Tap("UI Root/PackageUI", "SelectItem", 0);
        GameHarness.Tap("UI Root/LuggageDeskUI", "OnLuggageOk");
        GameHarness.Frames(3);
        Assert.True(Data.package.HaveFood());

        int steps = 0, before = Data.Postcards.Count;
        // One steps counter bounds both waits: at most 10 presses to leave, and up to 30 presses
        // in all before the frog must be home.
        while (!Data.IsOutDoor && steps++ < 10)
            GameHarness.Gm("过1分钟");
        Assert.True(Data.fuPackage.bVaild);
        // the trip lasts GetOutTimeBase minutes times the packed goods' factors (empty slots count for nothing)
        int trip = (int)(GameConfig.Time(1, 1).GetOutTimeBase * Data.package.GoodsList[0].TimeFactor);
        // ArrivedTime is counted from LastBigStateStamp, the time of leaving; e.g. a base of 60
        // with a factor of 1.5 gives a trip of 90 minutes, so the difference must be MinToMs(90).
        Assert.Equal(TimeUtil.MinToMs(trip), Data.fuPackage.ArrivedTime - Data.timeData.LastBigStateStamp);
        // Postcards made during the trip are those still in fuPackage plus those already moved
        // into Data.Postcards.
        int cards = Data.fuPackage.postcardList.Count + Data.Postcards.Count - before;
        Assert.True(cards > 0);
        while (Data.IsOutDoor && steps++ < 30)
            GameHarness.Gm("过1分钟");
        Assert.True(IndoorModel.IsInHome());
        // Once home, every card is in Postcards, the trip is no longer valid and the package holds
        // no food.
        Assert.Equal(before + cards, Data.Postcards.Count);
        Assert.False(Data.fuPackage.bVaild || Data.package.HaveFood());

        // back outdoors the trip's events show: each tip, then its window (a postcard's album card)
        GameHarness.Tap("UI Root/Indoor", "OutdoorBtn");
        GameHarness.Frames(30);
        List<string> shown = new List<string>();
        // The 60-entry cap ends the loop even if windows keep opening.
        for (string s = CloseShown(); s != null && shown.Count < 60; s = CloseShown())
            shown.Add(s);
        // status1 must show before status2, each card opens exactly one PhotoDetailUI, and the
        // tips status0 and status5 are each followed straight away by their window.
        Assert.True(shown.IndexOf("status1") >= 0 && shown.IndexOf("status1") < shown.IndexOf("status2"));
        Assert.Equal(cards, shown.FindAll(s => s == "PhotoDetailUI").Count);
        for (int i = 0; i < shown.Count; i++)
        {
            if (shown[i] == "status0")
                Assert.Equal("PhotoDetailUI", shown[i + 1]);
            if (shown[i] == "status5")
                Assert.Equal("GainTreasureSpUI", shown[i + 1]);
        }
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void WithoutFoodTheFrogStaysHomeAndARunawayComesBackOnlyToFoodOnTheDesk()
    {
        GameHarness.StartAfterGuide();
        long now = Data.timeData.LastTimeStamp;
        // CheckNow runs TimeLine as if the game were at that time; a day on with no food the frog
        // is home and no queued event is eg_GetOut, and the loop drains the queue.
        TimeLine.Instance.CheckNow(now + TimeUtil.MinToMs(24 * 60));
        Assert.True(IndoorModel.IsInHome());
        for (MsgWrapper msg = OutdoorModel.GetEvent(); msg != null; msg = OutdoorModel.GetEvent())
            Assert.NotEqual(AsynEventType.eg_GetOut, msg.evt);

        // out with no trip packed: it stays out while the desk has no food
        Data.playerStatus = PlayerStatus.Travel;
        // Two days on it is still a runaway; two of 100001 put in desk slot 0 bring it home one
        // minute later, with food in the package and eg_ReturnHome among the events.
        TimeLine.Instance.CheckNow(now + TimeUtil.MinToMs(2 * 24 * 60));
        Assert.True(IndoorModel.IsRunawayHome());
        Data.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(100001, 2));
        LuggageDeskModel.Swap(100001, 0);
        TimeLine.Instance.CheckNow(now + TimeUtil.MinToMs(2 * 24 * 60 + 1));
        Assert.True(IndoorModel.IsInHome());
        Assert.True(Data.package.HaveFood());
        List<AsynEventType> events = new List<AsynEventType>();
        for (MsgWrapper msg = OutdoorModel.GetEvent(); msg != null; msg = OutdoorModel.GetEvent())
            events.Add(msg.evt);
        Assert.Contains(AsynEventType.eg_ReturnHome, events);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void EachGmButtonWorks()
    {
        GameHarness.StartAfterGuide();
        GameHarness.Frames(10);
        // Before OpenGm, pressing "商品" adds no 300001.
        UnityHost.PressGui("商品");
        GameHarness.Frames(2);
        Assert.Null(Data.repository.FindGoods(300001));
        GameHarness.OpenGm();
        int tickets = MoneyModel.GetTicket(), mails = Data.MailList.Count;
        // the random title is one not yet held: with all but the last held, the last (a press adds one 99 times in 100)
        for (int i = 1; i < TitleModel.TitleMaxCount; i++)
            Data.TitleData.AddTitle(i);
        // Up to three presses, stopping once the last title is held.
        for (int i = 0; i < 3 && !Data.TitleData.Contain(TitleModel.TitleMaxCount); i++)
            GameHarness.Gm("随机称号");
        Assert.True(Data.TitleData.Contain(TitleModel.TitleMaxCount));
        string[] buttons = { "过1分钟", "测试支付", "Add Ticket", "呱呱状态下一个", "商品", "生成明信片", "购买随机商品", "添加邮件",
            "朋友来访", "测试朋友", "测试通知事件", "随机称号", "得到全部日记", "得到全部珍品特产", "清空珍品特产", "得到全部称号",
            "添加钱和抽奖券", "广告邮件", "检查评论", "发送珍品" };
        foreach (string b in buttons)
            GameHarness.Gm(b);
        GameHarness.Frames(30);
        // The buttons add 10086 tickets twice in all, one 300001 and at least four mails, and
        // VisitFriend reports true; every title and every diary is held, each diary has a label,
        // and one treasure remains.
        Assert.Equal(tickets + 2 * 10086, MoneyModel.GetTicket());
        Assert.Equal(1, Data.repository.FindGoods(300001).Count);
        Assert.True(Data.MailList.Count >= mails + 4);
        Assert.True(OutdoorModel.VisitFriend());
        Assert.Equal(TitleModel.TitleMaxCount, Data.TitleData.listTitle.Count);
        Assert.Equal(GameConfig.Dairy_Num(1) + GameConfig.Dairy_Num(2), Data.repository.DairyList.Count);
        Data.repository.DairyList.ForEach(d => Assert.NotEqual("", LanguageModel.GetLabel(d.DesLb)));
        Assert.Single(Data.repository.TreasureList);
        int day = Data.dayNightStatus;
        GameHarness.Gm("白天/晚上");
        // The day/night button flips dayNightStatus between 0 and 1.
        Assert.Equal(1 - day, Data.dayNightStatus);
        Assert.False(PlayerDataMsgHelper.Instance.bEmpty());

        // A message box left open by the buttons is closed first, so the one opened by "退出按钮" can
        // be checked; its OK requests quit.
        if (Open(WindowDef.MessageBoxUI))
            GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        GameHarness.Gm("退出按钮");
        Assert.True(Open(WindowDef.MessageBoxUI));
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        GameHarness.Frames(2);
        Assert.True(UnityHost.QuitRequested);
        Assert.Empty(UnityHost.Errors);
    }
}
