// The guide, indoor, and rename and title, through the windows and managers as the game joins them.
using UnityEngine;
using Xunit;

public class GuideTests
{
    // taps a GuideUI handler and waits past its 0.5 s double-tap guard
    static void Guide(string method, int frames = 20)
    {
        GameHarness.Tap("UI Root/GuideUI", method);
        GameHarness.Frames(frames);
    }

    static string Step()
    {
        return GameHarness.Find("UI Root/GuideUI/tabs").GetComponent<TabGroup>().currentTab.name;
    }

    static void Pick(int flower)
    {
        GameHarness.Tap("UI Root/Outdoor/flowerRoot/" + flower, "HaveFlower");
        GameHarness.Frames(2);
    }

    /// <summary>
    /// Runs the whole guide from a fresh save, tapping each handler in the order the tabs expect
    /// and checking the tab name, scene and money at the turning points.
    /// </summary>
    [Fact]
    public void TheGuideRunsThroughItsHandlersToGuideOverAndItsGifts()
    {
        GameHarness.Start();
        Assert.Equal("step0", Step());
        // The name is typed into the input before NameOkBtn, so the name the guide stores
        // afterwards reads back as "Kero".
        GameHarness.Find("UI Root/GuideUI/tabs/step0/name_input").GetComponent<UIInput>().value = "Kero";
        foreach (string m in new[] { "NameOkBtn", "ReadyBtn", "OpenPackFoodBtn", "SelectFoodBtn", "OpenPackLuckBtn", "SelectLuckBtn", "PackSelectOverBtn" })
            Guide(m);
        Assert.Equal("Kero", PlayerModel.GetName());
        // The food and luck steps leave goods 100001 and 200001 as the first two package entries,
        // in that order.
        Assert.Equal(new[] { 100001, 200001 }, Singleton<PlayerData>.Instance.package.GoodsList.GetRange(0, 2).ConvertAll(g => g.mGid));
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.LuggageDeskUI));
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.PackageUI));
        // Scene changes get a longer wait than Guide's default 20 frames: 90 here, 40 for
        // IndoorBtn and 300 for GuideOver.
        Guide("Go2Outdoor", 90);
        Assert.Equal("Outdoor", GameHarness.Scene);
        Assert.Equal("step9", Step());
        Guide("HaveLuck");
        Assert.Equal(-1, OutdoorModel.GetLuckFlowerIndex());
        Guide("OnShowMoneyLabelBtn");
        Guide("OnGuideHaveFlowerBtn");
        // Flowers 0 to 8 are picked one by one; the tab is still step12 after these nine, and only
        // the tenth pick moves it to step13.
        for (int i = 0; i < 9; i++)
            Pick(i);
        Assert.Equal("step12", Step());
        Pick(9);
        Assert.Equal("step13", Step());
        GameHarness.Frames(20);
        // Twenty more frames let the flower earnings settle: the money reads 55.
        Assert.Equal(55, MoneyModel.GetMoney());
        foreach (string m in new[] { "ShowNoteMailLabel", "OnMailBoxBtn", "OnFriendReturnMailBtn", "CloseMailBtn", "ShowShopNoteLabel", "OnShopBtn" })
            Guide(m);
        // The mail and shop steps raise the money from 55 to 355, a gain of 300.
        Assert.Equal(355, MoneyModel.GetMoney());
        Assert.Equal("Shop", GameHarness.Scene);
        Assert.Equal("step19", Step());
        foreach (string m in new[] { "ShopRightBtn", "OnFoodBtn", "OnFoodReadyLabel" })
            Guide(m);
        // Buying the food in the shop takes it from 355 down to 325, a cost of 30.
        Assert.Equal(325, MoneyModel.GetMoney());
        Guide("OnShopCloseBtn", 120);
        Assert.Equal("step24", Step());
        Guide("ShowLotttery");
        Guide("GoIndoorNote");
        Guide("IndoorBtn", 40);
        Assert.Equal("Indoor", GameHarness.Scene);
        // Each of the six OnLabelBtn1 taps moves one dialog step, ending on step33, whose text
        // carries the frog's name.
        for (int i = 0; i < 6; i++)
            Guide("OnLabelBtn1");
        Assert.Equal("step33", Step());
        Assert.Equal("祝Kero旅途愉快！", GameHarness.Find("UI Root/GuideUI/tabs/step33/dialog_root").GetComponent<UILabel>().text);

        // GuideOver gets 300 frames so the gifts, title, mails and the move to Outdoor are all in
        // place before they are checked.
        Guide("GuideOver", 300);
        PlayerData data = Singleton<PlayerData>.Instance;
        Assert.False(GlobalMonoSingleton<AppSetting>.Instance.NeedGuide);
        Assert.Equal("Outdoor", GameHarness.Scene);
        Assert.NotNull(data.repository.FindGoods(400001));
        Assert.NotNull(data.repository.FindGoods(500026));
        Assert.Equal(1, TitleModel.GetCurTitle().index);
        Assert.Contains(MailModel.GetMail(), m => m.type == MailType.System && m.moneyNum == 500);
        Assert.Contains(MailModel.GetMail(), m => m.type == MailType.System && m.ticketNum == 5);
        Assert.True(WindowManager.Instance.IsWindowOpen(WindowDef.TipsUI));
        Assert.Empty(UnityHost.Errors);
        // Restarting on the kept save lands straight in Outdoor, which shows that the guide's end
        // was saved.
        GameHarness.Start(true);
        Assert.Equal("Outdoor", GameHarness.Scene);
    }

    [Fact]
    public void AGuardedHandlerTappedTwiceAtOnceAndASecondGuideOverCountOnce()
    {
        GameHarness.Start();
        // Both taps are made one frame apart, inside the guard, and the tab is still step1
        // afterwards.
        Guide("NameOkBtn", 1);
        Guide("OnLabelBtn1", 1);
        Assert.Equal("step1", Step());

        // Over is called twice with the same wait; the mail count after the second call equals the
        // count after the first, so its gift mails were not sent again.
        GlobalMonoSingleton<GuideManager>.Instance.Over();
        GameHarness.Frames(120);
        int mails = MailModel.GetMail().Count;
        GlobalMonoSingleton<GuideManager>.Instance.Over();
        GameHarness.Frames(120);
        Assert.Equal(mails, MailModel.GetMail().Count);
        Assert.Equal("Outdoor", GameHarness.Scene);
    }
}

