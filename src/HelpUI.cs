/*
 * Help popup whose two buttons open the settings window and the gameplay description window
 * through WindowManager. Open and Close only call the base class.
 */
using UnityEngine;
using System.Collections;

public class HelpUI : PopUIBase
{

    public override void Open(System.Collections.Hashtable param = null)
    {
        base.Open(param);
    }

    public override void Close()
    {
        base.Close();
    }

    public void SettingItemBtn()
    {
        GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.SettingUI);
    }

    public void GamePlayDesItemBtn()
    {
        GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.GamePlayDesUI);
    }
}
