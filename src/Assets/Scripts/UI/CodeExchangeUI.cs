/*
 * A popup where the user types an exchange code. Open sets the input's hint text, and OkBtn passes
 * a non-empty code to xUtils.doExchangeNative and closes.
 */
using UnityEngine;
using System.Collections;

public class CodeExchangeUI : PopUIBase
{
    [SerializeField]
    private UIInput m_codeInput;

    public CodeExchangeUI()
    {
    }

    public override void Open(Hashtable param = null)
    {
        base.Open(param);
        m_codeInput.defaultText = LanguageModel.GetLabel((int)LANGUAGE.CODE_HINT);

    }

    public override void Close()
    {
        base.Close();
    }

    public void OkBtn()
    {
        string code = m_codeInput.value;
        Debug.Log(code);
        // An empty input does nothing and leaves the popup open.
        if (string.IsNullOrEmpty(code))
            return;
        xUtils.doExchangeNative(code);
        Close();
    }

}