/// <summary>
/// Each test starts after the guide and enters the room from the yard with a chosen player status.
/// </summary>
public class IndoorTests
{
    // the room, entered from the yard as the player does
    static void EnterRoom(PlayerStatus status)
    {
        GameHarness.StartAfterGuide();
        // The status is set before IndoorBtn is tapped, so the room is built from it.
        Singleton<PlayerData>.Instance.playerStatus = status;
        GameHarness.Tap("UI Root/Outdoor", "IndoorBtn");
        GameHarness.Frames(30);
        Assert.Equal("Indoor", GameHarness.Scene);
    }

    static string MessageText()
    {
        return GameHarness.Find("UI Root/MessageBoxUI/contentLb").GetComponent<UILabel>().text;
    }

    [Fact]
    public void TheRoomShowsTheFrogAndTheFoodNoticeUntilFoodIsPacked()
    {
        EnterRoom(PlayerStatus.Eat);
        // With the Eat status the scene dump holds a Frog0 object, and the food notice is shown.
        Assert.Contains("Frog0", UnityHost.Dump());
        Assert.True(GameHarness.Find("UI Root/Indoor/putFoodNotice").activeSelf);

        GameHarness.Tap("UI Root/Indoor", "PutFoodNoticeBtn");
        GameHarness.Frames(2);
        Assert.Equal(LanguageModel.GetLabel(88), MessageText());
        // One item 100001 is put in the package so that SelectItem with index 0 on the PackageUI
        // has something to pick.
        PackageModel.AddPackItem(100001, 1);
        // OK on the message leads on to the luggage desk; food is chosen from the package and
        // confirmed, which hides the notice.
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        GameHarness.Tap("UI Root/LuggageDeskUI", "OnLuggageFood");
        GameHarness.Tap("UI Root/PackageUI", "SelectItem", 0);
        GameHarness.Tap("UI Root/LuggageDeskUI", "OnLuggageOk");
        GameHarness.Frames(2);
        Assert.Equal(100001, LuggageDeskModel.GetLuggageItem().list[0]);
        Assert.False(GameHarness.Find("UI Root/Indoor/putFoodNotice").activeSelf);

        GameHarness.Tap("UI Root/Indoor", "InsideRoomBtn");
        GameHarness.Tap("UI Root/Indoor", "RoleBtn");
        // The two taps leave two windows open together: the room window and the rename window.
        Assert.True(WindowManager.Instance.IsWindowOpen(WindowDef.InsideRoomUI));
        Assert.True(WindowManager.Instance.IsWindowOpen(WindowDef.RenameUI));
        GameHarness.Tap("UI Root/Indoor", "ShopBtn");
        GameHarness.Frames(30);
        Assert.Equal("Shop", GameHarness.Scene);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AFrogThatRanAwayIsNotHomeAndTheNoticeSaysSo()
    {
        // With the Travel status the scene holds no Frog object, and the notice uses label 89
        // filled twice with the default name.
        EnterRoom(PlayerStatus.Travel);
        Assert.DoesNotContain("Frog", UnityHost.Dump());
        GameHarness.Tap("UI Root/Indoor", "PutFoodNoticeBtn");
        Assert.Equal(LanguageModel.GetLabel(89, "呱呱", "呱呱"), MessageText());

        // away from home only the desk can be packed
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        // The desk_pre_btn control is inactive here, so only the desk is confirmed with OnDeskOk.
        Assert.False(GameHarness.Find("UI Root/LuggageDeskUI/packMoveRoot/desk_pre_btn").activeSelf);
        GameHarness.Tap("UI Root/LuggageDeskUI", "OnDeskOk");
        GameHarness.Tap("UI Root/Indoor", "OutdoorBtn");
        GameHarness.Frames(30);
        Assert.Equal("Outdoor", GameHarness.Scene);
    }
}

public class RenameTests
{
    /// <summary>
    /// Opens the rename window the way a player reaches it: the yard, then the room, then RoleBtn.
    /// </summary>
    static RenameUI OpenRename()
    {
        GameHarness.StartAfterGuide();
        GameHarness.Tap("UI Root/Outdoor", "IndoorBtn");
        GameHarness.Frames(30);
        GameHarness.Tap("UI Root/Indoor", "RoleBtn");
        return GameHarness.Find("UI Root/RenameUI").GetComponent<RenameUI>();
    }

