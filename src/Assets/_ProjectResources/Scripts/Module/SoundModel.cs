/*
 * Lists, plays and deletes the voices in the player's repository, splitting them into rare and
 * ordinary by Voice.IsRare. Listing and deleting use the same rarity test against the SoundType,
 * so an item shown in one list is the one that gets removed. Null entries and id 0 are left out of
 * the lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音收集
/// </summary>
public class SoundModel
{
    public static List<SoundItem> GetSoundItemList(SoundType type)
    {
        List<SoundItem> list = new List<SoundItem>();
        Singleton<PlayerData>.Instance.repository.VoiceList.ForEach(voice =>
        {
            if (voice != null && voice.id != 0 && voice.IsRare() == (type == SoundType.Rare))
            {
                list.Add(new SoundItem() { type = type, id = voice.id });
            }
        });
        return list;
    }

    public static AudioSource PlaySoundMusic(int id, SoundType type)
    {
        return MusicManager.Instance.PlaySE(Voice.GetVoiceName(id, type == SoundType.Rare));
    }

    public static void DeleteSound(int id, SoundType type)
    {
        List<Voice> list = Singleton<PlayerData>.Instance.repository.VoiceList;
        // Only the first voice with that id and rarity is removed, so any duplicates stay.
        int index = list.FindIndex(voice => voice != null && voice.id == id && voice.IsRare() == (type == SoundType.Rare));
        if (index < 0)
        {
            return;
        }

        list.RemoveAt(index);
        Singleton<PlayerData>.Instance.Save();
    }
}
