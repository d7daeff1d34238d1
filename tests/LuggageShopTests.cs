// Luggage and desk, and the backpack, through the windows as the game opens them.
using UnityEngine;
using Xunit;

public class LuggageDeskTests
{
    /// <summary>
    /// The instance is read through the property on each use rather than cached, so it follows
    /// whatever the singleton holds after a restart.
    /// </summary>
    static PlayerData Data
    {
        get { return Singleton<PlayerData>.Instance; }
    }

    // a game after the guide holding the goods (gid, count, ...), indoors, with the luggage window open by its button
    static void OpenLuggage(params int[] goods)
    {
        GameHarness.StartAfterGuide();
        // The arguments must come in pairs, since i steps by two and reads goods[i] as the gid and
        // goods[i + 1] as the count. For example, (100001, 2, 100002, 1) adds two of 100001 and
        // one of 100002.
        for (int i = 0; i < goods.Length; i += 2)
            Data.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(goods[i], goods[i + 1]));
        // The luggage button lives in Indoor, so the test goes indoors first and waits 30 frames
        // for that scene.
        GameHarness.Tap("UI Root/Outdoor", "IndoorBtn");
        GameHarness.Frames(30);
        GameHarness.Tap("UI Root/Indoor", "LuggageBtn");
        GameHarness.Frames(2);
    }

    // the shown item of the goods in the PackageUI (the grid's hidden template may keep an old name)
    static Transform Item(int gid)
    {
        foreach (Transform item in GameHarness.Find("UI Root/PackageUI/grid").transform)
        {
            // activeSelf skips the template and any inactive rows. When no shown row matches, the
            // result is null and a caller's SendMessage would throw.
            if (item.name == gid.ToString() && item.gameObject.activeSelf)
                return item;
        }
        return null;
    }

    // a slot's button, then the goods' item in the PackageUI that it opens
    static void Pick(string slotHandler, int gid)
    {
        GameHarness.Tap("UI Root/LuggageDeskUI", slotHandler);
        GameHarness.Frames(2);
        // The row is clicked by message, as a tap would, which picks the goods for the slot. The
        // test expects the PackageUI to close as a result.
        Item(gid).SendMessage("OnClick");
        GameHarness.Frames(2);
    }

    static int Count(int gid)
    {
        IGoods goods = Data.repository.FindGoods(gid);
        // A missing or invalid entry counts as 0. A goods whose last piece has been packed
        // therefore reads 0 whether or not it is still listed.
        return goods == null || !goods.Valid() ? 0 : goods.Count;
    }

    static bool Open(WindowDef window)
    {
        return WindowManager.Instance.IsWindowOpen(window);
    }

    [Fact]
    public void FoodIsPackedSwappedAndTheLuggageLocked()
    {
        OpenLuggage(100001, 2, 100002, 1);
        // The notice is expected on at first and off once the locked luggage is confirmed further
        // down.
        Assert.True(GameHarness.Find("UI Root/Indoor/putFoodNotice").activeSelf);

        // Packing takes one piece from the repository, so 2 of 100001 become 1. The goods lands in
        // package slot 0 and names the first child of the luggage tab root.
        Pick("OnLuggageFood", 100001);
        Assert.False(Open(WindowDef.PackageUI));
        Assert.Equal(100001, Data.package.GoodsList[0].mGid);
        Assert.Equal(1, Count(100001));
        Assert.Equal("100001", GameHarness.Find("UI Root/LuggageDeskUI/lugage_tab_root").transform.GetChild(0).name);

        // Picking another food for the same slot swaps them. 100001 goes back (1 becomes 2) and
        // the single 100002 is taken (1 becomes 0).
        Pick("OnLuggageFood", 100002);
        Assert.Equal(100002, Data.package.GoodsList[0].mGid);
        Assert.Equal(2, Count(100001));
        Assert.Equal(0, Count(100002));

        // Locking turns off the slot's collider, so the slot can no longer be tapped.
        GameHarness.Tap("UI Root/LuggageDeskUI", "OnLuggageLock");
        Assert.True(Data.package.bLock);
        Transform slot = GameHarness.Find("UI Root/LuggageDeskUI/lugage_tab_root").transform.GetChild(0);
        Assert.False(slot.GetComponent<BoxCollider>().enabled);

        GameHarness.Tap("UI Root/LuggageDeskUI", "OnLuggageOk");
        GameHarness.Frames(2);
        Assert.False(Open(WindowDef.LuggageDeskUI));
        Assert.False(GameHarness.Find("UI Root/Indoor/putFoodNotice").activeSelf);
        // After the restart the swapped food and the lock are still there, so both were kept
        // across it.
        GameHarness.Start(true);
        Assert.Equal(100002, Singleton<PlayerData>.Instance.package.GoodsList[0].mGid);
        Assert.True(Singleton<PlayerData>.Instance.package.bLock);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void LockingTheLuggageWithoutFoodIsRefused()
    {
        OpenLuggage(200002, 1);
        // The goods goes in through the luck slot, not a food slot. The lock is refused with a
        // message, and the slot's collider stays on.
        Pick("OnLuggageLuck", 200002);
        GameHarness.Tap("UI Root/LuggageDeskUI", "OnLuggageLock");
        GameHarness.Frames(2);
        Assert.False(Data.package.bLock);
        Assert.True(Open(WindowDef.MessageBoxUI));
        Assert.Equal(LanguageModel.GetLabel(88), GameHarness.Find("UI Root/MessageBoxUI/contentLb").GetComponent<UILabel>().text);
        Assert.True(GameHarness.Find("UI Root/LuggageDeskUI/lugage_tab_root").transform.GetChild(0).GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void AToolStaysInThePackAndIsTakenOnceTheLastFoodComesBackAndClearingEmptiesTheDesk()
    {
        OpenLuggage(300001, 1, 300002, 1, 100001, 1);
        // The tool fills package slot 2, yet the repository still counts 1 of it.
        Pick("OnLuggageTools1", 300001);
        Assert.Equal(300001, Data.package.GoodsList[2].mGid);
        Assert.Equal(1, Count(300001));

        // the tool in the luggage is marked in the desk's list and can't be taken twice
        Pick("OnDeskTools1", 300001);
        Assert.True(Item(300001).Find("select_status").gameObject.activeSelf);
        // Desk tool slot 1 maps to table entry 4, which stays 0 because the marked tool was
        // refused.
        Assert.Equal(0, Data.table.GoodsList[4].mGid);
        Item(300002).SendMessage("OnClick");
        Assert.Equal(300002, Data.table.GoodsList[4].mGid);

        // the last rice ball, once on the desk, is still listed (selected) and picking it again takes it back
        Pick("OnDeskFood1", 100001);
        // The only 100001 goes to the desk, leaving the repository at 0 until it is picked again
        // below.
        Assert.Equal(0, Count(100001));
        GameHarness.Tap("UI Root/LuggageDeskUI", "OnDeskFood1");
        Assert.True(Item(100001).Find("select_status/select_sp").gameObject.activeSelf);
        Item(100001).SendMessage("OnClick");
        Assert.Equal(0, Data.table.GoodsList[0].mGid);
        Assert.Equal(1, Count(100001));

        // The food goes back on the desk through the second food slot. Clearing, once confirmed,
        // empties every table entry and returns what was there: the food and the desk tool are
        // back at 1 each, while the luggage tool stays in package slot 2.
        Pick("OnDeskFood2", 100001);
        GameHarness.Tap("UI Root/LuggageDeskUI", "OnDeskClear");
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        Assert.True(Data.table.GoodsList.TrueForAll(g => !g.Valid()));
        Assert.Equal(1, Count(100001));
        Assert.Equal(1, Count(300002));
        Assert.Equal(300001, Data.package.GoodsList[2].mGid);
        Assert.Empty(UnityHost.Errors);
    }
}

public class BackpackTests
{
    /// <summary>
    /// activeInHierarchy is used instead of activeSelf, so an item under a hidden parent counts as
    /// not shown. A missing object counts as not shown too.
    /// </summary>
    static bool Shown(string path)
    {
        GameObject go = GameHarness.Find(path);
        return go != null && go.activeInHierarchy;
    }

    [Fact]
    public void TheMenuPackageButtonListsEachTabWithCounts()
    {
        GameHarness.StartAfterGuide();
        Repository repository = Singleton<PlayerData>.Instance.repository;
        repository.AddGoods<Goods>(GoodsFactory.CreateGoods(100001, 3));
        repository.AddGoods<Goods>(GoodsFactory.CreateGoods(200002, 1));
        repository.AddGoods<Goods>(GoodsFactory.CreateGoods(300004, 1));
        repository.AddGoods<Specialty>(GoodsFactory.CreateSpecialty(500006, 2));
        // the scene's menu bar
        GameObject menu = new GameObject("menu");
        menu.transform.parent = GameHarness.Find("UI Root/Outdoor").transform;
        // The tap path below names this object, so it has to stay called menu under Outdoor.
        menu.AddComponent<MenuUI>();
        GameHarness.Tap("UI Root/Outdoor/menu", "PackageBtn");
        GameHarness.Frames(2);

        // The food tab is the one shown first. Its row carries count 3 and the goods' description
        // label, while the 200002 row stays hidden until the luck tab is chosen.
        Assert.Equal("3", GameHarness.Find("UI Root/PackageUI/grid/100001/count").GetComponent<UILabel>().text);
        Assert.Equal(LanguageModel.GetLabel(GoodsUtil.GetGoodsCfg(100001).DesName),
            GameHarness.Find("UI Root/PackageUI/grid/100001/title_lb").GetComponent<UILabel>().text);
        Assert.False(Shown("UI Root/PackageUI/grid/200002"));
        GameHarness.Tap("UI Root/PackageUI", "TabLuckdBtn");
        Assert.Equal("1", GameHarness.Find("UI Root/PackageUI/grid/200002/count").GetComponent<UILabel>().text);
        GameHarness.Tap("UI Root/PackageUI", "TabToolsBtn");
        Assert.True(Shown("UI Root/PackageUI/grid/300004"));
        // Tool rows are shown without their count label.
        Assert.False(Shown("UI Root/PackageUI/grid/300004/count"));
        GameHarness.Tap("UI Root/PackageUI", "TabSpecialBtn");
        Assert.Equal("2", GameHarness.Find("UI Root/PackageUI/grid/500006/count").GetComponent<UILabel>().text);
        // Switching tabs hides the rows of the previous tab.
        Assert.False(Shown("UI Root/PackageUI/grid/300004"));

        // only a view: a tap on an item picks nothing
        GameHarness.Tap("UI Root/PackageUI/grid/500006", "OnClick");
        // When opened from the menu, the window stays open after a row tap and the specialty count
        // is still 2.
        Assert.True(WindowManager.Instance.IsWindowOpen(WindowDef.PackageUI));
        Assert.Equal(2, repository.FindGoods(500006).Count);
        Assert.Empty(UnityHost.Errors);
    }
}
