// Stands in for NGUI's UIGrid, UIScrollView and SpringPanel with the members the game calls: a grid lays its active
// children out in cells (on a placeholder the engine stand-in gives it its item template), a scroll view only keeps its
// start position (nothing drags here), a spring panel moves its object to the target.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = false;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in GetChildList())
        {
            if (!t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    private Vector3 m_startPos;

    public bool shouldMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
    }

    void Awake()
    {
        m_startPos = transform.localPosition;
    }

    public void ResetPosition()
    {
        transform.localPosition = m_startPos;
    }

    // the content has no size here, so it is never out of bounds
    public bool RestrictWithinBounds(bool instant)
    {
        return false;
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.AddMissingComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    /// <summary>
    /// Only the local position moves here; NGUI's SpringPanel also shifts the panel's clip offset.
    /// </summary>
    void Update()
    {
        Vector3 pos = transform.localPosition;
        float f = 1f - (float)Math.Exp(-strength * Time.deltaTime);
        pos += (target - pos) * f;
        if ((target - pos).magnitude < 0.01f)
        {
            pos = target;
            enabled = false;
        }
        transform.localPosition = pos;
    }
}
