// Mail, the money and ticket counters, and share, through the screens as the game opens them.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MailTests
{
    static PlayerData Data { get { return Singleton<PlayerData>.Instance; } }

    static MailUI OpenMail()
    {
        GameHarness.Tap("UI Root/Outdoor", "MailBtn");
        GameHarness.Frames(2);
        // The MailUI component is fetched from the window that WindowManager opened, so the tap
        // must have opened it within the two frames.
        return GlobalMonoSingleton<WindowManager>.Instance.GetWindow(WindowDef.MailUI).GetComponent<MailUI>();
    }

    static string MessageText()
    {
        return GameHarness.Find("UI Root/MessageBoxUI/contentLb").GetComponent<UILabel>().text;
    }

    static int Clovers()
    {
        // The clover is the goods with the common config's LuckGrassGid. Holding none counts as 0.
        IGoods g = Data.repository.FindGoods(GameConfig.Common(1, 1).LuckGrassGid);
        return g == null ? 0 : g.Count;
    }

    [Fact]
    public void MailUICollectsAFriendMailWithItsMoneyAndClover()
    {
        GameHarness.StartAfterGuide();
        // A started game already holds other mails, as the ads and comments test shows. Clearing
        // the list first puts the mail fired below at grid row 0.
        Data.MailList.Clear();
        // The arguments map to money 40, tickets 3 and friend 2 plus one attached goods. The row
        // shows the friend tab, the 40 and that friend's name.
        MailHelper.FireMail(40, 3, 2, new List<Goods> { GoodsFactory.CreateGoods(200001, 1) });
        // Balances are taken before collecting so the asserts can check exact gains of 40 money, 3
        // tickets and one clover.
        int money = MoneyModel.GetMoney(), tickets = MoneyModel.GetTicket(), clovers = Clovers();

        OpenMail();
        Transform friend = GameHarness.Find("UI Root/MailUI/grid/0/mail_type_tab_root/friend").transform;
        Assert.True(friend.gameObject.activeSelf);
        Assert.Equal("40", friend.ExChild("num_lb").GetComponent<UILabel>().text);
        Assert.Contains(LanguageModel.GetLabel(Friend.GetFriendNameById(2)), friend.ExChild("title_lb").GetComponent<UILabel>().text);

        // Collecting pays out, shows the message, removes the mail from the list and hides its
        // row.
        GameHarness.Tap("UI Root/MailUI/grid/0", "OnClick");
        GameHarness.Frames(1);
        Assert.Equal(LanguageModel.GetLabel(124), MessageText());
        Assert.Equal(money + 40, MoneyModel.GetMoney());
        Assert.Equal(tickets + 3, MoneyModel.GetTicket());
        Assert.Equal(clovers + 1, Clovers());
        Assert.Empty(Data.MailList);
        Assert.False(GameHarness.Find("UI Root/MailUI/grid/0").activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SystemAndShareMailsShowTheirKindAndGiveTheirReward()
    {
        GameHarness.StartAfterGuide();
        Data.MailList.Clear();
        // Friend id 0 makes a system mail and -1 a share mail. In firing order they fill rows 0
        // and 1, and each shows the sprite of its own reward.
        MailHelper.FireMail(0, 5, 0);
        MailHelper.FireMail(10, 0, -1);
        int money = MoneyModel.GetMoney(), tickets = MoneyModel.GetTicket();

        OpenMail();
        Assert.True(GameHarness.Find("UI Root/MailUI/grid/0/mail_type_tab_root/system/sp_root/ticket").activeSelf);
        Assert.True(GameHarness.Find("UI Root/MailUI/grid/1/mail_type_tab_root/share/sp_root/money").activeSelf);

        // Row 1 is collected first, and its message box is closed with OK before row 0 is tapped.
        GameHarness.Tap("UI Root/MailUI/grid/1", "OnClick");
        GameHarness.Frames(1);
        Assert.Equal(money + 10, MoneyModel.GetMoney());
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        GameHarness.Tap("UI Root/MailUI/grid/0", "OnClick");
        GameHarness.Frames(1);
        Assert.Equal(tickets + 5, MoneyModel.GetTicket());
        Assert.Empty(Data.MailList);
        Assert.Empty(UnityHost.Errors);
    }

    // The ads mail pays after the ad has played, the comments mail after the player went to comment.
    [Fact]
    public void AdsAndCommentsMailsPayAfterTheAdAndTheComment()
    {
        GameHarness.StartAfterGuide();
        // Right after the start, the list holds friend ids -2 and then -3, the ads and comments
        // mails. Their payouts come from config.
        int ads = GameConfig.Ads(1, 1).adsMoney, comments = GameConfig.Comments(1, 1).commentsMoney;
        Assert.Equal(new[] { -2, -3 }, Data.MailList.ConvertAll(m => m.FriendId));
        int money = MoneyModel.GetMoney();

        OpenMail();
        // The ads mail first asks with a message and pays nothing. After OK, three frames bring
        // the ads money, the usual collect message, and no MaskUI left open.
        GameHarness.Tap("UI Root/MailUI/grid/0", "OnClick");
        GameHarness.Frames(1);
        Assert.Equal(LanguageModel.GetLabel(163), MessageText());
        Assert.Equal(money, MoneyModel.GetMoney());
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        GameHarness.Frames(3);
        Assert.Equal(LanguageModel.GetLabel(124), MessageText());
        Assert.Equal(money + ads, MoneyModel.GetMoney());
        Assert.False(GlobalMonoSingleton<WindowManager>.Instance.IsWindowOpen(WindowDef.MaskUI));

        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        // The comments mail, now in row 0, asks as well. Ninety frames after OK its payout is
        // added and the list is empty.
        GameHarness.Tap("UI Root/MailUI/grid/0", "OnClick");
        GameHarness.Frames(1);
        Assert.Equal(LanguageModel.GetLabel(168), MessageText());
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        GameHarness.Frames(90);
        Assert.Equal(money + ads + comments, MoneyModel.GetMoney());
        Assert.Empty(Data.MailList);
        Assert.Empty(UnityHost.Errors);
    }

    // Loading makes the ads and comments mails again only when their time has come, and never a second one.
    [Fact]
    public void LoadingMakesAdsAndCommentsMailsOnlyInTime()
    {
        GameHarness.StartAfterGuide();
        // Only the comments mail is removed and saved. The restart makes no new one and keeps the
        // ads mail, so its time hasn't come yet.
        Data.MailList.RemoveAll(m => m.FriendId == -3);
        Data.Save();
        GameHarness.Start(true);
        Assert.Equal(new[] { -2 }, Data.MailList.ConvertAll(m => m.FriendId));

        Data.MailList.Clear();
        // commentsLastTime is moved back by commentsShowMin minutes, converted to ms, which makes
        // the comments mail due. The restart then adds -3 alone, while the cleared ads mail isn't
        // made again.
        Data.commentsLastTime -= TimeUtil.MinToMs(GameConfig.Comments(1, 1).commentsShowMin);
        Data.Save();
        GameHarness.Start(true);
        Assert.Equal(new[] { -3 }, Data.MailList.ConvertAll(m => m.FriendId));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MoneyAndTicketCountersRollToTheCurrentValuesAndOpenTheTopUp()
    {
        GameHarness.StartAfterGuide();
        // Each counter is built by hand under Outdoor and needs a UILabel beside its MoneyUI or
        // TicketUI. One frame lets it show the current value.
        GameObject bar = new GameObject("money");
        bar.transform.parent = GameHarness.Find("UI Root/Outdoor").transform;
        bar.AddComponent<UILabel>();
        MoneyUI moneyUI = bar.AddComponent<MoneyUI>();
        GameObject tbar = new GameObject("ticket");
        tbar.transform.parent = bar.transform.parent;
        tbar.AddComponent<UILabel>();
        tbar.AddComponent<TicketUI>();
        GameHarness.Frames(1);
        Assert.Equal(MoneyModel.GetMoney().ToString(), bar.GetComponent<UILabel>().text);

        // The labels roll toward the new totals instead of jumping. After one frame the money
        // label still differs, and 60 frames are enough for both to match.
        MoneyModel.AddMoney(500);
        MoneyModel.AddTicket(7);
        GameHarness.Frames(1);
        Assert.NotEqual(MoneyModel.GetMoney().ToString(), bar.GetComponent<UILabel>().text);
        GameHarness.Frames(60);
        Assert.Equal(MoneyModel.GetMoney().ToString(), bar.GetComponent<UILabel>().text);
        Assert.Equal(MoneyModel.GetTicket().ToString(), tbar.GetComponent<UILabel>().text);

        // Pay is called directly, and PayUI is expected to be open one frame later.
        moneyUI.Pay();
        GameHarness.Frames(1);
        Assert.True(GlobalMonoSingleton<WindowManager>.Instance.IsWindowOpen(WindowDef.PayUI));
        Assert.Empty(UnityHost.Errors);
    }

    // A photo's share button snapshots it to a PNG and shares it; the first share of a day brings a share mail.
    [Fact]
    public void ShareSavesTheSnapshotAndMailsTheRewardOnceADay()
    {
        GameHarness.StartAfterGuide();
        Data.MailList.Clear();
        // The photo window is opened directly. Its share button is expected to write photo.png
        // into the harness data dir within two frames.
        GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.PhotoDetailUI);
        GameHarness.Tap("UI Root/PhotoDetailUI", "ShareBtn");
        GameHarness.Frames(2);
        string png = Path.Combine(GameHarness.DataDir, "photo.png");
        Assert.True(File.Exists(png));
        // The first four bytes are compared with the start of the PNG signature: 0x89 followed by
        // the letters PNG.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png)[..4]);
        cfg_Share cfg = GameConfig.Share(1, 1);
        // Exactly one mail exists. It is the share mail, with friend id -1, carrying the share
        // config's money and tickets.
        Mail mail = Assert.Single(Data.MailList);
        Assert.Equal(-1, mail.FriendId);
        Assert.Equal(cfg.shareMoney, mail.money.Count);
        Assert.Equal(cfg.shareTicket, mail.ticket.Count);

        // A second share on the same day adds no mail.
        GameHarness.Tap("UI Root/PhotoDetailUI", "ShareBtn");
        GameHarness.Frames(2);
        Assert.Single(Data.MailList);
        Assert.Empty(UnityHost.Errors);
    }
}
