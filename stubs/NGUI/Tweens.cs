// Stands in for NGUI's UITweener and TweenAlpha (OutdoorMgr's fading flower, Extension.ExPlayUITween): once enabled
// a tweener waits its delay, then runs from 0 to 1 over its duration in game time and disables itself at the end.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay = 0f;
    public float duration = 1f;
    private float m_factor = 0f;
    private float m_wait = 0f;
    private bool m_begun = false;

    public void PlayForward()
    {
        if (!enabled)
        {
            enabled = true;
            m_begun = false;
        }
    }

    public void ResetToBeginning()
    {
        m_begun = false;
        m_factor = 0f;
        OnUpdate(0f);
    }

    protected void Update()
    {
        if (!m_begun)
        {
            m_begun = true;
            m_wait = delay;
        }
        if (m_wait > 0f)
        {
            m_wait -= Time.deltaTime;
            return;
        }
        m_factor = duration > 0f ? Math.Min(1f, m_factor + Time.deltaTime / duration) : 1f;
        OnUpdate(m_factor);
        if (m_factor >= 1f) enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    // the alpha of the widget or panel on the same object
    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
            else
            {
                UIPanel p = GetComponent<UIPanel>();
                if (p != null) p.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = from + (to - from) * factor;
    }
}
