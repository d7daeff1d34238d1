/*
 * Forwards drag and press events received on a page item to the DragMovePagePanel above it, which
 * is found in Awake when not set in the inspector.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DragMovePageItem : MonoBehaviour {

    public DragMovePagePanel m_panel;

    void Awake()
    {
        if (m_panel == null)
        {
            m_panel = UtilTools.GetParentCom<DragMovePagePanel>(transform);
        }
    }

    void Start()
    {

    }

    private void OnDrag(Vector2 delta)
    {
        m_panel.OnDrag(delta);
    }

    private void OnPress(bool isPressed)
    {
        m_panel.OnPress(isPressed);
    }

}
