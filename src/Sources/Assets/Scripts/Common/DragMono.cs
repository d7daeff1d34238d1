/*
 * Moves a UI node toward a target local position set by drags, flings and explicit calls, clamped
 * to the area by which the widget exceeds the design size. OnDrag, OnPress and the To/Move calls
 * only change m_targetPos. Update then eases the real position toward it each frame, by lerp or,
 * after a Steady call, at constant speed.
 */
using UnityEngine;

public class DragMono : MonoBehaviour {
    public const float DragBuf = 25f;
    
    public UIWidget widght;

    [SerializeField]
    private DragType m_dragType;
    private Vector2 m_dragOffset = Vector2.zero;
    private Vector3 m_targetPos ;
    private Vector2 m_dragDelta;
    private bool m_canDrag = true;

    private float speed = 500;
    private bool isReach = true;
    private bool isSteady = false;
    void Awake () 
    {
        float width = AppSetting.DesignSize.x;
        // Half the excess size. For example, a 1600 wide widget on a 1280 design width gives 160,
        // so the target x ranges from -160 to 160. A smaller widget gives 0 and locks that axis.
        width = (widght.width - width) / 2;
        width = width < 0 ? 0 : width;

        float height = AppSetting.DesignSize.y;
        height = (widght.height - height) / 2;
        height = height < 0 ? 0 : height;
        m_dragOffset = new Vector2(width, height);

        // m_targetPos still holds its zero default here, so the node starts centered.
        transform.localPosition = m_targetPos;
	}

    public void OnPress(bool bPress)
    {
        if (!m_canDrag)
        {
            return;
        }

        // This only acts on release. For example, a last delta of (20, 10) sums to 30, which is
        // above 25, so the target jumps by (200, 100) before clamping.
        if (!bPress && Mathf.Abs(m_dragDelta.x) + Mathf.Abs(m_dragDelta.y) > DragBuf)
        {
            Vector3 delta = new Vector3(m_dragDelta.x, m_dragDelta.y) * 10;
            Move(delta);
        }
        m_dragDelta = Vector2.zero;
    }

    public void OnDrag(Vector2 delta) 
    {
        if (!m_canDrag)
        {
            return;
        }
        m_dragDelta = delta;
        Vector3 move = new Vector3(delta.x, delta.y);
        Move(move);
    }

    void Update()
    {
        if (transform.localPosition != m_targetPos && !isSteady)
        {
            // Each frame covers a deltaTime*10 fraction of the remaining gap, so the motion slows
            // near the target.
            transform.localPosition = Vector3.Lerp(transform.localPosition, m_targetPos, Time.deltaTime * 10);
        }else if(transform.localPosition != m_targetPos)
        {
            // Moves at a constant 500 units per second. Snapping inside 10 units stops it from
            // overshooting back and forth.
            transform.localPosition += (m_targetPos - transform.localPosition).normalized * Time.deltaTime * speed;
            if ((transform.localPosition - m_targetPos).magnitude < 10)
            {
                transform.localPosition = m_targetPos;

                m_targetPos = transform.localPosition;
                isSteady = false;
            }
        }
    }


    public bool IsReach()
    {
        if ((transform.localPosition - m_targetPos).magnitude < 10)
        {

            isReach = true;
        }
        else
            isReach = false;

        return isReach;
    }

    public void ToLeft()
    {
        m_targetPos = new Vector3(m_dragOffset.x, m_targetPos.y, m_targetPos.z);
    }

    public void ToCenter()
    {
        m_targetPos = new Vector3(0, m_targetPos.y, m_targetPos.z);
    }

    public void ToRight()
    {
        m_targetPos = new Vector3(-m_dragOffset.x, m_targetPos.y, m_targetPos.z);
    }

    public void RightToLeftSteady()
    {
        // Jumps the node onto the right bound first; the steady path in Update then slides it
        // across to the left bound.
        transform.localPosition = new Vector3(-m_dragOffset.x, m_targetPos.y, m_targetPos.z);
        isSteady = true;

        m_targetPos = new Vector3(m_dragOffset.x, m_targetPos.y, m_targetPos.z);

    }

    public void ToRightSteady()
    {
        m_targetPos = new Vector3(-m_dragOffset.x, m_targetPos.y, m_targetPos.z);

        isSteady = true;
    }

    public void ToTop()
    {
        m_targetPos = new Vector3(m_targetPos.x, m_dragOffset.y, m_targetPos.z);
    }

    public void ToBottom()
    {
        m_targetPos = new Vector3(m_targetPos.x, -m_dragOffset.y, m_targetPos.z);
    }

    public void MoveTo(Vector3 target)
    {
        m_targetPos = target;
        Restrict();
    }

    public void SetCanDrag(bool canDrag)
    {
        m_canDrag = canDrag;
    }

    private void Move(Vector3 move)
    {
        // Horizon drops vertical motion and Vertical drops horizontal motion; any other type moves
        // on both axes.
        if (m_dragType == DragType.Horizon)
        {
            move.y = 0;
        }
        else if (m_dragType == DragType.Vertical)
        {
            move.x = 0;
        }

        m_targetPos += move;
        Restrict();
    }

    private void Restrict()
    {
        float x = Mathf.Clamp(m_targetPos.x, -m_dragOffset.x, m_dragOffset.x);
        float y = Mathf.Clamp(m_targetPos.y, -m_dragOffset.y, m_dragOffset.y);
        m_targetPos = new Vector3(x, y, m_targetPos.z);
    }


}
