/*
 * Exposes the player's diary entries to the UI. GetDairyList copies each stored Dairy into a
 * DairyItem in the same order. DeleteDairy removes an entry by position and saves.
 */
using UnityEngine;
using System.Collections.Generic;

public class DairyModel
{
    public static List<DairyItem> GetDairyList()
    {
        List<DairyItem> itemList = new List<DairyItem>();

        List<Dairy> dairyList = Singleton<PlayerData>.Instance.repository.DairyList;
        for (int i = 0, count = dairyList.Count; i < count; ++i)
        {
            Dairy dairy = dairyList[i];
			itemList.Add(new DairyItem(){ id = dairy.id, desLbId = dairy.DesLb });
        }        
        return itemList;
    }

    public static void DeleteDairy(int index)
    {
        // The index matches GetDairyList positions because both use the same list order.
        Singleton<PlayerData>.Instance.repository.DairyList.RemoveAt(index);
        Singleton<PlayerData>.Instance.Save();
    }
}
