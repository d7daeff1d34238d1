/*
 * Shows the player's money on a label and counts it toward the model's value instead of jumping
 * there. Start shows the real amount at once, and each frame afterward Update closes a tenth of
 * any gap.
 */
using UnityEngine;


public class MoneyUI : MonoBehaviour
{
    private UILabel m_numLb;
    /// <summary>
    /// Start sets this before Update runs, since the minimum value is only a marker that nothing is
    /// shown yet.
    /// </summary>
    private int m_nowNum = int.MinValue;

    public int MoneyNum
    {
        get
        {
            return MoneyModel.GetMoney();
        }
    }

    public void Awake()
    {
        m_numLb = transform.GetOneCom<UILabel>();
    }

	// Use this for initialization
    private void Start()
    {
        RefreshNum(MoneyNum);
    }

	// Update is called once per frame
    private void Update()
    {
        if (m_nowNum != MoneyNum)
        {
            // Moves a tenth of the gap, at least 1 per frame. For example, 100→250 steps by 15 to
            // 115, and once the gap is under 10 it moves by 1.
            int value = (MoneyNum - m_nowNum) / 10;
            if (value == 0)
            {
                value = (m_nowNum > MoneyNum) ? -1 : 1;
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
