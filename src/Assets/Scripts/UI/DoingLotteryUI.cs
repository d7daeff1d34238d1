/*
 * Shows a lottery result as a two-page sequence, then closes. Open resets the step and shows page
 * 0. Each later Next call advances one step unless the input lock is still active. Every step
 * locks input for m_waitTime seconds through Invoke. The third step closes the popup instead of
 * showing a page.
 */
using UnityEngine;
using System.Collections;

public class DoingLotteryUI : PopUIBase
{
    [SerializeField]
    private TabGroup m_pageGroup;
    [SerializeField]
    private TabGroup m_lbGroup;
    [SerializeField]
    private TabGroup m_spGroup;


    /// <summary>
    /// Counts steps: 0 and 1 show pages, and 2 closes.
    /// </summary>
    private int m_step;
    /// <summary>
    /// True while the wait after a step is running. Next is ignored until StepOver clears it.
    /// </summary>
    private bool m_doing;
    [SerializeField]
    private float m_waitTime = 2f;

    public DoingLotteryUI()
    {
    }

    public override void Open(Hashtable param = null)
    {
        base.Open(param);
        m_step = 0;
        NextStep();
        PlayAnimation();
    }
    
    public void Refresh(int gid,int lv)
    {
        // lv is one-based, so level 1 selects tab 0 in both groups.
        m_lbGroup.SetTab(lv - 1);
        m_spGroup.SetTab(lv - 1);
        transform.ExChild("page2").ExSetIcon(gid);
        transform.ExChild("page2").ExSetLocalLabelParam(LotteryModel.GetItemNameByGid(gid));
    }

    public void PlayAnimation()
    {
        transform.ExPlayUITween();
    }

    public void Next()
    {
        if (m_doing)
            return;
        NextStep();
    }

    private void WaitTime()
    {
        m_doing = true;
        Invoke("StepOver", m_waitTime);
    }

    private void StepOver()
    {
        m_doing = false;
    }


    private void NextStep()
    {
        WaitTime();
        // Only two pages exist, so the step after page 1 closes the popup.
        if (m_step < 2)
        {
            m_pageGroup.SetTab(m_step);
            transform.ExPlayUITween();
        }
        else
        {
            Close();
        }
        m_step++;
    }
}
