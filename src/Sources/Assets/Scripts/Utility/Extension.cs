using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extension helpers. The Transform ones pass a null along (return null, do nothing), so callers chain
/// them and test the end.
/// </summary>
public static class Extension
{
    /// <summary>
    /// Changing this key changes the result for every value already xored with it.
    /// </summary>
    private const int XorKey = 0x2B7E1516;

    /// <summary>
    /// Xors a count with the game's key (both ways: ExXor(ExXor(x)) == x).
    /// </summary>
    public static int ExXor(this int value)
    {
        return value ^ XorKey;
    }

    /// <summary>
    /// A descendant by name, the nearest first.
    /// </summary>
    public static Transform ExChild(this Transform t, string name)
    {
        if (t == null)
        {
            return null;
        }

        // The search is breadth-first, checking every child at one depth, in child order, before
        // going deeper. The shallowest match wins, and t itself is never compared. If nothing
        // matches, Find can still resolve a path such as "a/b".
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(t);
        while (queue.Count > 0)
        {
            Transform cur = queue.Dequeue();
            for (int i = 0, n = cur.childCount; i < n; ++i)
            {
                Transform child = cur.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                queue.Enqueue(child);
            }
        }
        // not found: Find gives null (or the child that a placeholder stands for)
        return t.Find(name);
    }

    /// <summary>
    /// Same as ExChild.
    /// </summary>
    public static Transform GetFirstTransByName(this Transform t, string name)
    {
        return t.ExChild(name);
    }

    /// <summary>
    /// The component on the object, else the first one under it.
    /// </summary>
    public static T ExComponent<T>(this Transform t) where T : Component
    {
        if (t == null)
        {
            return null;
        }
        // includeInactive is true, so a component on a disabled child can be returned.
        T com = t.GetComponentInChildren<T>(true);
        if (com == null)
        {
            com = t.GetComponent<T>();
        }
        return com;
    }

    public static T GetOneCom<T>(this Transform t) where T : Component
    {
        return t.ExComponent<T>();
    }

    /// <summary>
    /// Every such component on the object and under it, inactive ones too.
    /// </summary>
    public static List<T> ExAllComponent<T>(this Transform t) where T : Component
    {
        List<T> list = new List<T>();
        if (t != null)
        {
            list.AddRange(t.GetComponentsInChildren<T>(true));
        }
        return list;
    }

    /// <summary>
    /// The component on the object or its nearest parent that holds one.
    /// </summary>
    public static T ExParentComponent<T>(this Transform t) where T : Component
    {
        if (t == null)
        {
            return null;
        }
        return t.GetComponentInParent<T>();
    }

    public static UILabel ExLabel(this Transform t)
    {
        return t.ExComponent<UILabel>();
    }

    public static Transform ExSetLabel(this Transform t, string text)
    {
        UILabel lb = t.ExLabel();
        if (lb != null)
        {
            lb.text = text;
        }
        // Returns t whether or not a label was found, so a chain goes on to the next call.
        return t;
    }

    public static LocalizationLabel ExLocalLabel(this Transform t)
    {
        return t.ExComponent<LocalizationLabel>();
    }

    public static Transform ExSetLocalLabel(this Transform t, int labelID)
    {
        LocalizationLabel lb = t.ExLocalLabel();
        if (lb != null)
        {
            lb.SetID(labelID);
        }
        return t;
    }

    public static Transform ExSetLocalLabelParam(this Transform t, int paramID)
    {
        LocalizationLabel lb = t.ExLocalLabel();
        if (lb != null)
        {
            lb.RefreshParam(paramID);
        }
        return t;
    }

    public static Transform ExSetLocalLabelParam(this Transform t, string param)
    {
        LocalizationLabel lb = t.ExLocalLabel();
        if (lb != null)
        {
            lb.RefreshParam(param);
        }
        return t;
    }

    /// <summary>
    /// Shows tab index of the object's TabGroup; returns the tab (null when none).
    /// </summary>
    public static Transform ExSetTab(this Transform t, int index)
    {
        TabGroup group = t.ExComponent<TabGroup>();
        // A null t or a missing TabGroup gives null, which ends a chain.
        return group == null ? null : group.SetTab(index);
    }

    public static Transform ExSetTab(this Transform t, string name)
    {
        TabGroup group = t.ExComponent<TabGroup>();
        return group == null ? null : group.SetTab(name);
    }

    public static UITexture ExTexture(this Transform t)
    {
        return t.ExComponent<UITexture>();
    }

    /// <summary>
    /// The goods icon of gid (none for 0).
    /// </summary>
    public static Transform ExSetIcon(this Transform t, int gid)
    {
        UITexture tex = t.ExTexture();
        if (tex != null)
        {
            tex.mainTexture = IconManager.LoadIcon(gid);
        }
        return t;
    }

    public static Transform ExSetIcon(this Transform t, string iconName)
    {
        UITexture tex = t.ExTexture();
        if (tex != null)
        {
            tex.mainTexture = IconManager.LoadIcon(iconName);
        }
        return t;
    }

    public static Transform ExSetIconNull(this Transform t)
    {
        UITexture tex = t.ExTexture();
        if (tex != null)
        {
            tex.mainTexture = null;
        }
        return t;
    }

    public static Transform ExSetActive(this Transform t, bool active)
    {
        if (t != null)
        {
            t.gameObject.SetActive(active);
        }
        return t;
    }

    /// <summary>
    /// Goes through ExSetActive, so a null t is ignored instead of throwing.
    /// </summary>
    public static void SetActive(this Transform t, bool active)
    {
        t.ExSetActive(active);
    }

    /// <summary>
    /// Plays every active NGUI tween on the object and under it from its start.
    /// </summary>
    public static Transform ExPlayUITween(this Transform t)
    {
        if (t == null)
        {
            return null;
        }
        // Passing false skips tweens on inactive objects. Resetting first makes a finished tween
        // replay from its start instead of staying at its end.
        foreach (UITweener tween in t.GetComponentsInChildren<UITweener>(false))
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
        return t;
    }
}
