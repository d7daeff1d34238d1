// Stands in for NGUI's root, panel and widgets (UIRoot, UIPanel, UIWidget, UILabel, UISprite, UITexture, UIInput,
// UIProgressBar, UISlider, UIPopupList) with the members the game calls. Nothing is drawn: they hold their values.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIRoot holds nothing in this stub, unlike NGUI's, which scales the UI to the screen through
/// settings such as scalingStyle and manualHeight.
/// </summary>
public class UIRoot : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
    [SerializeField]
    private int m_depth = 0;
    [SerializeField]
    private float m_alpha = 1f;

    public int depth { get { return m_depth; } set { m_depth = value; } }
    public float alpha { get { return m_alpha; } set { m_alpha = Math.Clamp(value, 0f, 1f); } }
}

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField]
    private Color m_color = Color.white;
    [SerializeField]
    private Pivot m_pivot = Pivot.Center;
    [SerializeField]
    private int m_width = 100;
    [SerializeField]
    private int m_height = 100;
    [SerializeField]
    private int m_depth = 0;
    public bool autoResizeBoxCollider = false;

    public Color color { get { return m_color; } set { m_color = value; } }
    public float alpha { get { return m_color.a; } set { Color c = m_color; c.a = value; m_color = c; } }
    public int width { get { return m_width; } set { m_width = value; } }
    public int height { get { return m_height; } set { m_height = value; } }
    public int depth { get { return m_depth; } set { m_depth = value; } }
    public bool hasBoxCollider { get { return GetComponent<BoxCollider>() != null; } }

    // as NGUI: a new pivot keeps the widget where it is on screen (the transform moves)
    public Pivot pivot
    {
        get { return m_pivot; }
        set
        {
            if (m_pivot == value) return;
            Vector3 before = transform.TransformPoint(localMin);
            m_pivot = value;
            transform.position += before - transform.TransformPoint(localMin);
        }
    }

    // local bottom-left corner: the pivot point is the transform's origin
    internal Vector3 localMin
    {
        get
        {
            int p = (int)m_pivot;
            return new Vector3(-m_width * (p % 3) * 0.5f, -m_height * (2 - p / 3) * 0.5f, 0f);
        }
    }

    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        box.center = localMin + new Vector3(m_width * 0.5f, m_height * 0.5f, 0f);
        box.size = new Vector3(m_width, m_height, 0f);
    }
}

public class UILabel : UIWidget
{
    [SerializeField]
    private string m_text = string.Empty;

    public string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
}

/// <summary>
/// No atlas or spriteName here, unlike NGUI's UISprite, which uses them to pick the image it shows.
/// </summary>
public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
    [SerializeField]
    private Texture m_texture;

    public Texture mainTexture { get { return m_texture; } set { m_texture = value; } }

    public void MakePixelPerfect()
    {
        if (m_texture != null && m_texture.width > 0 && m_texture.height > 0)
        {
            width = m_texture.width;
            height = m_texture.height;
        }
    }
}

/// <summary>
/// This stub only stores the value. NGUI's UIInput also handles typed input and tells its onChange
/// listeners when the value changes.
/// </summary>
public class UIInput : MonoBehaviour
{
    [SerializeField]
    private string m_value = string.Empty;
    public string defaultText = string.Empty;

    public string value { get { return m_value; } set { m_value = value ?? string.Empty; } }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField]
    private float m_value = 1f;

    public float value { get { return m_value; } set { m_value = Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar
{
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    [SerializeField]
    private string m_value;

    public string value { get { return m_value; } set { m_value = value; } }
}
