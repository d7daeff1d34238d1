/*
 * Opens popup windows from prefabs in Resources named after their WindowDef and parents them under
 * the scene's UIRoot. Each window is recorded in m_openWinList. A window talks to this class only
 * through SendMessage: "Init" is sent once when it is created, "Open" on every open, and "Close"
 * when it is closed or destroyed. Each open also renumbers the window's NGUI panel depths so the
 * newest window draws on top. A WindowDetector added to each window calls back when the object is
 * destroyed, and that callback drops it from the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 弹出窗口管理
/// </summary>
public class WindowManager : GlobalMonoSingleton<WindowManager>
{
    /// <summary>
    /// 窗口预制体路径
    /// </summary>
    private const string WINDOWS_PATH = "Prefab/UI/PopUI/";

    /// <summary>
    /// The counter for normal windows. Every read of windowDepth hands out this value and then
    /// increments it.
    /// </summary>
    private int m_windowDepth = 100;

    /// <summary>
    /// 置顶窗口及其起始层级
    /// </summary>
    public Dictionary<WindowDef, int> m_topWindow = new Dictionary<WindowDef, int>()
    {
        { WindowDef.GuideUI, 90000 },
        { WindowDef.MessageBoxUI, 100000 },
    };

    private List<WindowWrapper> m_openWinList = new List<WindowWrapper>();

    /// <summary>
    /// A shared empty table that is passed to "Open" when the caller gives no parameters. "Init"
    /// can still get null, but "Open" never does.
    /// </summary>
    private Hashtable m_hashtable = new Hashtable();

    /// <summary>
    /// 每次取值层级递增
    /// </summary>
    private int windowDepth
    {
        get { return m_windowDepth++; }
    }

    /// <summary>
    /// Returns the first recorded window of this type whose object still exists, whether or not it
    /// is active. Unity's null check also treats destroyed objects as null.
    /// </summary>
    public GameObject GetWindow(WindowDef windowType)
    {
        for (int i = 0; i < m_openWinList.Count; i++)
        {
            WindowWrapper wrapper = m_openWinList[i];
            if (wrapper.windowDef == windowType && wrapper.gameObj != null)
            {
                return wrapper.gameObj;
            }
        }
        return null;
    }

    public bool IsWindowOpen(WindowDef windowType)
    {
        GameObject winObj = GetWindow(windowType);
        // A closed window can stay in the list while inactive, so existence alone does not mean it
        // is open.
        return winObj != null && winObj.activeSelf;
    }

    public PopUIBase OpenWindow(WindowDef windowType, Hashtable param = null)
    {
        GameObject winObj = GetWindow(windowType);
        if (winObj == null)
        {
            // The prefab file name must match the enum name exactly, under Prefab/UI/PopUI/.
            GameObject prefab = Resources.Load<GameObject>(WINDOWS_PATH + windowType.ToString());
            if (prefab == null)
            {
                Debug.LogError(string.Format("can't find window {0} path", windowType.ToString()));
                return null;
            }

            winObj = Instantiate<GameObject>(prefab);
            winObj.name = prefab.name;
            // A UIRoot must exist in the scene before any window is created.
            UIRoot root = FindObjectOfType<UIRoot>();
            winObj.transform.parent = root.transform;
            winObj.transform.localPosition = Vector3.zero;
            winObj.transform.localScale = Vector3.one;

            // Without this callback, destroyed windows would stay in m_openWinList.
            WindowDetector detector = NGUITools.AddMissingComponent<WindowDetector>(winObj);
            detector.windDef = windowType;
            detector.OnDestroyCallBack = WindowDestroyEvent;

            WindowWrapper wrapper = new WindowWrapper();
            wrapper.gameObj = winObj;
            wrapper.windowDef = windowType;
            m_openWinList.Add(wrapper);

            // "Init" runs only on first creation, before the depths are assigned and before
            // "Open".
            winObj.SendMessage("Init", param, SendMessageOptions.DontRequireReceiver);
        }

        winObj.SetActive(true);

        //按原有层级排序后重新分配层级
        List<UIPanel> panels = Extension.ExAllComponent<UIPanel>(winObj.transform);
        // Sorting by the prefab's own depths keeps the panels in their relative order. For
        // example, panels at 0, 2 and 5 with the counter at 130 become 130, 131 and 132, while in
        // GuideUI they become 90000, 90001 and 90002.
        panels.Sort((x, y) => x.depth.CompareTo(y.depth));
        if (m_topWindow.ContainsKey(windowType))
        {
            int depth = m_topWindow[windowType];
            panels.ForEach(panel => panel.depth = depth++);
        }
        else
        {
            // Each read increments the counter, so the window opened most recently always gets the
            // highest depths, even when it is reopened.
            panels.ForEach(panel => panel.depth = windowDepth);
        }

        if (param == null)
        {
            m_hashtable.Clear();
            param = m_hashtable;
        }

        PlayPopAnimation(winObj.transform);
        winObj.SendMessage("Open", param, SendMessageOptions.DontRequireReceiver);
        // This is null if the window root has no PopUIBase component.
        return winObj.GetComponent<PopUIBase>();
    }

    public T OpenWindow<T>(WindowDef windowType, Hashtable param = null) where T : PopUIBase
    {
        // The `as` cast gives null when the window's component is not of type T.
        return OpenWindow(windowType, param) as T;
    }

    /// <summary>
    /// 弹出动画
    /// </summary>
    public void PlayPopAnimation(Transform trans)
    {
        // Starts at 65% scale and grows to full size over 0.25 seconds, with OutBack easing that
        // overshoots slightly before settling.
        trans.localScale = new Vector3(0.65f, 0.65f);
        trans.DOScale(new Vector3(1f, 1f), 0.25f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Only the first entry of this type gets "Close". The object is neither deactivated nor
    /// destroyed here, and it stays in the list.
    /// </summary>
    public PopUIBase CloseWindow(WindowDef windowType)
    {
        for (int i = 0; i < m_openWinList.Count; i++)
        {
            if (m_openWinList[i].windowDef == windowType)
            {
                m_openWinList[i].gameObj.SendMessage("Close", SendMessageOptions.DontRequireReceiver);
                return m_openWinList[i].gameObj.GetComponent<PopUIBase>();
            }
        }
        return null;
    }

    /// <summary>
    /// Every entry of this type is closed and destroyed. Unity destroys objects at the end of the
    /// frame, so the list entries are removed later, through WindowDestroyEvent.
    /// </summary>
    public void DestroyWindow(WindowDef windowType)
    {
        for (int i = 0; i < m_openWinList.Count; i++)
        {
            if (m_openWinList[i].windowDef == windowType)
            {
                m_openWinList[i].gameObj.SendMessage("Close", SendMessageOptions.DontRequireReceiver);
                Destroy(m_openWinList[i].gameObj);
            }
        }
    }

    private void WindowDestroyEvent(GameObject gameObj)
    {
        // The loop runs backwards so that removing an entry does not skip the one after it.
        for (int i = m_openWinList.Count - 1; i >= 0; i--)
        {
            if (m_openWinList[i].gameObj == gameObj)
            {
                m_openWinList.Remove(m_openWinList[i]);
            }
        }
    }

    private class WindowWrapper
    {
        public GameObject gameObj;
        public WindowDef windowDef;
    }
}
