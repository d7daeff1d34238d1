/*
 * Resizes a widget when the screen aspect differs from the design size. It picks whether width or
 * height must stretch and computes the stretch factor. For FullScreen, it scales the widget's
 * first recorded size when the matching m_fullWigth or m_fullHeight flag is set. The other adapt
 * types leave the widget as it is.
 */
using UnityEngine;

public class UIAdaptive : MonoBehaviour {
    [SerializeField]
    private AdaptType m_adaptType;
    [SerializeField]
    private bool m_fullWigth = false;
    [SerializeField]
    private bool m_fullHeight = false;
    private Vector2 m_baseSize = Vector2.zero;

    public AdaptType adaptType 
    {
        get { return m_adaptType; }
        set { SetAdaptType(value); }
    }

    public float ratio
    {
        get { return AppSetting.Instance.NGUI2ScreenRatio; }
    }

    public float resolutionRatio
    {
        get { return AppSetting.Instance.ResolutionRatio; }
    }

    public float screenRatio
    {
        get { return AppSetting.Instance.ScreenRatio; }
    }


    public float designWidth
    {
        get { return AppSetting.DesignSize.x; }
    }

    public float designHeight
    {
        get { return AppSetting.DesignSize.y; }
    }

    public float screenWidth 
    {
        get { return Screen.width; }
    }
    public float screenHeight
    {
        get { return Screen.height; }
    }

    void Awake()
    {
        Refresh();
    }

    public void Refresh()
    {
        SetAdaptType(m_adaptType);
    }

    public void SetAdaptType(AdaptType type)
    {
        m_adaptType = type;
        UIWidget uiWidget = transform.ExComponent<UIWidget>();
        if (uiWidget == null)
            return;
        // The original size is stored once, so repeated Refresh calls scale from it rather than
        // compounding.
        if (m_baseSize == Vector2.zero)
            m_baseSize = new Vector2(uiWidget.width, uiWidget.height);

        float scale = 1;
        bool bFullWidth = false;
        bool bFullHeight = false;
        if (screenRatio > resolutionRatio)
        {
            // Example with a 1280 by 720 design on a 2400 by 1080 screen: width = 720 * 2400 /
            // 1080 = 1600, so scale = 1600 / 1280 = 1.25.
            float width = this.designHeight * screenWidth / screenHeight;
            scale = width / designWidth;
            bFullWidth = true;
        }
        else
        {
            float height = this.designWidth * screenHeight / screenWidth;
            scale = height / designHeight;
            bFullHeight = true;
        }
        
        switch (m_adaptType)
        {
            case AdaptType.FullScreen:
                
                // && binds before ||, so this reads: the height flag is set and height is
                // stretched, or the width flag is set and width is stretched.
                if (m_fullHeight && m_fullHeight == bFullHeight || m_fullWigth && m_fullWigth == bFullWidth)
                {
                    uiWidget.width = (int)(m_baseSize.x * scale);
                    uiWidget.height = (int)(m_baseSize.y * scale);
                }
                break;
            case AdaptType.TopCenter:
                break;
            case AdaptType.MidCenter:
                break;
            case AdaptType.BottomCenter:
                break;
        }
    }
    void Adjust()
    {


    }
}