    static UIInput NameInput()
    {
        return GameHarness.Find("UI Root/RenameUI/nameInput").GetComponent<UIInput>();
    }

    [Fact]
    public void TheFrogIsRenamedAndGivenATitleItHas()
    {
        OpenRename();
        // Title 3 is granted after the window opens and before the title list is shown, so the
        // list includes it.
        Singleton<PlayerData>.Instance.TitleData.AddTitle(3);
        // The input starts with the frog's current name, "呱呱", the default after the guide.
        Assert.Equal("呱呱", NameInput().value);
        NameInput().value = "Kero";
        GameHarness.Tap("UI Root/RenameUI", "OkBtn");
        Assert.Equal("Kero", PlayerModel.GetName());
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.RenameUI));

        GameHarness.Tap("UI Root/Indoor", "RoleBtn");
        GameHarness.Tap("UI Root/RenameUI", "OpenTitleSelect");
        // Titles sit under titleGrid as children named by their index; clicking child 3 makes
        // title 3 current.
        GameHarness.Tap("UI Root/RenameUI/titleGrid/3", "OnClick");
        Assert.Equal(3, TitleModel.GetCurTitle().index);
        Assert.Equal(LanguageModel.GetLabel(GameConfig.Title(1, 3).NameLb),
            GameHarness.Find("UI Root/RenameUI/title_select_btn").GetComponent<UILabel>().text);
        Assert.False(GameHarness.Find("UI Root/RenameUI/titleObj").activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void BannedWordsAreMaskedABlankNameIsKeptAndTitlesNotGainedCannotBePicked()
    {
        OpenRename();
        NameInput().value = "SHITkero";
        GameHarness.Tap("UI Root/RenameUI", "OkBtn");
        // The banned part is replaced by one asterisk per letter: "SHIT" becomes "****" and "kero"
        // stays.
        Assert.Equal("****kero", PlayerModel.GetName());
        GameHarness.Tap("UI Root/Indoor", "RoleBtn");
        NameInput().value = "  ";
        GameHarness.Tap("UI Root/RenameUI", "OkBtn");
        // A name of spaces only is not taken, and the earlier masked name stays.
        Assert.Equal("****kero", PlayerModel.GetName());

        GameHarness.Tap("UI Root/Indoor", "RoleBtn");
        GameHarness.Tap("UI Root/RenameUI", "OpenTitleSelect");
        // Title 2 was never gained, so no child is named 2; a locked entry named -1 shows question
        // marks instead.
        Assert.Null(GameHarness.Find("UI Root/RenameUI/titleGrid/2"));
        Assert.Equal("？？？？？", GameHarness.Find("UI Root/RenameUI/titleGrid/-1").GetComponent<UILabel>().text);
        GameHarness.Tap("UI Root/RenameUI/titleGrid/-1", "OnClick");
        // Clicking the -1 entry leaves no current title.
        Assert.Null(TitleModel.GetCurTitle());

        // back closes the title list first, then the window
        GameHarness.Tap("UI Root/RenameUI", "Return");
        Assert.True(WindowManager.Instance.IsWindowOpen(WindowDef.RenameUI));
        GameHarness.Tap("UI Root/RenameUI", "Return");
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.RenameUI));
    }
}
