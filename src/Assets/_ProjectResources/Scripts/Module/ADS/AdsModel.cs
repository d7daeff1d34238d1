/*
 * Wraps Unity Ads for two jobs. CheckAds is a timer: once the configured number of minutes has
 * passed since adsLastTime, it fires a reward mail marked with FriendId -2. PlayAds first checks
 * that the ad SDK is ready. If it is not, it shows an error box. If it is, it stores the caller's
 * callback, shows a mask window and starts the ad. AdsOverCallback then closes the mask, maps the
 * ShowResult to AdsRlt and calls the stored callback once. Only one callback slot exists, shared
 * by all callers.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.Advertisements;

public class AdsModel
{
    public const string AppID = "YOUR_UNITY_ADS_GAME_ID";
    static Action<AdsRlt> m_adsResultCallback = null;

    public static void Init()
    {
        Advertisement.Initialize(AppID, false);
        Debug.Log(string.Format("Advertisement.Initialize {0}, {1}", AppID, Advertisement.debugMode));
    }

    public static void CheckAds()
    {
        long now = TimeUtil.GetCurrentTimeStamp();
        // A mail with FriendId -2 (MailType.Ads in MailModel) that has not been collected yet
        // blocks a new one. At most one ads reward mail waits at a time.
        for (int i = 0, count = Singleton<PlayerData>.Instance.MailList.Count; i < count; ++i)
        {
            Mail mail = Singleton<PlayerData>.Instance.MailList[i];
            if (mail.FriendId == -2)
            {
                return;
            }
        }

        long diffTime = now - Singleton<PlayerData>.Instance.adsLastTime;
        int diffMin = TimeUtil.MsToMin(diffTime);
        cfg_Ads ads = GameConfig.Ads(1, 1);
        // Example: with adsShowMin 30 and 45 minutes since adsLastTime, the mail fires and the
        // timer restarts from now. At 20 minutes nothing happens.
        if (diffMin >= ads.adsShowMin)
        {
            MailHelper.FireMail(ads.adsMoney, 0, -2);
            Singleton<PlayerData>.Instance.adsLastTime = now;
            Singleton<PlayerData>.Instance.Save();
        }
    }

    public static void PlayAds(Action<AdsRlt> adsResultCallback)
    {
        if (!Advertisement.isInitialized)
        {
            Debug.Log("Ads没有初始化");
        }
        else if (!Advertisement.isSupported)
        {
            Debug.Log("Ads不支持!");
        }
        else if (Advertisement.isShowing)
        {
            Debug.Log("Ads正在播放");
        }
        else if (!Advertisement.IsReady())
        {
            Debug.Log("Ads没有准备好!");
        }        
        else
        {
            // The callback is stored before the ad starts, so AdsOverCallback can find it when the
            // SDK reports back.
            m_adsResultCallback = adsResultCallback;
            AdsStart();
            return;
        }
        // Reached only when one of the checks above failed. Each failure shows the same label 165
        // message box.
        GlobalMonoSingleton<GlobalCoroutine>.Instance.PlayCoroutine(ShowMessageBox(165));
    }

    static IEnumerator ShowMessageBox(int lbid)
    {
        // The window opens one frame later, not inside the PlayAds call itself.
        yield return new WaitForEndOfFrame();
        var messageBox = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow<MessageBoxUI>(WindowDef.MessageBoxUI);
        messageBox.Refresh(string.Empty, LanguageModel.GetLabel(lbid), MessageBoxType.MB_Ok);
    }

    static void AdsStart()
    {
        // This MaskUI is closed in AdsOverCallback whatever the ad result is.
        GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MaskUI);
        Advertisement.Show(new ShowOptions(){ resultCallback = AdsOverCallback } );
    }

    static void AdsOverCallback(ShowResult showRlt)
    {
        GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.MaskUI);
        // Succ is the default for any ShowResult other than the three handled below.
        AdsRlt code = AdsRlt.Succ;
        if (showRlt == ShowResult.Finished)
        {
            code = AdsRlt.Succ;
            Debug.Log("Ads播放完毕");
        }
        else if (showRlt == ShowResult.Skipped)
        {
            code = AdsRlt.Skip;
            Debug.Log("Ads被跳过");
        }
        else if (showRlt == ShowResult.Failed)
        {
            code = AdsRlt.Failed;
            Debug.LogError("Ads播放失败");
        }

        if (m_adsResultCallback != null)
        {
            m_adsResultCallback(code);         
            // The callback is cleared after it runs, so a second SDK report cannot call it again.
            m_adsResultCallback = null;
        }
    }
}
