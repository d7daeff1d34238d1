// Settings, code exchange, top-up and help, through the windows as the game opens them
// and the ppsdk stand-in's answers to xUtils.
using UnityEngine;
using Xunit;

public class SdkTests
{
    /// <summary>
    /// Both properties only shorten access to the shared singletons; the top-up tests read
    /// PlayerData's unfinished orders through Data.
    /// </summary>
    static PlayerData Data { get { return Singleton<PlayerData>.Instance; } }
    static WindowManager Windows { get { return GlobalMonoSingleton<WindowManager>.Instance; } }

    /// <summary>
    /// Reads the message box's content label, so callers must first reach a step that leaves the
    /// box showing the answer they compare with a language label.
    /// </summary>
    static string MessageText()
    {
        return GameHarness.Find("UI Root/MessageBoxUI/contentLb").GetComponent<UILabel>().text;
    }

    // the menu's help button, then the help window's settings item
    static void OpenSettings()
    {
        // A MenuUI made on the spot is enough to call HelpBtn, which opens HelpUI; the tap then
        // opens SettingUI from it, and one frame passes before callers look up SettingUI's
        // children.
        new GameObject("menu").AddComponent<MenuUI>().HelpBtn();
        GameHarness.Tap("UI Root/HelpUI", "SettingItemBtn");
        GameHarness.Frames(1);
    }

    /// <summary>
    /// Needs SettingUI open, since the first tap goes to it; after the code is typed and confirmed,
    /// the mask must cover the pending answer and be gone three frames later, so each call returns
    /// with the answer's message already showing.
    /// </summary>
    static void Exchange(string code)
    {
        GameHarness.Tap("UI Root/SettingUI", "CodeExchangeBtn");
        GameHarness.Find("UI Root/CodeExchangeUI/codeInput").GetComponent<UIInput>().value = code;
        GameHarness.Tap("UI Root/CodeExchangeUI", "OkBtn");
        Assert.True(Windows.IsWindowOpen(WindowDef.MaskUI));
        GameHarness.Frames(3);
        Assert.False(Windows.IsWindowOpen(WindowDef.MaskUI));
    }

