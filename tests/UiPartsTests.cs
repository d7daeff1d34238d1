// The UI parts, as the screens use them: SceneManager/FadeInOutMono and WindowManager (every screen),
// DragMovePage/Panel/Item (ShopMgr, PhotoMgr, DairyMgr), BlockAline (GamePlayDesUI), TabBtnGroup, ContentResizeBg and
// OnClickHandle (PrizeDetailUI), and the parts that only scenes hold (DragMono/DragItemMono of OutdoorMgr's field view,
// FrameAnimation, TabMoveBtn, ScrollViewTop). TabGroup and BtnUpDownTab run in every window test.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class UiPartsTests
{
    /// <summary>
    /// Paths shared by the shop and prize tests; Prize ends with a slash so child names are
    /// appended directly.
    /// </summary>
    const string Shop = "UI Root/Shop/movePanel";
    const string Prize = "UI Root/PrizeDetailUI/";

    static bool Shown(string path)
    {
        // False for a path with no object as well as for an inactive one.
        GameObject go = GameHarness.Find(path);
        return go != null && go.activeInHierarchy;
    }

    // an object of a scene, awake once its serialized fields are set (Activate)
    static GameObject Make(string name, Transform parent)
    {
        // The object starts inactive, so components added later do not wake until the caller has
        // set their fields and calls SetActive(true).
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.parent = parent;
        return go;
    }

    static void Set(object script, string field, object value)
    {
        // Reaches public or private instance fields by name; a wrong name makes GetField return
        // null and the call throw.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(script, value);
    }

    static void Drag(GameObject go, params float[] moves)
    {
        // Each move is one OnDrag with only an x delta, then the release; 30 frames let the panel
        // settle, springing back or turning the page.
        foreach (float x in moves)
            go.SendMessage("OnDrag", new Vector2(x, 0));
        go.SendMessage("OnPress", false);
        GameHarness.Frames(30);
    }

    [Fact]
    public void ScenesChangeBehindAFadeAndWindowsAreKeptUntilDestroyed()
    {
        GameHarness.StartAfterGuide();
        GameHarness.Tap("UI Root/Outdoor", "ShopBtn");
        GameHarness.Frames(3);
        // Three frames after ShopBtn the root panel's alpha is mid-fade and Outdoor is still
        // loaded; the LotteryBtn tap during the fade has no effect, since the scene that follows
        // is Shop.
        Assert.InRange(GameHarness.Find("UI Root").GetComponents<UIPanel>()[0].alpha, 0.1f, 0.9f);
        Assert.Equal("Outdoor", GameHarness.Scene);
        GameHarness.Tap("UI Root/Outdoor", "LotteryBtn");
        GameHarness.Frames(30);
        Assert.Equal("Shop", GameHarness.Scene);
        GameHarness.Tap("UI Root/Shop", "CloseBtn");
        GameHarness.Frames(30);
        Assert.Equal("Outdoor", GameHarness.Scene);

        GameHarness.Tap("UI Root/Outdoor", "MailBtn");
        GameObject mail = WindowManager.Instance.GetWindow(WindowDef.MailUI);
        // An opened window starts at scale 0.65 and grows to 1 within ten frames.
        Assert.Equal(0.65f, mail.transform.localScale.x, 3);
        GameHarness.Frames(10);
        Assert.Equal(1f, mail.transform.localScale.x);
        WindowManager.Instance.CloseWindow(WindowDef.MailUI);
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.MailUI));
        GameHarness.Tap("UI Root/Outdoor", "MailBtn");
        // Closing keeps the window object, so reopening returns the same one; only after
        // DestroyWindow and a frame does reopening build a new one, and just one MailUI then
        // remains under the root.
        Assert.Same(mail, WindowManager.Instance.GetWindow(WindowDef.MailUI));
        WindowManager.Instance.DestroyWindow(WindowDef.MailUI);
        GameHarness.Frames(1);
        GameHarness.Tap("UI Root/Outdoor", "MailBtn");
        Assert.NotSame(mail, WindowManager.Instance.GetWindow(WindowDef.MailUI));
        Assert.Single(GameHarness.Find("UI Root").GetComponentsInChildren<MailUI>());
        Assert.Empty(UnityHost.Errors);
    }

    // 14 goods on pages of 6; a page change drops the selection; a short drag springs back, a longer one turns
    [Fact]
    public void ShopPagesTurnByButtonsAndDragsAndDropTheSelection()
    {
        GameHarness.StartAfterGuide();
        GameHarness.Tap("UI Root/Outdoor", "ShopBtn");
        GameHarness.Frames(40);
        DragMovePagePanel panel = GameHarness.Find(Shop).GetComponent<DragMovePagePanel>();
        // 14 goods at 6 a page make 3 pages, the last with 2 shown (6 + 6 + 2); on page 1 only the
        // next-page button shows.
        Assert.Equal(3, panel.maxPage);
        Assert.Equal(2, panel.MovePanel.GetChild(2).GetComponent<UIGrid>().GetChildList().FindAll(t => t.gameObject.activeSelf).Count);
        Assert.False(Shown(Shop + "/PrePageBtn"));
        Assert.True(Shown(Shop + "/NextPageBtn"));
        GameHarness.Tap(Shop + "/MovePanel/item/100002", "OnClick");
        Assert.True(Shown(Shop + "/MovePanel/item/100002/select_bg"));

        GameHarness.Tap("UI Root/Shop", "NextPage");
        GameHarness.Frames(30);
        Assert.Equal(2, panel.currentPage);
        // Turning to page 2 puts MovePanel at x = -200 and clears both the selection mark and the
        // description.
        Assert.Equal(-200f, panel.MovePanel.localPosition.x, 1);
        Assert.False(Shown(Shop + "/MovePanel/item/100002/select_bg"));
        Assert.Equal("", GameHarness.Find("UI Root/Shop/goodsDes").GetComponent<UILabel>().text);

        // the scene's drag catcher on an item of page 2
        GameObject hit = Make("hit", GameHarness.Find(Shop + "/MovePanel/item/200002").transform);
        hit.AddComponent<DragMovePageItem>();
        hit.SetActive(true);
        // Dragged through the item's DragMovePageItem, a move of -3 is too short and springs back
        // to -200, while two moves of -40 turn to page 3.
        Drag(hit, -3f);
        Assert.Equal(2, panel.currentPage);
        Assert.Equal(-200f, panel.MovePanel.localPosition.x, 1);
        Drag(hit, -40f, -40f);
        Assert.Equal(3, panel.currentPage);
        // On the last page the next button is hidden and NextPage leaves the page at 3; Prepage
        // goes back to 2.
        Assert.False(Shown(Shop + "/NextPageBtn"));
        GameHarness.Tap("UI Root/Shop", "NextPage");
        Assert.Equal(3, panel.currentPage);
        GameHarness.Tap("UI Root/Shop", "Prepage");
        Assert.Equal(2, panel.currentPage);
        Assert.Empty(UnityHost.Errors);
    }

    // a detail opens under its title and pushes the items below down; closed, they move back
    [Fact]
    public void HelpDetailsLineUpUnderTheirTitlesAndPushTheItemsBelow()
    {
        GameHarness.StartAfterGuide();
        new GameObject("menu").AddComponent<MenuUI>().HelpBtn();
        GameHarness.Tap("UI Root/HelpUI", "GamePlayDesItemBtn");
        Transform items = GameHarness.Find("UI Root/GamePlayDesUI/items").transform;
        float h = items.GetChild(2).ExChild("btn").GetComponent<UILabel>().height;
        float y3 = items.GetChild(3).localPosition.y;
        // With h the title height, item 1 sits at -(h + 15); opening item 2 puts its detail h + 10
        // under the title and moves item 3 down by the same h + 10, e.g. for h = 30 item 1 is at
        // -45 and item 3 moves down 40; closing returns it to y3.
        Assert.Equal(-(h + 15f), items.GetChild(1).localPosition.y);

        GameHarness.Tap("UI Root/GamePlayDesUI/items/2/btn", "OnClick");
        Assert.Equal(-(h + 10f), items.GetChild(2).ExChild("detail").localPosition.y, 3);
        Assert.Equal(y3 - (h + 10f), items.GetChild(3).localPosition.y, 3);
        GameHarness.Tap("UI Root/GamePlayDesUI/items/2/btn", "OnClick");
        Assert.Equal(y3, items.GetChild(3).localPosition.y, 3);
        Assert.Empty(UnityHost.Errors);
    }

    // a grade's button shows pressed, the others normal; the background fits that grade's prizes; a pressed prize
    // shows its description until released
    [Fact]
    public void PrizeTabsPressTheirButtonTheBackgroundFitsAndAPressShowsTheDescription()
    {
        GameHarness.StartAfterGuide();
        GameHarness.Tap("UI Root/Outdoor", "LotteryBtn");
        GameHarness.Frames(30);
        GameHarness.Tap("UI Root/Lottery", "LotteryDetailBtn");
        Transform bg = GameHarness.Find(Prize + "drag/content_bg").transform;
        // The background is shrunk and moved away first, so matching bounds below can only come
        // from the tab press fitting it to the grid.
        bg.GetComponent<UISprite>().height = 10;
        bg.localPosition = new Vector3(0, 300, 0);

        GameHarness.Tap(Prize + "tab_btns/4", "OnClick");
        for (int i = 1; i <= 5; i++)
        {
            // Only button 4 shows its press child, and only the others show their normal child.
            Assert.Equal(i == 4, Shown(Prize + "tab_btns/" + i + "/press"));
            Assert.Equal(i != 4, Shown(Prize + "tab_btns/" + i + "/normal"));
        }
        Assert.Equal("4", GameHarness.Find(Prize + "drag/head_root").GetComponent<TabGroup>().nowTabName);
        Bounds prizes = NGUIMath.CalculateAbsoluteWidgetBounds(GameHarness.Find(Prize + "drag/grid").transform);
        Bounds fit = NGUIMath.CalculateAbsoluteWidgetBounds(bg);
        Assert.Equal(prizes.max.y, fit.max.y, 3);
        Assert.Equal(prizes.min.y, fit.min.y, 3);

        Transform pop = GameHarness.Find(Prize + "pop_des").transform;
        // Pressing a prize scales the popup to 1 within ten frames, with the item's description on
        // one line (newlines become commas); the release scales it to 0.
        GameHarness.Tap(Prize + "drag/grid/100015", "OnPress", true);
        GameHarness.Frames(10);
        Assert.Equal(Vector3.one, pop.localScale);
        Assert.Equal(LanguageModel.GetLabel(LotteryModel.GetItemDesByGid(100015)).Replace("\n", ","), pop.GetComponent<UILabel>().text);
        GameHarness.Tap(Prize + "drag/grid/100015", "OnPress", false);
        GameHarness.Frames(10);
        Assert.Equal(Vector3.zero, pop.localScale);
        Assert.Empty(UnityHost.Errors);
    }

    // no code adds these: built as a scene holds them, on the outdoor screen
    [Fact]
    public void ScenePartsDragAnimateMoveAndSpringBack()
    {
        GameHarness.StartAfterGuide();
        Transform outdoor = GameHarness.Find("UI Root/Outdoor").transform;
        // the field view, 2250 wide on a 750 screen, dragged sideways through the items on it
        GameObject view = Make("view", outdoor);
        UIWidget wide = view.AddComponent<UIWidget>();
        // With 2250 of width and 750 shown, the view can move at most (2250 - 750) / 2 = 750 to
        // either side, as the clamped drag and ToLeft below show.
        wide.width = 2250;
        DragMono drag = view.AddComponent<DragMono>();
        drag.widght = wide;
        Set(drag, "m_dragType", DragType.Horizon);
        GameObject flower = Make("flower", view.transform);
        flower.AddComponent<DragItemMono>();
        view.SetActive(true);
        flower.SetActive(true);

        // A drag on the item moves the view: -300 moves it by -300 and leaves y at 0 despite the
        // 80; -3000 stops at -750, and with SetCanDrag(false) the next drag of 100 is ignored.
        flower.SendMessage("OnDrag", new Vector2(-300, 80));
        GameHarness.Frames(60);
        Assert.Equal(-300f, view.transform.localPosition.x, 2);
        Assert.Equal(0f, view.transform.localPosition.y);
        flower.SendMessage("OnDrag", new Vector2(-3000, 0));
        drag.SetCanDrag(false);
        flower.SendMessage("OnDrag", new Vector2(100, 0));
        GameHarness.Frames(60);
        Assert.Equal(-750f, view.transform.localPosition.x, 2);
        // ToLeft moves the view to the other end, +750, where IsReach reports true.
        drag.ToLeft();
        GameHarness.Frames(60);
        Assert.Equal(750f, view.transform.localPosition.x, 2);
        Assert.True(drag.IsReach());
        // a later tap, no drag, leaves it where it is
        drag.SetCanDrag(true);
        view.SendMessage("OnPress", true);
        view.SendMessage("OnPress", false);
        GameHarness.Frames(60);
        Assert.Equal(750f, view.transform.localPosition.x, 2);

        // a frog walking in three frames (0.2 s each, then 0.5 s on the first); a tab bar's marker; a sideways list
        UITexture frog = Make("frog", outdoor).AddComponent<UITexture>();
        FrameAnimation walk = frog.gameObject.AddComponent<FrameAnimation>();
        Set(walk, "m_uiTexture", frog);
        Set(walk, "m_texs", new List<Texture> { Resources.Load<Texture>("w0"), Resources.Load<Texture>("w1"), Resources.Load<Texture>("w2") });
        GameObject mark = Make("mark", outdoor);
        GameObject tab = Make("tab", outdoor);
        tab.transform.localPosition = new Vector3(300, 0, 0);
        Set(tab.AddComponent<TabMoveBtn>(), "m_moveNode", mark.transform);
        GameObject list = Make("list", outdoor);
        list.AddComponent<ScrollViewTop>();
        foreach (GameObject go in new[] { frog.gameObject, mark, tab, list })
            go.SetActive(true);

        tab.SendMessage("OnClick");
        UIScrollView scroll = list.GetComponent<UIScrollView>();
        scroll.onDragStarted();
        list.transform.localPosition = new Vector3(-120, 0, 0);
        scroll.onDragFinished();
        string[] shown = { "w0", "w1", "w2", "w0", "w1" };
        int[] at = { 3, 9, 15, 27, 41 };
        // done holds the frame count already run, so each pass runs only the difference (from 9 to
        // 15 is 6 frames) and checks the texture at frames 3, 9, 15, 27 and 41 in total.
        for (int i = 0, done = 0; i < at.Length; done = at[i++])
        {
            GameHarness.Frames(at[i] - done);
            Assert.Equal(shown[i], frog.mainTexture.name);
        }
        // The tab click moves the marker to the tab's position at scale one, and the list dragged
        // to x = -120 is back at zero when the frames end.
        Assert.Equal(new Vector3(300, 0, 0), mark.transform.localPosition);
        Assert.Equal(Vector3.one, mark.transform.localScale);
        Assert.Equal(Vector3.zero, list.transform.localPosition);

        // a list of copies of its first child, cleared and filled again
        Make("row", list.transform);
        ObjInstantian rows = new ObjInstantian();
        // Init takes list, whose first child "row" is copied; after Instantiate(3) and Clear, Add
        // returns one copy named "row", leaving the template and that copy as the list's 2
        // children.
        rows.Init(list.transform);
        List<Transform> got = new List<Transform>();
        rows.Instantiate(3, ref got);
        rows.Clear();
        Assert.Equal("row", rows.Add().name);
        Assert.Equal(2, list.transform.childCount);
        Assert.Empty(UnityHost.Errors);
    }
}
