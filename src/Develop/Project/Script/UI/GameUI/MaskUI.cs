/*
 * Pop-up mask that calls IgnoreAll on the AppDetech singleton while it is open and ClearIgnore
 * when it closes, with DelayClose to close it after a delay.
 */
using UnityEngine;
using System.Collections;

public class MaskUI : PopUIBase
{
    public override void Open(Hashtable param = null)
    {
        base.Open(param);
        MonoSingleton<AppDetech>.Instance.IgnoreAll();
    }

    public override void Close()
    {
        base.Close();
        MonoSingleton<AppDetech>.Instance.ClearIgnore();
    }

    public void DelayClose(float time = 10)
    {   
        // Invoke looks the method up by name, so renaming Close would break this call.
        Invoke("Close", time);
    }
}
