using UnityEngine;

/// <summary>
/// Tells OnDestroyCallBack when its object is destroyed (WindowManager forgets a destroyed window).
/// </summary>
public class GameObjDetector : MonoBehaviour
{
    public GameObjEvent OnDestroyCallBack;

    // protected, so a subclass (WindowDetector) still receives the message
    protected void OnDestroy()
    {
        if (OnDestroyCallBack != null)
        {
            OnDestroyCallBack(gameObject);
        }
    }
}
