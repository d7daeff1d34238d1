/*
 * Fades a UIPanel's alpha linearly over fadeInTime. When done, it disables itself, resets its
 * timer and calls OnComplete. To replay, set fadeType, which resets the alpha, and enable it
 * again.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class FadeInOutMono : MonoBehaviour {
    public float fadeInTime = 0.25f;
    [SerializeField]
    private FadeType m_fadeType;
    public FadeType fadeType
    {
        get { return m_fadeType; }
        set { SetFadeType(value); }
    }

    private float m_timeCount;
    private UIPanel m_panel;

    public System.Action OnComplete;

    void Awake()
    {
        m_panel = transform.GetComponent<UIPanel>();
        SetFadeType(m_fadeType);
    }

    public void  SetFadeType(FadeType type)
    {
        m_fadeType = type;
        m_panel.alpha = m_fadeType == FadeType.In ? 0 : 1;
    }

    void Update()
    {
        m_timeCount += Time.deltaTime;

        float progress = m_timeCount / fadeInTime;
        if (progress < 1)
        {
            // For example, with 0.25 s, progress after 0.1 s is 0.4, so alpha is 0.4 when fading
            // in and 0.6 when fading out.
            m_panel.alpha = fadeType == FadeType.In ? progress : 1 - progress;

        }
        else
        {
            m_panel.alpha = fadeType == FadeType.In ? 1 : 0;
            this.enabled = false;
            m_timeCount = 0;
            if (OnComplete != null)
            {
                OnComplete.Invoke();
            }
        }
    }
}
