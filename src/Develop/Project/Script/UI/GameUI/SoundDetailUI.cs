/*
 * Sound detail pop-up that plays one sound by id and type. Refresh stores the id and type, selects
 * the tab for the type and starts playback through ReplayBtn. Each frame Update sets the play
 * indicator under "nl" or "rare" from whether the AudioSource is still playing. Close stops the
 * sound, and Delete asks for confirmation through MessageBoxUI.
 */
using UnityEngine;
using System.Collections;

public class SoundDetailUI : PopUIBase
{
    [SerializeField]
    private TabGroup m_tabGroup;

    private int m_id;
    private SoundType m_type;
    private AudioSource m_audio;

    public System.Action OnDeleteEvent;

    public override void Close()
    {  
        base.Close();
        if (m_audio != null)
            m_audio.Stop();
        m_audio = null;
    }

    public override void Open(Hashtable param = null)
    {
        base.Open(param);
        RefreshPlay(false);
    }

    public void ReplayBtn()
    {
        // A press while the sound is playing is ignored, without the click sound.
        if (IsPlaying()) return;

        MusicManager.Instance.PlaySE("click");
        // Keeps the returned AudioSource so IsPlaying and Close can reach it.
        m_audio  =  SoundModel.PlaySoundMusic(m_id, m_type);
    }

    public void DeleteBtn()
    {
        MusicManager.Instance.PlaySE("click");

        MessageBoxUI messageBoxUI = WindowManager.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
        messageBoxUI.Refresh(string.Empty, LanguageModel.GetLabel(14), MessageBoxType.MB_OkCancle);
        messageBoxUI.OnOkEvent = ConfirmDelete;
    }

    void ConfirmDelete()
    {
        SoundModel.DeleteSound(m_id, m_type);

        // The callback stays set after firing.
        if (OnDeleteEvent != null)
            OnDeleteEvent();

        Close();
    }

    public void Refresh(int id, SoundType type)
    {
        m_id = id;
        m_type = type;
        m_tabGroup.SetTab((int)type);

        // Refresh starts playback at once, and the click sound plays with it.
        ReplayBtn();
    }

    public void RefreshPlay(bool play)
    {

        // Indicator tab 1 means playing and 0 means stopped.
        int tag = play ? 1 : 0;
        // Every type other than Normal uses the "rare" child.
        if (m_type == SoundType.Normal)
            m_tabGroup.transform.ExChild("nl").ExSetTab(tag);
        else
            m_tabGroup.transform.ExChild("rare").ExSetTab(tag);
            
    }

    public bool IsPlaying()
    {
        return m_audio != null && m_audio.isPlaying;
    }

    void Update()
    {
        RefreshPlay(IsPlaying());
    }
}
