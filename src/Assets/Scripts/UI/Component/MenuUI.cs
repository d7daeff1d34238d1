/*
 * Holds menu button handlers. Each handler opens a window through WindowManager.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour
{
    public MenuUI()
    {
    }

    private void Awake()
    {
    }

    private void OnDestroy()
    {
    }

    public void InsideBtn()
    {
        WindowManager.Instance.OpenWindow(WindowDef.InsideRoomUI);
    }

    public void PackageBtn()
    {
        WindowManager.Instance.OpenWindow(WindowDef.PackageUI);
    }

    public void HelpBtn()
    {
        WindowManager.Instance.OpenWindow(WindowDef.HelpUI);
    }
}
