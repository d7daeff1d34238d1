/*
 * Fills the label with five probabilities from LotteryModel each time the popup opens.
 */
using UnityEngine;
using System.Collections;

public class LotteryProbUI : PopUIBase
{

    [SerializeField]
    UILabel m_lb;

    public override void Open(System.Collections.Hashtable param = null)
    {
        base.Open(param);
        Refresh();
    }

    void Refresh()
    {
        try
        {
            var probs = LotteryModel.GetProbs();
            // The label's current text is the format string, with placeholders {0} to {4}. Any
            // exception, for example fewer than five values, is swallowed and the text stays
            // unchanged.
            m_lb.text = string.Format(m_lb.text, probs[0], probs[1], probs[2], probs[3], probs[4]);
        }
        catch
        {

        }
    }
}
