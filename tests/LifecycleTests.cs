// Music, the app lifecycle and the health splash, on a game started as example/ starts it.
using System;
using UnityEngine;
using Xunit;

public class MusicTests
{
    /// <summary>
    /// The background source is told apart from effect sources only by its loop flag. Array.Find
    /// returns null when no source loops, so the asserts below would throw on .clip rather than
    /// fail cleanly.
    /// </summary>
    static AudioSource Bgm()
    {
        return Array.Find(MusicManager.Instance.GetComponents<AudioSource>(), s => s.loop);
    }

    [Fact]
    public void TheBackgroundLoopsEffectsEndAndAreClearedAndVolumesApply()
    {
        GameHarness.StartAfterGuide();
        Assert.Equal("bgm", Bgm().clip.name);
        Assert.True(Bgm().isPlaying);

        // The effect volume is set before PlaySE so that the new source takes it up. The 0.5 is
        // then read back from that same source.
        MusicManager.Instance.SEVolume = 0.5f;
        AudioSource se = MusicManager.Instance.PlaySE("click");
        Assert.Equal(0.5f, se.volume);
        // Setting BGMVolume is expected to reach both the playing loop and the value stored in
        // AppSetting.
        MusicManager.Instance.BGMVolume = 0.25f;
        Assert.Equal(0.25f, Bgm().volume);
        Assert.Equal(0.25f, GlobalMonoSingleton<AppSetting>.Instance.BGMVolume);
        // The test expects 75 frames to outlast the click. After that its source is destroyed, and
        // Unity's overloaded == treats a destroyed object as null. Only the looping source is left
        // on the manager.
        GameHarness.Frames(75);
        Assert.True(se == null);
        Assert.Single(MusicManager.Instance.GetComponents<AudioSource>());

        MusicManager.Instance.StopBG("bgm");
        Assert.False(Bgm().isPlaying);
    }

    [Fact]
    public void ASingleEffectIsNotRepeatedWhilePlayingAndASecondPlayBGKeepsOneLoop()
    {
        GameHarness.StartAfterGuide();
        // With false as the second argument, an effect that is still playing is reused, so the
        // same source comes back. The one-argument call makes a new source.
        AudioSource se = MusicManager.Instance.PlaySE("role_se", false);
        Assert.Same(se, MusicManager.Instance.PlaySE("role_se", false));
        Assert.NotSame(se, MusicManager.Instance.PlaySE("role_se"));

        // PlayBG on a clip that is already playing must not add a second looping source. After
        // StopBG, calling it again restarts the same loop and still returns true.
        Assert.True(MusicManager.Instance.PlayBG("bgm"));
        Assert.Single(Array.FindAll(MusicManager.Instance.GetComponents<AudioSource>(), s => s.loop));
        Assert.True(Bgm().isPlaying);
        MusicManager.Instance.StopBG("bgm");
        Assert.True(MusicManager.Instance.PlayBG("bgm"));
        Assert.True(Bgm().isPlaying);
    }
}

public class AppLifecycleTests
{
    /// <summary>
    /// The scene change starts from a pause followed by an unpause. The 40 frames let it begin
    /// before the scene is read.
    /// </summary>
    static void Resume()
    {
        UnityHost.Pause(true);
        UnityHost.Pause(false);
        GameHarness.Frames(40);
    }

    /// <summary>
    /// One frame lets the Escape press be handled before the message box is checked.
    /// </summary>
    static void Back()
    {
        UnityHost.PressKey(KeyCode.Escape);
        GameHarness.Frames(1);
    }

    [Fact]
    public void AResumeReloadsAndTheBackKeyAsksBeforeQuitting()
    {
        GameHarness.StartAfterGuide();
        Resume();
        Assert.Equal("Outdoor", GameHarness.Scene);     // the start's own resume is ignored
        // The second resume reloads through Loading, and Outdoor is reached again within 300
        // frames.
        Resume();
        Assert.Equal("Loading", GameHarness.Scene);
        GameHarness.Frames(300);
        Assert.Equal("Outdoor", GameHarness.Scene);

        Back();
        Assert.Equal(LanguageModel.GetLabel(120), GameHarness.Find("UI Root/MessageBoxUI/contentLb").GetComponent<UILabel>().text);
        // Confirming the dialog is expected to set UnityHost.QuitRequested without any error being
        // logged.
        GameHarness.Tap("UI Root/MessageBoxUI", "OKBtn");
        Assert.True(UnityHost.QuitRequested);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void BackAgainClosesTheDialogAndNoResumeReloadsUnderTheMask()
    {
        GameHarness.StartAfterGuide();
        // A second Back while the dialog is open closes it and doesn't quit.
        Back();
        Back();
        Assert.False(WindowManager.Instance.IsWindowOpen(WindowDef.MessageBoxUI));
        Assert.False(UnityHost.QuitRequested);

        // While MaskUI is open, four resumes in a row leave the scene on Outdoor. Once the mask is
        // closed, a single resume reloads again.
        WindowManager.Instance.OpenWindow(WindowDef.MaskUI);
        for (int i = 0; i < 4; i++)
            Resume();
        Assert.Equal("Outdoor", GameHarness.Scene);
        WindowManager.Instance.CloseWindow(WindowDef.MaskUI);
        Resume();
        Assert.Equal("Loading", GameHarness.Scene);
    }
}

public class HealthSplashTests
{
    [Fact]
    public void TheStartShowsTheSplashThenLoadingAfterTwoAndAHalfSeconds()
    {
        // StartAfterGuide is given 72 here, and the game is expected to be on HealthGame straight
        // after it. Twenty frames later it has moved on to Loading, and 300 more reach Outdoor.
        GameHarness.StartAfterGuide(72);
        Assert.Equal("HealthGame", GameHarness.Scene);
        GameHarness.Frames(20);
        Assert.Equal("Loading", GameHarness.Scene);
        GameHarness.Frames(300);
        Assert.Equal("Outdoor", GameHarness.Scene);
        Assert.Empty(UnityHost.Errors);
    }
}
