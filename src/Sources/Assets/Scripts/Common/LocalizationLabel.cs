/*
 * Sets a UILabel's text from LanguageModel for a stored label id. The RefreshParam overloads treat
 * that text as a format string filled with localized ids or plain strings. Every public method
 * returns the transform so calls can be chained.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class LocalizationLabel : MonoBehaviour {
    [SerializeField]
    private int m_labelID;
    public int labelID
    {
        get { return m_labelID; }
        set { SetID(value); }
    }

    private UILabel m_lb;

    void Awake()
    {
        Refresh();
    }

    private UILabel GetLabel()
    {
        // Looked up lazily, so any method works even if it runs before Awake.
        if (m_lb == null)
        {
            m_lb = transform.GetComponent<UILabel>();
        }
        return m_lb;
    }

    public Transform Refresh()
    {
        UILabel lb = GetLabel();
        lb.text = LanguageModel.GetLabel(m_labelID);

        return transform;
    }


    public Transform Refresh(int id)
    {
        SetID(id);
        return transform;
    }

    public Transform RefreshParam(int paramID1) 
    {
        // Reloads the localized template first, so repeated calls format the original text instead
        // of already formatted text. For example, '{0} gold' with 5 gives '5 gold'.
        try
        {
            Refresh();
            UILabel lb = GetLabel();
            // If formatting throws, the exception is swallowed and the label keeps the unformatted
            // text that Refresh set.
            lb.text = string.Format(lb.text, LanguageModel.GetLabel(paramID1));
        }
        catch (System.Exception)
        { }
        return transform;
    }

    public Transform RefreshParam(string param1)
    {
        try
        {
            Refresh();
            UILabel lb = GetLabel();
            lb.text = string.Format(lb.text, param1);
        }
        catch (System.Exception)
        { }
        return transform;
    }


    public Transform RefreshParam(int paramID1, int paramID2)
    {
        try
        {
            Refresh();
            UILabel lb = GetLabel();
            lb.text = string.Format(lb.text, LanguageModel.GetLabel(paramID1), LanguageModel.GetLabel(paramID2));
        }
        catch (System.Exception)
        { }
        return transform;
    }

    public Transform RefreshParam(string param1, string param2)
    {
        try
        {
            Refresh();
            UILabel lb = GetLabel();
            lb.text = string.Format(lb.text, param1, param2);
        }
        catch (System.Exception)
        { }
        return transform;
    }

    public Transform SetID(int id) 
    {
        m_labelID = id;
        Refresh();
        return transform;
    } 
}
