/*
 * Builds collection record lists of treasures and specialties from the repository in the player
 * data, and detail entries from the game config tables. Each owned item is turned into a
 * zero-based table position taken from its gid. Items whose position falls outside the configured
 * table size are left out.
 */
using System.Collections.Generic;

/// <summary>
/// 收集记录: 珍品和特产
/// </summary>
public class RecordModel
{
    public static int TreasureMaxCount
    {
        get { return GameConfig.Treasure_Num(1); }
    }

    public static int SpecialtyMaxCount
    {
        get { return GameConfig.specialty_Num(1); }
    }

    //index: 在表里的位置(从0开始); 珍品得到三次才算收集完成, 特产得到过一次就算
    public static List<RecordItem> GetTrSpDataList(RecordType type)
    {
        Repository repository = Singleton<PlayerData>.Instance.repository;
        List<RecordItem> list = new List<RecordItem>();
        if (type == RecordType.Treasure)
        {
            // A treasure's count is its GainTime and its completion comes from IsComplete; a
            // specialty's count is its Count, and it is always marked complete.
            repository.TreasureList.ForEach(tr => list.Add(ToItem(type, tr, tr.GainTime, tr.IsComplete())));
        }
        else
        {
            repository.SpecialtyList.ForEach(sp => list.Add(ToItem(type, sp, sp.Count, true)));
        }
        // Keeps only indexes from 0 up to one less than the config row count of that type.
        return list.FindAll(item => item.index >= 0 && item.index < (type == RecordType.Treasure ? TreasureMaxCount : SpecialtyMaxCount));
    }

    //index 从1开始
    public static RecordItemDetail GetDetailByIndex(int index, RecordType type)
    {
        // index goes unchanged both into the detail and into the config lookup as the row number.
        RecordItemDetail detail = new RecordItemDetail() { type = type, index = index };
        if (type == RecordType.Treasure)
        {
            cfg_Treasure cfg = GameConfig.Treasure(1, index);
            detail.gid = cfg.Gid;
            detail.nameID = cfg.NameLbId;
            detail.desID = cfg.DesLbId;
            detail.areaID = cfg.AreaId;
        }
        else
        {
            cfg_specialty cfg = GameConfig.specialty(1, index);
            detail.gid = cfg.Gid;
            detail.nameID = cfg.NameLbId;
            detail.desID = cfg.DesLbId;
            detail.areaID = cfg.AreaId;
        }
        return detail;
    }

    static RecordItem ToItem(RecordType type, IGoods goods, int count, bool complete)
    {
        // index is the gid modulo IGoods.GoodIndexLp, minus one: were the modulus 1000, gid 2005
        // would give 5 - 1 = 4, and gid 2000 would give -1, which the filter in GetTrSpDataList
        // drops.
        return new RecordItem()
        {
            type = type,
            index = goods.mGid % IGoods.GoodIndexLp - 1,
            gid = goods.mGid,
            count = count,
            bComplete = complete,
        };
    }
}
