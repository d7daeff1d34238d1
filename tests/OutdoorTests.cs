// The clover field, outdoor events, and friend visit and feeding, through the Outdoor scene as the game
// joins it: OutdoorMgr's buttons, the flowers' FlowerItem, the event queue shown when the scene starts.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OutdoorTests
{
    const string Outdoor = "UI Root/Outdoor";

    /// <summary>
    /// Time is read from the player's last time stamp rather than the wall clock, so the CheckNow
    /// offsets below are relative to the game's own time.
    /// </summary>
    static long Now
    {
        get { return Singleton<PlayerData>.Instance.timeData.LastTimeStamp; }
    }

    /// <summary>
    /// This counts the grass entries at a field index, so 1 means a grass has grown back there.
    /// </summary>
    static int Grass(int index)
    {
        return Singleton<PlayerData>.Instance.grassInfo.FindAll(g => g.Index == index).Count;
    }

    // the scene starts again (Indoor and back), which shows the queued events
    static void BackOutdoor()
    {
        // Each scene change gets 30 frames to finish loading before the next tap.
        GameHarness.Tap(Outdoor, "IndoorBtn");
        GameHarness.Frames(30);
        GameHarness.Tap("UI Root/Indoor", "OutdoorBtn");
        GameHarness.Frames(30);
    }

    static string Text(string path)
    {
        return GameHarness.Find(path).GetComponent<UILabel>().text;
    }

    static bool Open(WindowDef w)
    {
        return WindowManager.Instance.IsWindowOpen(w);
    }

    static void Close(WindowDef w)
    {
        // The root path uses the enum's name, so each window object must be named after its
        // WindowDef. Three frames let the next queued event open.
        GameHarness.Tap("UI Root/" + w, "Close");
        GameHarness.Frames(3);
    }

    [Fact]
    public void CloverFieldPicksForMoneyAndLuckAndGrowsBack()
    {
        GameHarness.StartAfterGuide();
        Transform field = GameHarness.Find(Outdoor + "/flowerRoot").transform;
        int shown = 0;
        // The active flowers under flowerRoot are counted and must equal GrassCount at the start.
        for (int i = 0; i < field.childCount; i++)
            shown += field.GetChild(i).gameObject.activeSelf ? 1 : 0;
        Assert.Equal(GameConfig.Common(1, 1).GrassCount, shown);
        int price = GameConfig.Common(1, 1).GrassOnePrice;
        int money = MoneyModel.GetMoney();

        // Two taps go to flower 0 and one to flower 18 before any frame passes. The asserts expect
        // two prices in all, flower 0 hidden and a single clover held.
        GameHarness.Tap(Outdoor + "/flowerRoot/0", "HaveFlower");
        GameHarness.Tap(Outdoor + "/flowerRoot/0", "HaveFlower");
        GameHarness.Tap(Outdoor + "/flowerRoot/18", "HaveFlower");
        GameHarness.Frames(30);
        Assert.Equal(money + 2 * price, MoneyModel.GetMoney());
        Assert.False(GameHarness.Find(Outdoor + "/flowerRoot/0").activeSelf);
        Assert.Equal(1, PlayerData.Instance.repository.FindGoods(GameConfig.Common(1, 1).LuckGrassGid).Count);

        // one grass grows back each GrassRefreshTime minutes, at the free places
        TimeLine.Instance.CheckNow(Now + TimeUtil.MinToMs(2 * TimeUtil.GetGrassRefreshLerp()));
        Assert.Equal(1, Grass(0));
        Assert.Equal(1, Grass(18));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheGuidesLuckPicksTheLuckyCloverAndDayNightAndHomeFollowTime()
    {
        // Start is used without the guide done, so GuideUI is up; its steps go outdoors and then
        // pick the luck clover.
        GameHarness.Start();
        GameHarness.Tap("UI Root/GuideUI", "Go2Outdoor");
        GameHarness.Frames(30);
        Assert.Equal("Outdoor", GameHarness.Scene);
        GameHarness.Tap("UI Root/GuideUI", "HaveLuck");
        GameHarness.Frames(30);
        // After the luck pick no luck flower index is left (-1), and flower 18, the one it hid,
        // stays inactive.
        Assert.Equal(-1, OutdoorModel.GetLuckFlowerIndex());
        Assert.False(GameHarness.Find(Outdoor + "/flowerRoot/18").activeSelf);
        Assert.Equal(2, PlayerData.Instance.repository.FindGoods(GameConfig.Common(1, 1).LuckGrassGid).Count); // the guide's charm too

        // day from 0:00 to DayTime hours (UTC), night after; the home marker shows while the frog is not travelling
        DateTime day = DateTime.UtcNow.Date.AddDays(1);
        // These are milliseconds since the Unix epoch: a tick is 100 ns, so dividing the tick
        // difference by 10000 gives ms. One hour before DayTime on the next UTC day yields status
        // 0, and one hour after yields 1.
        long epoch = new DateTime(1970, 1, 1).Ticks;
        TimeLine.Instance.CheckNow((day.AddHours(GameConfig.Common(1, 1).DayTime - 1).Ticks - epoch) / 10000);
        Assert.Equal(0, PlayerData.Instance.dayNightStatus);
        TimeLine.Instance.CheckNow((day.AddHours(GameConfig.Common(1, 1).DayTime + 1).Ticks - epoch) / 10000);
        Assert.Equal(1, PlayerData.Instance.dayNightStatus);
        // BackOutdoor follows each status change so that the scene starts again and shows the
        // marker for the new status.
        PlayerData.Instance.playerStatus = PlayerStatus.Travel;
        BackOutdoor();
        Assert.False(GameHarness.Find(Outdoor + "/inHomeRoot").activeSelf);
        PlayerData.Instance.playerStatus = PlayerStatus.Eat;
        BackOutdoor();
        Assert.True(GameHarness.Find(Outdoor + "/inHomeRoot").activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void QueuedEventsShowTheirTipThenTheirWindowInTurn()
    {
        GameHarness.StartAfterGuide();
        // Three broadcasts queue events, and BackOutdoor shows them one at a time, each Close
        // revealing the next. The order is two tips, then the photo, then the money tip.
        Postcard card = new Postcard();
        card.cardLv = CardLLv.L_R_Card;
        card.SCardType = CardSLv.S_SR_Card;
        card.BgIndex = 3;
        PlayerData.Instance.Postcards.Add(card);
        EventCenter.BroadCast(EventDef.eMsg_Time_Outdoor);
        EventCenter.BroadCast<List<Postcard>>(EventDef.eMsg_GainPostcard, new List<Postcard> { card });
        EventCenter.BroadCast(EventDef.eMsg_GainMoneyAndTicket, 30, 0);
        // Money is read after the broadcasts yet rises by 30 only once the money tip shows, so the
        // gain is paid when its event is shown.
        int money = MoneyModel.GetMoney();
        BackOutdoor();

        Assert.True(GameHarness.Find("UI Root/TipsUI/tabs/status1").activeInHierarchy);
        Assert.Contains(PlayerModel.GetName(), Text("UI Root/TipsUI/tabs/status1"));
        Close(WindowDef.TipsUI);
        Assert.True(GameHarness.Find("UI Root/TipsUI/tabs/status0").activeInHierarchy);
        Close(WindowDef.TipsUI);
        Assert.True(Open(WindowDef.PhotoDetailUI));
        // The photo window holds one child, for the single postcard gained.
        Assert.Equal(1, GameHarness.Find("UI Root/PhotoDetailUI/photo_root").transform.childCount);
        Close(WindowDef.PhotoDetailUI);
        Assert.Equal("30", Text("UI Root/TipsUI/tabs/status7/tab_root/money/flower_root"));
        Assert.Equal(money + 30, MoneyModel.GetMoney());
        Close(WindowDef.TipsUI);
        // Once the last tip closes, neither window opens again, so the queue is empty.
        Assert.False(Open(WindowDef.TipsUI) || Open(WindowDef.PhotoDetailUI));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void GainsShowTheirWindowsAndEmptyOrOversizedGainsAreHandled()
    {
        GameHarness.StartAfterGuide();
        List<Specialty> sps = new List<Specialty> { GoodsFactory.CreateSpecialty(500006, 2) };
        Voice voice = GoodsFactory.CreateVoice(1, 1);
        Dairy dairy = GoodsFactory.CreateDairy(1, 1);
        // Seven gains are broadcast, two of them empty, before BackOutdoor. The remaining windows
        // are then walked through with Close in broadcast order.
        EventCenter.BroadCast(EventDef.eMsg_GainTreasueAndSpecial, new List<Specialty>(), new List<Treasure>());
        EventCenter.BroadCast<Voice>(EventDef.eMsg_GainVoice, new Voice());
        EventCenter.BroadCast(EventDef.eMsg_GainTreasueAndSpecial, sps, new List<Treasure>());
        // Both 500 money and 300 tickets exceed 200, so by the rule noted below they should arrive
        // capped.
        EventCenter.BroadCast(EventDef.eMsg_GainMoneyAndTicket, 500, 300);
        EventCenter.BroadCast<Voice>(EventDef.eMsg_GainVoice, voice);
        EventCenter.BroadCast<Dairy>(EventDef.eMsg_GainDairy, dairy);
        EventCenter.BroadCast<int>(EventDef.eMsg_GainTitle, 2);
        int money = MoneyModel.GetMoney(), tickets = MoneyModel.GetTicket();
        BackOutdoor();

        // the empty treasure and voice gains make no event
        Assert.True(GameHarness.Find("UI Root/TipsUI/tabs/status5").activeInHierarchy);
        Close(WindowDef.TipsUI);
        Assert.Equal("Specialty_500006", GameHarness.Find("UI Root/GainTreasureSpUI/spcialty_root/0").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("2", Text("UI Root/GainTreasureSpUI/spcialty_root/0/count"));
        Close(WindowDef.GainTreasureSpUI);
        // more than 200 clovers come as 150, more than 200 tickets as 50
        Assert.Equal("150", Text("UI Root/TipsUI/tabs/status7/tab_root/money_ticket/flower_root"));
        Assert.Equal("50", Text("UI Root/TipsUI/tabs/status7/tab_root/money_ticket/ticket_root"));
        // Only the capped amounts, 150 and 50, reach the balances.
        Assert.Equal(money + 150, MoneyModel.GetMoney());
        Assert.Equal(tickets + 50, MoneyModel.GetTicket());
        Close(WindowDef.TipsUI);
        Close(WindowDef.TipsUI);
        Assert.True(Open(WindowDef.SoundDetailUI));
        Close(WindowDef.SoundDetailUI);
        Close(WindowDef.TipsUI);
        Assert.Equal(LanguageModel.GetLabel(dairy.DesLb), Text("UI Root/DairyDetailUI/dairyLb"));
        Close(WindowDef.DairyDetailUI);
        // The title gain adds title 2 to TitleData, and its tip names the title's description.
        Assert.True(PlayerData.Instance.TitleData.Contain(2));
        Assert.Contains(LanguageModel.GetLabel(TitleModel.GetTitleByIndex(2).DesId), Text("UI Root/TipsUI/tabs/status10"));
        Close(WindowDef.TipsUI);
        Assert.False(Open(WindowDef.TipsUI));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AFriendComesIsFedAndLeavesAMailWithItsGifts()
    {
        GameHarness.StartAfterGuide();
        // Two specialties are stocked, so after one feed a single one is left.
        PlayerData.Instance.repository.AddGoods<Specialty>(GoodsFactory.CreateSpecialty(500006, 2));
        // a friend comes by FriendComeProp % each FriendComeLerp minutes: after three days one has come
        TimeLine.Instance.CheckNow(Now + TimeUtil.MinToMs(3 * 24 * 60));
        // VisitFriend reports that a friend is present, and PlayerData.VisitFriend holds that
        // friend.
        Assert.True(OutdoorModel.VisitFriend());
        Friend friend = PlayerData.Instance.VisitFriend;
        BackOutdoor();
        // Tips queued over the three days show on return. They are closed until none is left so
        // that the friend node can be checked.
        while (Open(WindowDef.TipsUI))
            Close(WindowDef.TipsUI);
        Assert.True(GameHarness.Find(Outdoor + "/friendNode/Friend" + friend.FriendId) != null);

        GameHarness.Tap(Outdoor, "FeedBtn");
        GameHarness.Frames(3);
        Assert.True(Open(WindowDef.PackageUI));
        // SelectItem with 0 feeds the first listed goods, the specialty, so its count drops from 2
        // to 1 and the friend counts as fed.
        GameHarness.Tap("UI Root/PackageUI", "SelectItem", 0);
        GameHarness.Frames(3);
        Assert.Equal(1, PlayerData.Instance.repository.FindGoods(500006).Count);
        Assert.True(friend.bFeed());
        Assert.Contains(OutdoorModel.GetCurrentFriendName(), GameHarness.Find("UI Root/MessageBoxUI/contentLb").GetComponent<UILabel>().text);

        // fed: it leaves at ComeBackTime by mail its money, tickets and the clover of a lucky roll
        if (friend.AmuletList.Count == 0)
            friend.AmuletList.Add(GoodsFactory.CreateGoods(GameConfig.Common(1, 1).LuckGrassGid, 1));
        // The expected totals are the balances plus the friend's money and tickets, taken before
        // it leaves.
        int money = MoneyModel.GetMoney() + friend.money.Count, tickets = MoneyModel.GetTicket() + friend.ticket.Count;
        int mails = PlayerData.Instance.MailList.Count;
        // One ms past ComeBackTime the friend has gone. Its gifts aren't paid yet, as the money
        // check shows, but wait in new mails.
        TimeLine.Instance.CheckNow(friend.ComeBackTime + 1);
        Assert.False(OutdoorModel.VisitFriend());
        Assert.True(money > MoneyModel.GetMoney());
        // Each mail beyond the earlier count must be a friend mail. CollectMail at that index
        // removes it, so the loop ends once all are collected.
        while (PlayerData.Instance.MailList.Count > mails)
            Assert.Equal(MailType.Friend, MailModel.CollectMail(mails));
        Assert.Equal(money, MoneyModel.GetMoney());
        Assert.Equal(tickets, MoneyModel.GetTicket());
        // The one clover held comes from the friend's amulet.
        Assert.Equal(1, PlayerData.Instance.repository.FindGoods(GameConfig.Common(1, 1).LuckGrassGid).Count);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void FeedingWithNoFriendOrTwiceGivesNothing()
    {
        GameHarness.StartAfterGuide();
        PlayerData.Instance.repository.AddGoods<Specialty>(GoodsFactory.CreateSpecialty(500006, 2));
        // With no visiting friend, the feed button opens no package and DoFeed takes nothing.
        GameHarness.Tap(Outdoor, "FeedBtn");
        GameHarness.Frames(3);
        Assert.False(Open(WindowDef.PackageUI));
        OutdoorModel.DoFeed(500006);
        Assert.Equal(2, PlayerData.Instance.repository.FindGoods(500006).Count);

        // A friend made at Now can be fed only once. Of the two DoFeed calls a single specialty
        // goes, and afterwards the button opens no package.
        PlayerData.Instance.VisitFriend = GoodsFactory.CreateFriend(2, Now);
        OutdoorModel.DoFeed(500006);
        OutdoorModel.DoFeed(500006);
        Assert.Equal(1, PlayerData.Instance.repository.FindGoods(500006).Count);
        GameHarness.Tap(Outdoor, "FeedBtn");
        GameHarness.Frames(3);
        Assert.False(Open(WindowDef.PackageUI));

        // an unfed friend leaves no mail
        PlayerData.Instance.VisitFriend = GoodsFactory.CreateFriend(3, Now);
        int mails = PlayerData.Instance.MailList.Count;
        // Passing this friend's leaving time without feeding it makes it go without adding any
        // mail.
        TimeLine.Instance.CheckNow(PlayerData.Instance.VisitFriend.ComeBackTime + 1);
        Assert.False(OutdoorModel.VisitFriend());
        Assert.Equal(mails, PlayerData.Instance.MailList.Count);
        Assert.Empty(UnityHost.Errors);
    }
}
