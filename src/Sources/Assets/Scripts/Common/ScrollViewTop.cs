/*
 * Works on a scroll view that cannot move vertically and uses momentum with spring. After each
 * drag, it springs the panel back to where it stood when the drag began.
 */
using UnityEngine;

[RequireComponent(typeof(UIScrollView))]
public class ScrollViewTop : MonoBehaviour {
    public UIScrollView scrollView;

    private Vector3 startPos = Vector3.zero;

    void Awake()
    {
        if (scrollView == null)
        {
            scrollView = transform.GetComponent<UIScrollView>();

        }

    }
    void OnEnable()
    {
        if (scrollView != null)
        {
            // Handlers are added in OnEnable and removed in OnDisable, so each enable adds exactly
            // one pair.
            scrollView.onDragStarted += OnDragStart;
            scrollView.onDragFinished += OnDragFinished;
        }
    }

    void OnDisable()
    {
        if (scrollView != null)
        {
            scrollView.onDragStarted -= OnDragStart;
            scrollView.onDragFinished -= OnDragFinished;
        }
    }

    void OnDragStart()
    {
        startPos = transform.localPosition;
    }

    void OnDragFinished()
    {
        if (scrollView != null && !scrollView.shouldMoveVertically
            && scrollView.dragEffect == UIScrollView.DragEffect.MomentumAndSpring)
        {
            SpringPanel.Begin(gameObject, startPos, 13f).strength = 8f;
        }
    }
}
