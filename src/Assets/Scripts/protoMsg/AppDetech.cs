/*
 * Reloads the Loading scene whenever the app resumes from pause, unless a count of resumes to skip
 * is pending, in which case that resume only lowers the count. Pressing Escape adds one resume to
 * skip and then asks the native IAP module, via the Android Java bridge, whether it can take the
 * back press. If it can, the back press is forwarded to it; otherwise a quit confirmation dialog
 * is toggled.
 */
using UnityEngine;

public class AppDetech : MonoSingleton<AppDetech>
{
    /// <summary>
    /// The number of upcoming resumes that should not reload the scene. IgnoreAll sets it to one
    /// million, and ClearIgnore resets it to zero.
    /// </summary>
    private int m_ignoreTimes = 0;

    public void OnApplicationPause(bool pauseStatus)
    {
        // Pause events (true) are ignored. Example: after two IgnoreOnce calls the count is 2; the
        // next two resumes lower it to 1 and then 0 without reloading, and the third resume
        // reloads.
        if (!pauseStatus && m_ignoreTimes <= 0)   //应用激活
        {
            AppActive();
        }
        if (!pauseStatus && m_ignoreTimes > 0)
        {
            m_ignoreTimes--;
        }
    }

    /// <summary>
    /// 当游戏本身被激活的时候，跳转到加载场景
    /// </summary>
    void AppActive()
    {
        SceneManager.Instance.LoadScene(SceneType.Loading);
    }

    /// <summary>
    /// 忽略一次暂时回调
    /// </summary>
    public void IgnoreOnce()
    {
        m_ignoreTimes++;
    }

    /// <summary>
    /// 永远忽略暂时弹出
    /// </summary>
    public void IgnoreAll()
    {
        m_ignoreTimes = 1000000;
    }

    public void ClearIgnore()
    {
        m_ignoreTimes = 0;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Counted before the native call, so the next resume is skipped and does not reload
            // the Loading scene.
            IgnoreOnce();
            AndroidJavaClass ppsdkclass = new AndroidJavaClass("com.pixelplan.ppsdk.ppsdk");
            AndroidJavaObject ppsdkobj = ppsdkclass.CallStatic<AndroidJavaObject>("getInstance");
            AndroidJavaObject modulemgr = ppsdkobj.Call<AndroidJavaObject>("getModuleMgr");
            AndroidJavaObject iapmodule = modulemgr.Call<AndroidJavaObject>("getIAPModule");
            if (iapmodule.Call<bool>("canQuit"))
            {
                iapmodule.Call("onBackPressed");
            }
            else
            {
                QuitGame();
            }
            // Releases the Java references created above.
            iapmodule.Dispose();
            modulemgr.Dispose();
            ppsdkobj.Dispose();
            ppsdkclass.Dispose();
        }
    }

    /// <summary>
    /// Acts as a toggle: if the message box is already showing, Escape closes it; otherwise it
    /// shows text label 120 with OK and Cancel buttons, and OK quits the app.
    /// </summary>
    public void QuitGame()
    {
        if (WindowManager.Instance.IsWindowOpen(WindowDef.MessageBoxUI))
            WindowManager.Instance.CloseWindow(WindowDef.MessageBoxUI);
        else
        {
            var messageBox = WindowManager.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
            messageBox.Refresh(string.Empty, LanguageModel.GetLabel(120), MessageBoxType.MB_OkCancle);
            messageBox.OnOkEvent = () =>
            {
                Application.Quit();
            };
        }
    }
}
