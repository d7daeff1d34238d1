/*
 * Plays music and sound effects loaded from Resources under the Music folder, each on its own
 * AudioSource component added to this object. Background music uses one looping source that is
 * reused for later tracks, while each sound effect gets a new non-looping source that is tracked
 * in a list. A coroutine started in Awake removes and destroys finished effect sources once a
 * second. The volume properties store their value in AppSetting and then apply it to the live
 * sources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicManager : GlobalMonoSingleton<MusicManager> 
{
    public const string MUSIC_PATH = "Music/";
   
    /// <summary>
    /// Reading goes straight to AppSetting; setting stores the value there first and then updates
    /// the current music source, if there is one.
    /// </summary>
    public float BGMVolume 
	{
		get
		{
			return GlobalMonoSingleton<AppSetting>.Instance.BGMVolume;
		}
		set
		{
			GlobalMonoSingleton<AppSetting>.Instance.BGMVolume = value;
			SetBGMVolume(value);
		}
	}

	public float SEVolume 
	{
		get
		{
			return GlobalMonoSingleton<AppSetting>.Instance.SEVolume;
		}
		set
		{
			GlobalMonoSingleton<AppSetting>.Instance.SEVolume = value;
			SetSEVolume(value);
		}
	}

    /// <summary>
    /// Created by the first PlayBG whose clip loads and reused afterwards; null until then.
    /// </summary>
    AudioSource m_bgm;
    /// <summary>
    /// Effect sources still being tracked; entries leave only through the once-a-second sweep in
    /// CheckAudioPlay.
    /// </summary>
    List<AudioSource> m_seList = new List<AudioSource>();

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<AudioListener>();

        StartCoroutine(CheckAudioPlay());
    }

    /// <summary>
    /// Example: after PlayBG("a") succeeds, PlayBG("b") swaps the clip on the same source; if "b"
    /// fails to load, the clip becomes null, Play still runs and the result is false.
    /// </summary>
    public bool PlayBG(string name)
    {
        if (m_bgm == null)
        {
            m_bgm = PlayAudio(name, BGMVolume, true);
        }
        else
        {
            m_bgm.clip = LoadClip(name);
            m_bgm.Play();
        }
        return m_bgm != null && m_bgm.clip != null;
    }

    public void StopBG(string name)
    {
        if (m_bgm == null || m_bgm.clip == null)
        {
            return;
        }
        
        m_bgm.Stop();
    }

    public AudioSource PlaySE(string name, bool multi = true)
    {
        // With multi false, an already tracked effect whose clip name equals name is returned
        // instead of starting another copy.
        if (!multi)
        {
            for (int i = 0, max = m_seList.Count; i < max; i++)
            {
                if (m_seList[i].clip.name == name)
                {
                    return m_seList[i];
                }
            }
        }

        AudioSource source = PlayAudio(name, SEVolume, false);
        if (source == null)
        {
            return null;
        }
        m_seList.Add(source);
        return source;
    }

    private AudioSource PlayAudio(string music, float volume, bool loop)
    {
        AudioClip clip = LoadClip(music);
        if (clip == null)
        {
            return null;
        }

        AudioSource newSource = gameObject.AddComponent<AudioSource>();
        newSource.clip = clip;
        newSource.loop = loop;
        newSource.volume = volume;
        newSource.Play();

        return newSource;
    }

    AudioClip LoadClip(string music)
    {
        return Resources.Load<AudioClip>(MUSIC_PATH + music);
    }

    IEnumerator CheckAudioPlay()
    {
        while (true)
        {
            // Walking backwards keeps RemoveAt from shifting entries not yet checked.
            for (int i = m_seList.Count - 1; i >= 0; i--)
            {
                AudioSource source = m_seList[i];
                if (!source.isPlaying)
                {
                    m_seList.RemoveAt(i);
                    Destroy(source);
                }
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    void SetBGMVolume(float volume)
    {
        if (m_bgm != null)
        {
            m_bgm.volume = volume;
        }
    }

    void SetSEVolume(float volume)
    {
        for (int i = m_seList.Count - 1; i >= 0; i--)
        {
            AudioSource source = m_seList[i];
            source.volume = volume;
        }
    }
	
}
