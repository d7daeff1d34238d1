/*
 * Relays click, press, drag and drag-over messages, received by method name, to assignable
 * delegates. It passes this object's transform, so one handler can serve many objects, and a
 * message with no delegate assigned does nothing.
 */
using UnityEngine;

public class OnClickHandle : MonoBehaviour
{

    public System.Action<Transform> OnClickEvent;
    public System.Action<Transform, bool> OnPressEvent;
    public System.Action<Transform, Vector2> OnDragEvent;
    public System.Action<Transform> OnDragOverEvent;

    void OnClick()
    {
        if (OnClickEvent != null)
        {
            OnClickEvent(transform);
        }
    }

    void OnPress(bool bPress)
    {
        if (OnPressEvent != null)
        {
            OnPressEvent(transform, bPress);
        }
    }
    void OnDrag(Vector2 delta)
    {
        if (OnDragEvent != null)
        {
            OnDragEvent(transform, delta);
        }
    }

    void OnDragOver()
    {
        if (OnDragOverEvent != null)
        {
            OnDragOverEvent(transform);
        }
    }

}
