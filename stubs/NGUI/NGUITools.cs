// Stands in for NGUI's helpers the game calls (NGUITools.AddMissingComponent, NGUIMath.CalculateAbsoluteWidgetBounds,
// BetterList) and hands the engine stand-in the NGUI values that UnityHost.Dump prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class NGUITools
{
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }
}

public static class NGUIMath
{
    // world bounds of the active widgets under trans (its position when there are none)
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        if (trans == null) return new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        Vector3 min = trans.position, max = trans.position;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            Vector3 lo = w.localMin;
            Vector3 hi = lo + new Vector3(w.width, w.height, 0f);
            foreach (Vector3 c in new[] { w.transform.TransformPoint(lo), w.transform.TransformPoint(hi) })
            {
                min = any ? Vector3.Min(min, c) : c;
                max = any ? Vector3.Max(max, c) : c;
                any = true;
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}

public class BetterList<T>
{
    private List<T> m_list = new List<T>();

    public int size { get { return m_list.Count; } }
    public T this[int i] { get { return m_list[i]; } }

    public void Add(T item)
    {
        m_list.Add(item);
    }

    public void Clear()
    {
        m_list.Clear();
    }
}

static class NGUIDump
{
#pragma warning disable CA2255 // set before any Dump: the engine must not depend on NGUI
    [ModuleInitializer]
#pragma warning restore CA2255
    internal static void Init()
    {
        UnityHost.DescribeComponent = Describe;
    }

    // UILabel "text", UIInput "value", UISlider/UIProgressBar value, UITexture texture name; null for the rest
    static string Describe(Component c)
    {
        if (c is UILabel lb) return Quote(lb.text);
        if (c is UIInput input) return Quote(input.value);
        if (c is UIProgressBar bar) return bar.value.ToString("0.###", CultureInfo.InvariantCulture);
        if (c is UITexture tex) return tex.mainTexture != null ? tex.mainTexture.name : null;
        return null;
    }

    static string Quote(string s)
    {
        return "\"" + s.Replace("\r", "").Replace("\n", "\\n") + "\"";
    }
}