    [Fact]
    public void AGoodCodeGivesItsMoneyAndTickets()
    {
        GameHarness.StartAfterGuide();
        // Both totals are read first so the asserts compare gains, not absolute values: FROGGIFT
        // must add 50 money and 2 tickets and show label 117.
        int money = MoneyModel.GetMoney(), tickets = MoneyModel.GetTicket();
        OpenSettings();
        Exchange("FROGGIFT");
        Assert.Equal(LanguageModel.GetLabel(117), MessageText());
        Assert.Equal(money + 50, MoneyModel.GetMoney());
        Assert.Equal(tickets + 2, MoneyModel.GetTicket());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ASpentOrUnknownCodeGivesNothing()
    {
        GameHarness.StartAfterGuide();
        OpenSettings();
        // The first exchange spends FROG100 and money is read only after it, so only the repeated
        // code (label 119) and the unknown one (label 118) are measured, and neither may change
        // the total.
        Exchange("FROG100");
        int money = MoneyModel.GetMoney();
        Exchange("FROG100");
        Assert.Equal(LanguageModel.GetLabel(119), MessageText());
        Exchange("NOSUCHCODE");
        Assert.Equal(LanguageModel.GetLabel(118), MessageText());
        Assert.Equal(money, MoneyModel.GetMoney());
        Assert.Empty(UnityHost.Errors);
    }

    // billing answers unpaid: nothing is added, the order stays until the next loading consumes it
    [Fact]
    public void TopUpAnswersUnpaidAndLoadingConsumesTheOrder()
    {
        GameHarness.StartAfterGuide();
        int money = MoneyModel.GetMoney();
        Windows.OpenWindow(WindowDef.PayUI);
        // No paid answer is set here, so the pay answer comes back unpaid after the mask's three
        // frames: label 109, money unchanged and one order kept in UnFinishOrder.PayList.
        GameHarness.Tap("UI Root/PayUI/grid/0", "OnClick");
        Assert.True(Windows.IsWindowOpen(WindowDef.MaskUI));
        GameHarness.Frames(3);
        Assert.False(Windows.IsWindowOpen(WindowDef.MaskUI));
        Assert.Equal(LanguageModel.GetLabel(109), MessageText());
        Assert.Equal(money, MoneyModel.GetMoney());
        Assert.Single(Data.UnFinishOrder.PayList);

        // Start(true) starts again on the saved data; its loading consumes the kept order,
        // emptying the list while money stays the same.
        GameHarness.Start(true);
        Assert.Empty(Data.UnFinishOrder.PayList);
        Assert.Equal(money, MoneyModel.GetMoney());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void APaidTopUpAddsItsPackets()
    {
        GameHarness.StartAfterGuide();
        int money = MoneyModel.GetMoney(), tickets = MoneyModel.GetTicket();
        Windows.OpenWindow(WindowDef.PayUI);
        // The next pay answer comes back paid with these pairs; by the asserts below, the pair
        // with 0 adds 100 money and the pair with 1 adds 5 tickets.
        Ppsdk.AnswerNextPayPaid((0, 100), (1, 5));
        GameHarness.Tap("UI Root/PayUI/grid/1", "OnClick");
        GameHarness.Frames(3);
        Assert.Equal(LanguageModel.GetLabel(108), MessageText());
        Assert.Equal(money + 100, MoneyModel.GetMoney());
        Assert.Equal(tickets + 5, MoneyModel.GetTicket());
        // A paid order leaves no unfinished entry, and the restart below must not add the packets
        // a second time.
        Assert.Empty(Data.UnFinishOrder.PayList);
        GameHarness.Start(true);
        Assert.Equal(money + 100, MoneyModel.GetMoney());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SettingsChangeTheVolumesAndKeepThem()
    {
        GameHarness.StartAfterGuide();
        OpenSettings();
        UISlider bgm = GameHarness.Find("UI Root/SettingUI/BGMSlider").GetComponent<UISlider>();
        UISlider se = GameHarness.Find("UI Root/SettingUI/SESlider").GetComponent<UISlider>();
        // After the guide the music volume starts at 1 and the language popup shows "繁體中文".
        Assert.Equal(1f, bgm.value);
        Assert.Equal("繁體中文", GameHarness.Find("UI Root/SettingUI/language_pop").GetComponent<UIPopupList>().value);
        bgm.value = 0.25f;
        // Each slider value is set directly, then the tap calls SettingUI's handler for that
        // slider; the BGM value reaches MusicManager's AudioSource at once, and the restart shows
        // both values were kept.
        GameHarness.Tap("UI Root/SettingUI", "BGMVolumeSlider");
        se.value = 0.5f;
        GameHarness.Tap("UI Root/SettingUI", "SEVolumeSlider");
        Assert.Equal(0.25f, GameHarness.Find("MusicManager").GetComponent<AudioSource>().volume);
        GameHarness.Tap("UI Root/SettingUI", "Close");

        GameHarness.Start(true);
        Assert.Equal(0.25f, GlobalMonoSingleton<MusicManager>.Instance.BGMVolume);
        Assert.Equal(0.5f, GlobalMonoSingleton<MusicManager>.Instance.SEVolume);
        Assert.Empty(UnityHost.Errors);
    }

    // a new language asks first; OK reloads the game in it, cancel puts the popup back
    [Fact]
    public void SwitchingLanguageAsksAndReloads()
    {
        GameHarness.StartAfterGuide();
        OpenSettings();
        UIPopupList pop = GameHarness.Find("UI Root/SettingUI/language_pop").GetComponent<UIPopupList>();
        // A chosen language takes effect only through LanguageSelete, which asks with label 93
        // filled with the new name; cancel must put the popup back to "繁體中文".
        pop.value = "English";
        GameHarness.Tap("UI Root/SettingUI", "LanguageSelete");
        Assert.Equal(LanguageModel.GetLabel(93, "English"), MessageText());
        GameHarness.Tap("UI Root/MessageBoxUI", "CancelBtn");
        Assert.Equal("繁體中文", pop.value);

        pop.value = "English";
        GameHarness.Tap("UI Root/SettingUI", "LanguageSelete");
        // OK reloads the game: 300 frames cover the reload into Outdoor, after which AppSetting
        // holds YW and label 124 reads in English.
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        GameHarness.Frames(300);
        Assert.Equal("Outdoor", GameHarness.Scene);
        Assert.Equal(LanguageType.YW, GlobalMonoSingleton<AppSetting>.Instance.language);
        Assert.Equal("Collected!", LanguageModel.GetLabel(124));
        Assert.Empty(UnityHost.Errors);
    }

    // each how-to-play item opens and closes its own detail
    [Fact]
    public void HelpItemsOpenAndCloseTheirOwnDetail()
    {
        GameHarness.StartAfterGuide();
        new GameObject("menu").AddComponent<MenuUI>().HelpBtn();
        GameHarness.Tap("UI Root/HelpUI", "GamePlayDesItemBtn");
        GameHarness.Frames(1);
        Transform items = GameHarness.Find("UI Root/GamePlayDesUI/items").transform;
        // Item 2's detail starts hidden; one tap shows it, leaves item 0's hidden and shows the
        // button's down marker, and a second tap hides it again.
        Assert.False(items.GetChild(2).ExChild("detail").gameObject.activeInHierarchy);
        GameHarness.Tap("UI Root/GamePlayDesUI/items/2/btn", "OnClick");
        Assert.True(items.GetChild(2).ExChild("detail").gameObject.activeInHierarchy);
        Assert.False(items.GetChild(0).ExChild("detail").gameObject.activeInHierarchy);
        Assert.True(GameHarness.Find("UI Root/GamePlayDesUI/items/2/btn/down").activeSelf);
        GameHarness.Tap("UI Root/GamePlayDesUI/items/2/btn", "OnClick");
        Assert.False(items.GetChild(2).ExChild("detail").gameObject.activeInHierarchy);
        Assert.Empty(UnityHost.Errors);
    }
}
