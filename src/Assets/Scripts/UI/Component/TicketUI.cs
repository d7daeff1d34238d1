/*
 * Shows the player's ticket count and moves the label toward the model's value. Start shows the
 * real count, then Update each frame closes a tenth of any gap.
 */
using UnityEngine;


public class TicketUI : MonoBehaviour
{
    private UILabel m_numLb;
    /// <summary>
    /// Start overwrites this before the first Update, since the minimum value only marks that
    /// nothing is shown yet.
    /// </summary>
    private int m_nowNum = int.MinValue;

    public int TicketNum
    {
        get
        {
            return MoneyModel.GetTicket();
        }
    }

    public void Awake()
    {
        m_numLb = transform.GetOneCom<UILabel>();
    }

	// Use this for initialization
    private void Start()
    {
        RefreshNum(TicketNum);
    }

	// Update is called once per frame
    private void Update()
    {
        if (m_nowNum != TicketNum)
        {
            // Moves a tenth of the gap but never less than 1. For example, 3→40 steps by 3 to 6,
            // then by 3 again, and so on until the gap drops below 10, when it moves by 1.
            int value = (TicketNum - m_nowNum) / 10;
            if (value == 0)
            {
                value = (m_nowNum > TicketNum) ? -1 : 1;
            }
            int number = m_nowNum + value;
            RefreshNum(number);
        }
    }

    public void RefreshNum(int num)
    {
        m_nowNum = num;
        m_numLb.text = m_nowNum.ToString();
    }
    public void Pay()
    {
        WindowManager.Instance.OpenWindow(WindowDef.PayUI);
    }
}
