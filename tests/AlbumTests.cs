// The postcard album, diary, collection records and sounds, opened as the game opens them (Outdoor ->
// Indoor -> InsideRoomUI's buttons), with what they show given through the GM panel (FuncTest).
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class AlbumTests
{
    /// <summary>
    /// Slots on the album's current page are numbered from 0. On the first page, slot i shows
    /// Postcards[i]. The tests below bear this out: with two postcards, slots 0 and 1 are in use
    /// and slot 2 is hidden, and deleting through slot 0 removes Postcards[0].
    /// </summary>
    const string Page = "UI Root/Photo/movePanel/MovePanel/item/";
    const string DairyPage = "UI Root/Dairy/movePanel/MovePanel/item/";

    // After the guide: the GM panel's buttons indoors (their events stay queued there), then the room's button.
    static void OpenRoom(string roomBtn, params string[] gmButtons)
    {
        // StartAfterGuide is the only start used here, directly or through OpenRoom, so every test
        // begins from it.
        GameHarness.StartAfterGuide();
        GameHarness.Tap("UI Root/Outdoor", "IndoorBtn");
        GameHarness.Frames(60);
        GameHarness.OpenGm();
        // Each caption is one press, so passing the same caption six times applies that GM event
        // six times.
        foreach (string caption in gmButtons)
            GameHarness.Gm(caption);
        GameHarness.Tap("UI Root/Indoor", "InsideRoomBtn");
        GameHarness.Frames(2);
        GameHarness.Tap("UI Root/InsideRoomUI", roomBtn);
        GameHarness.Frames(60);
    }

    static bool Shown(string path)
    {
        // A missing object and an inactive one both give false, so a slot that is gone and a slot
        // that is hidden are checked alike.
        GameObject go = GameHarness.Find(path);
        return go != null && go.activeInHierarchy;
    }

    static string Text(string path)
    {
        // This throws if the path is missing or has no UILabel, so a bad path fails the test
        // instead of reading as an empty text.
        return GameHarness.Find(path).GetComponent<UILabel>().text;
    }

    static void Confirm(bool ok)
    {
        // This answers the MessageBoxUI that a delete opens: OKBtn goes ahead and CancelBtn backs
        // out. Five frames then pass so the answer can take effect.
        GameHarness.Tap("UI Root/MessageBoxUI", ok ? "OKBtn" : "CancelBtn");
        GameHarness.Frames(5);
    }

    static List<Postcard> Postcards
    {
        // This is read anew on each use, so a count taken after a delete sees the list as it is
        // then.
        get { return Singleton<PlayerData>.Instance.Postcards; }
    }

    [Fact]
    public void AlbumShowsThePostcardsAndItsDetailSharesAndDeletes()
    {
        OpenRoom("PhotoBtn", "测试通知事件");
        Assert.Equal("Photo", GameHarness.Scene);
        // The new game's postcard plus the one from the GM press gives 2.
        Assert.Equal(2, Postcards.Count);
        Assert.Contains("cardsr3", UnityHost.Dump(Page + "1"));
        Assert.False(Shown(Page + "2"));

        // On a postcard slot, the first tap only selects it, which shows select_bg and makes
        // DeleteBtn active. A second tap on the same slot opens PhotoDetailUI.
        GameHarness.Tap(Page + "1", "OnClick");
        GameHarness.Frames(1);
        Assert.True(Shown(Page + "1/select_bg"));
        Assert.True(Shown("UI Root/Photo/DeleteBtn/active"));
        GameHarness.Tap(Page + "1", "OnClick");
        GameHarness.Frames(5);
        Assert.Contains("cardsr3", UnityHost.Dump("UI Root/PhotoDetailUI/photo_root"));

        // The mail count is taken before sharing, so the share's mail is the one at index mails in
        // MailModel.GetMail().
        int mails = Singleton<PlayerData>.Instance.MailList.Count;
        GameHarness.Tap("UI Root/PhotoDetailUI", "ShareBtn");
        GameHarness.Frames(30);
        Assert.Equal(MailType.Share, MailModel.GetMail()[mails].type);

        GameHarness.Tap("UI Root/PhotoDetailUI", "DeleteBtn");
        GameHarness.Frames(2);
        Confirm(true);
        // Deleting from the detail closes it and removes the card from both the data and the
        // album. The remaining single card stays in slot 0, so slot 1 hides.
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.PhotoDetailUI));
        Assert.Single(Postcards);
        Assert.DoesNotContain("cardsr3", UnityHost.Dump("UI Root/Photo"));
        Assert.False(Shown(Page + "1"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void DeletingFromTheAlbumNeedsASelectionAndConfirmationAndIsSaved()
    {
        // 1 + 6 postcards: two pages of six
        OpenRoom("PhotoBtn", "测试通知事件", "测试通知事件", "测试通知事件", "测试通知事件", "测试通知事件", "测试通知事件");
        Assert.Equal(7, Postcards.Count);
        // Seven cards at six a page give two pages.
        Assert.Equal("1  /  2", Text("UI Root/Photo/PageNumLabel"));

        // Nothing is selected yet, so Delete opens no MessageBoxUI.
        GameHarness.Tap("UI Root/Photo", "Delete");
        GameHarness.Frames(2);
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.MessageBoxUI));

        // turning the page drops the selection
        GameHarness.Tap(Page + "0", "OnClick");
        GameHarness.Tap("UI Root/Photo/movePanel", "NextPage");
        GameHarness.Frames(1);
        Assert.Equal("2  /  2", Text("UI Root/Photo/PageNumLabel"));
        Assert.True(Shown("UI Root/Photo/DeleteBtn/inactive"));
        GameHarness.Tap("UI Root/Photo/movePanel", "PrePage");

        // The card is kept before deleting so that the check can go by identity rather than by
        // count.
        Postcard first = Postcards[0];
        GameHarness.Tap(Page + "0", "OnClick");
        GameHarness.Tap("UI Root/Photo", "Delete");
        GameHarness.Frames(2);
        // Cancel keeps all seven cards. The selection survives it, so the next Delete needs no new
        // tap.
        Confirm(false);
        Assert.Equal(7, Postcards.Count);

        GameHarness.Tap("UI Root/Photo", "Delete");
        GameHarness.Frames(2);
        Confirm(true);
        Assert.Equal(6, Postcards.Count);
        Assert.DoesNotContain(first, Postcards);
        // Six cards fit on one page, and the delete also clears the selection.
        Assert.Equal("1  /  1", Text("UI Root/Photo/PageNumLabel"));
        Assert.True(Shown("UI Root/Photo/DeleteBtn/inactive"));
        Assert.Empty(UnityHost.Errors);

        // The same six cards after Start(true) show that the delete reached the saved data and did
        // not only change the live list.
        GameHarness.Start(true);
        Assert.Equal(6, Postcards.Count);
    }

    [Fact]
    public void EveryFriendOnATripsPostcardHasItsPicture()
    {
        GameHarness.StartAfterGuide();
        Package package = Singleton<PlayerData>.Instance.package;
        int[] gids = { 100001, 200001, 300001, 300002 };
        // The four goods fill the first four package slots, so CreatePostcard has something to
        // make trips from.
        for (int i = 0; i < gids.Length; i++)
            package.GoodsList[i] = GoodsFactory.CreateGoods(gids[i], 1);
        HashSet<int> friends = new HashSet<int>();
        // CreatePostcard is rolled up to 3000 times and stops early once friends 5 and 6 have both
        // been seen. Every card that has a friend must have its FriendImage.
        for (int n = 0; n < 3000 && !(friends.Contains(5) && friends.Contains(6)); n++)
        {
            // dir is passed by ref, so it is set back to None before each roll.
            eSDireciton dir = eSDireciton.None;
            foreach (Postcard card in GoodsFactory.CreatePostcard(package, ref dir))
            {
                // A FriendId of 0 is a card without a friend, and such cards are not checked.
                if (card.FriendId == 0)
                    continue;
                friends.Add(card.FriendId);
                Assert.NotNull(card.GetPostcardShowInfo().FriendImage);
            }
        }
        // In this xUnit overload, the second set must lie within the first, so both 5 and 6 must
        // have turned up.
        Assert.Subset(friends, new HashSet<int> { 5, 6 });
    }

    [Fact]
    public void DiaryListOpensAnEntryThatDeletesItself()
    {
        OpenRoom("DiaryBtn", "得到全部日记");
        Assert.Equal("Dairy", GameHarness.Scene);
        // Slot 5 being shown means the diary holds six entries, slots 0 to 5.
        Assert.True(Shown(DairyPage + "5"));

        // The two taps, select and then open, come with no frame between them.
        GameHarness.Tap(DairyPage + "1", "OnClick");
        GameHarness.Tap(DairyPage + "1", "OnClick");
        GameHarness.Frames(5);
        // Slot 1 holds the entry with DesLb 10002, as its label shows.
        Assert.Equal(LanguageModel.GetLabel(10002), Text("UI Root/DairyDetailUI/dairyLb"));
        GameHarness.Tap("UI Root/DairyDetailUI", "ShareBtn");
        GameHarness.Frames(30);
        Assert.True(File.Exists(Path.Combine(GameHarness.DataDir, "dairy.png")));

        GameHarness.Tap("UI Root/DairyDetailUI", "DeleteBtn");
        GameHarness.Frames(2);
        Confirm(true);
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.DairyDetailUI));
        List<Dairy> list = Singleton<PlayerData>.Instance.repository.DairyList;
        // Only 10002, the entry opened from slot 1, is gone, and the others keep their order.
        Assert.Equal(new[] { 10001, 10003, 10004, 20001, 20002 }, list.ConvertAll(d => d.DesLb));
        // With five entries left, slot 5 hides.
        Assert.False(Shown(DairyPage + "5"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void DeletingFromTheDiaryNeedsASelectionAndConfirmation()
    {
        OpenRoom("DiaryBtn", "得到全部日记");
        List<Dairy> list = Singleton<PlayerData>.Instance.repository.DairyList;
        GameHarness.Tap("UI Root/Dairy", "Delete");
        GameHarness.Frames(2);
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.MessageBoxUI));

        GameHarness.Tap(DairyPage + "4", "OnClick");
        GameHarness.Tap("UI Root/Dairy", "Delete");
        GameHarness.Frames(2);
        Confirm(false);
        // The six entries are all still there after Cancel, and the selection stays for the next
        // Delete.
        Assert.Equal(6, list.Count);

        GameHarness.Tap("UI Root/Dairy", "Delete");
        GameHarness.Frames(2);
        Confirm(true);
        // Slot 4 held 20001, so that entry is the one removed.
        Assert.Equal(new[] { 10001, 10002, 10003, 10004, 20002 }, list.ConvertAll(d => d.DesLb));
        Assert.True(Shown("UI Root/Dairy/DeleteBtn/inactive"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void RecordsShowCollectedTreasuresAndSpecialtiesWithTheirDetail()
    {
        // The GM button is pressed three times here. The next test shows that one press leaves a
        // treasure uncollected.
        OpenRoom("RecordBtn", "得到全部珍品特产", "得到全部珍品特产", "得到全部珍品特产");
        Assert.Equal("Record", GameHarness.Scene);
        Assert.Contains("Treasure_400002", UnityHost.Dump("UI Root/Record/scrollView/1"));
        Assert.False(Shown("UI Root/Record/scrollView/1/none_sp"));
        GameHarness.Tap("UI Root/Record/scrollView/1", "OnClick");
        GameHarness.Frames(5);
        // Record slot 1 pairs with Treasure(1, 2), whose picture is Treasure_400002.
        Assert.Equal(LanguageModel.GetLabel(GameConfig.Treasure(1, 2).NameLbId), Text("UI Root/RecordDetailUI/tips_root"));
        Assert.Contains("Treasure_400002", UnityHost.Dump("UI Root/RecordDetailUI/item_root/treasure"));
        GameHarness.Tap("UI Root/RecordDetailUI", "Close");
        GameHarness.Frames(5);

        GameHarness.Tap("UI Root/Record", "SpecialTabBtn");
        GameHarness.Frames(1);
        // The last slot, SpecialtyMaxCount - 1, is shown on the specialty tab.
        Assert.True(Shown("UI Root/Record/scrollView/" + (RecordModel.SpecialtyMaxCount - 1)));
        // Specialty slot 2 pairs with specialty(1, 3), whose picture is Specialty_500003.
        GameHarness.Tap("UI Root/Record/scrollView/2", "OnClick");
        GameHarness.Frames(5);
        Assert.Equal(LanguageModel.GetLabel(GameConfig.specialty(1, 3).DesLbId), Text("UI Root/RecordDetailUI/des_root"));
        Assert.Contains("Specialty_500003", UnityHost.Dump("UI Root/RecordDetailUI/item_root/specialty"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ATreasureGainedOnceIsNotYetCollectedButASpecialtyIs()
    {
        OpenRoom("RecordBtn", "得到全部珍品特产");
        // After a single press, treasure slot 1 still shows none_sp, and tapping it opens no
        // RecordDetailUI.
        Assert.True(Shown("UI Root/Record/scrollView/1/none_sp"));
        GameHarness.Tap("UI Root/Record/scrollView/1", "OnClick");
        GameHarness.Frames(5);
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.RecordDetailUI));

        GameHarness.Tap("UI Root/Record", "SpecialTabBtn");
        GameHarness.Frames(1);
        // The same single press is enough for a specialty in slot 1 to count as collected.
        Assert.False(Shown("UI Root/Record/scrollView/1/none_sp"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SoundsPlayReplayAndDelete()
    {
        // the new game's rare voice 43, the GM's normal voice 1
        OpenRoom("SoundBtn", "测试通知事件");
        Assert.Equal("Sound", GameHarness.Scene);
        // The row named 10 on the normal tab is the one for normal voice 1.
        Assert.True(Shown("UI Root/Sound/scrollView/10"));
        GameHarness.Tap("UI Root/Sound/scrollView/10", "OnClick");
        GameHarness.Frames(2);
        Assert.True(Shown("UI Root/SoundDetailUI/tabs/nl/playing"));
        // 300 frames later the row shows stopped, and ReplayBtn then brings back playing.
        GameHarness.Frames(300);
        Assert.True(Shown("UI Root/SoundDetailUI/tabs/nl/stopped"));
        GameHarness.Tap("UI Root/SoundDetailUI", "ReplayBtn");
        GameHarness.Frames(2);
        Assert.True(Shown("UI Root/SoundDetailUI/tabs/nl/playing"));

        GameHarness.Tap("UI Root/SoundDetailUI", "DeleteBtn");
        GameHarness.Frames(2);
        Confirm(true);
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.SoundDetailUI));
        // Deleting voice 1 hides its row on the normal tab, while the rare voice stays on tab 2 as
        // row 431.
        Assert.False(Shown("UI Root/Sound/scrollView/10"));

        GameHarness.Tap("UI Root/Sound", "_2TabBtn");
        GameHarness.Frames(1);
        Assert.True(Shown("UI Root/Sound/scrollView/431"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void DeletingASoundTakesOnlyThatVoiceOfThatKindAndCancelKeepsIt()
    {
        OpenRoom("SoundBtn", "测试通知事件", "测试通知事件");
        List<Voice> voices = Singleton<PlayerData>.Instance.repository.VoiceList;
        // The rare voice 43 and two normal voices 1 make three.
        Assert.Equal(3, voices.Count);

        GameHarness.Tap("UI Root/Sound", "_2TabBtn");
        GameHarness.Frames(1);
        GameHarness.Tap("UI Root/Sound/scrollView/431", "OnClick");
        GameHarness.Frames(2);
        GameHarness.Tap("UI Root/SoundDetailUI", "DeleteBtn");
        GameHarness.Frames(2);
        Confirm(false);
        Assert.Equal(3, voices.Count);

        GameHarness.Tap("UI Root/SoundDetailUI", "DeleteBtn");
        GameHarness.Frames(2);
        Confirm(true);
        Assert.Equal(2, voices.Count);
        // Deleting from the rare row takes out only the rare voice.
        Assert.DoesNotContain(voices, v => v.IsRare());

        // two normal voices 1: one goes, one stays
        GameHarness.Tap("UI Root/Sound", "_1TabBtn");
        GameHarness.Frames(1);
        GameHarness.Tap("UI Root/Sound/scrollView/10", "OnClick");
        GameHarness.Frames(2);
        GameHarness.Tap("UI Root/SoundDetailUI", "DeleteBtn");
        GameHarness.Frames(2);
        Confirm(true);
        Assert.Single(voices);
        // One of the two normal voices 1 is left, so its row stays shown.
        Assert.True(Shown("UI Root/Sound/scrollView/10"));
        Assert.Empty(UnityHost.Errors);
    }
}
