/*
 * Settings pop-up. The volume sliders write straight to MusicManager. A language change is
 * confirmed in a MessageBoxUI; OK saves the language and loads the Loading scene. Whenever that
 * box closes, Refresh resets the controls from the stored settings, so Cancel puts the previous
 * language back in the list. Close saves the settings.
 */
using UnityEngine;
using System.Collections;

public class SettingUI : PopUIBase
{
    [SerializeField]
    private UISlider m_BGMSlider;

    [SerializeField]
    private UISlider m_SESlider;

    [SerializeField]
    private UIPopupList m_languagePop;

    public override void Open(Hashtable param = null)
    {
        base.Open(param);
        Refresh();
    }

    public override void Close()
    {
        base.Close();
        AppSetting.Instance.Save();
    }

    public void Refresh()
    {
        m_BGMSlider.value = MusicManager.Instance.BGMVolume;
        m_SESlider.value = MusicManager.Instance.SEVolume;
        // The language enum starts at 1 and the popup items at 0, so language 1 shows items[0].
        m_languagePop.value = m_languagePop.items[((int)AppSetting.Instance.language) - 1];
    }

    public void BGMVolumeSlider()
    {
        MusicManager.Instance.BGMVolume = m_BGMSlider.value;
    }

    public void SEVolumeSlider()
    {
        MusicManager.Instance.SEVolume =m_SESlider.value;
    }

    public void LanguageSelete()
    {
        // The inverse mapping: item 0 becomes LanguageType 1.
        int selectIndex = m_languagePop.items.IndexOf(m_languagePop.value);
        LanguageType newType = (LanguageType)(selectIndex + 1);
        // Choosing the current language does nothing.
        if (AppSetting.Instance.language != newType)
        {
            MessageBoxUI messageBoxUI = WindowManager.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
            // Label 93 is filled with the chosen language's display text.
            string newLang = LanguageModel.GetLabel(93, m_languagePop.value);
            messageBoxUI.Refresh(string.Empty, newLang, MessageBoxType.MB_OkCancle);
            messageBoxUI.OnOkEvent = delegate()
            {
                AppSetting.Instance.language = newType;
                AppSetting.Instance.Save();
                SceneManager.Instance.LoadScene(SceneType.Loading);
            };
            messageBoxUI.OnCloseEvent = delegate()
            {
                Refresh();
            };          
        }
    }

    public void CodeExchangeBtn()
    {
        WindowManager.Instance.OpenWindow(WindowDef.CodeExchangeUI);
    }
}
