/*
 * Reads and sets the player's current title from PlayerData.TitleData. SelectTitle looks a title
 * up by its index field rather than by list position, and it saves only when one is found.
 */
using System.Collections.Generic;

/// <summary>
/// 称号
/// </summary>
public class TitleModel
{
    public static int TitleMaxCount
    {
        // This is the number of title config rows in group 1, not the number of titles the player
        // holds.
        get { return GameConfig.Title_Num(1); }
    }

    public static List<TitleItem> GetTitleItemList()
    {
        return Singleton<PlayerData>.Instance.TitleData.listTitle;
    }

    public static TitleItem GetCurTitle()
    {
        return Singleton<PlayerData>.Instance.TitleData.Current;
    }

    public static TitleItem GetTitleByIndex(int index)
    {
        return GetTitleItemList().Find(item => item.index == index);
    }

    public static void SelectTitle(int index)
    {
        TitleItem item = GetTitleByIndex(index);
        if (item == null)
        {
            return;
        }

        Singleton<PlayerData>.Instance.TitleData.Current = item;
        Singleton<PlayerData>.Instance.Save();
    }
}
