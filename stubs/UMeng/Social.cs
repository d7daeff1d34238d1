// Stands in for the UMeng share SDK's Social class (xUtils.doShare). A share service: a plain stand-in.
// It compiles into the game because it takes the game's own Platform enum; every share reports success (200) at once.
using UnityEngine;

public class Social
{
    public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

    public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, string title,
        string targeturl, ShareDelegate callback = null)
    {
        // Only logged here; the SDK itself opens a share panel.
        Debug.Log(string.Format("share: {0} {1} {2} {3}", text, imagePath, title, targeturl));
        if (callback != null)
        {
            callback(platforms != null && platforms.Length > 0 ? platforms[0] : Platform.WEIXIN, 200, string.Empty);
        }
    }
}
