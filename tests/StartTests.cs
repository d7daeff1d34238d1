/*
 * Runs whole starts of the game and checks where loading lands and what the save keeps. A fresh
 * run shows Loading and then Indoor with the guide open, a game past the guide loads Outdoor,
 * values written by PlayerData.Save come back after Start(true), and a save file cut to half its
 * bytes makes the next start a new game with exactly one logged error.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstRunLoadsToTheGuideIndoors()
    {
        GameHarness.Fresh();
        new GameObject("GameStart").AddComponent<GameStart>();
        GameHarness.Frames(120);
        Assert.Equal("Loading", GameHarness.Scene);
        GameHarness.Frames(260);
        Assert.Equal("Indoor", GameHarness.Scene);
        Assert.True(WindowManager.Instance.IsWindowOpen(WindowDef.GuideUI));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AfterTheGuideLoadingGoesOutdoor()
    {
        GameHarness.StartAfterGuide();
        Assert.Equal("Outdoor", GameHarness.Scene);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ASecondStartReadsWhatTheFirstSaved()
    {
        GameHarness.StartAfterGuide();
        Singleton<PlayerData>.Instance.money.Count = 321;
        Singleton<PlayerData>.Instance.name = "Kero";
        Singleton<PlayerData>.Instance.Save();
        GameHarness.Start(true);
        Assert.Equal(321, MoneyModel.GetMoney());
        Assert.Equal("Kero", PlayerModel.GetName());
        Assert.True(File.Exists(Path.Combine(GameHarness.DataDir, "Data", "PlayerInterData")));
    }

    [Fact]
    public void ASaveCutShortStartsANewGame()
    {
        GameHarness.Start();
        string path = Path.Combine(GameHarness.DataDir, "Data", "PlayerInterData");
        byte[] save = File.ReadAllBytes(path);
        // save[..n] keeps the first n bytes; for a 1000-byte save, 500 are written back.
        File.WriteAllBytes(path, save[..(save.Length / 2)]);
        GameHarness.Start(true);
        Assert.Equal("Indoor", GameHarness.Scene);
        Assert.True(WindowManager.Instance.IsWindowOpen(WindowDef.GuideUI));
        Assert.Single(UnityHost.Errors);
    }
}
