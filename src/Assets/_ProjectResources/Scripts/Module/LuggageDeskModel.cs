/*
 * Moves goods between the player's repository and two fixed slot arrays. The luggage (package) has
 * 4 slots and the desk (table) has 8. Permanent goods are cloned onto a slot and their repository
 * entry stays. Other goods have one unit split off, and that unit goes back to the repository when
 * the slot is cleared. A slot gid of ItemModel.InvalidGID (0) means the slot is empty. Every
 * public method that changes slots saves PlayerData.
 */
using System.Collections.Generic;

public class LuggageDeskModel
{
    public const int LUGGAGE_COUNT = 4;
    public const int DESK_COUNT = 8;

    public static LuggageData GetLuggageItem()
    {
        LuggageData vo;
        vo = new LuggageData();
        // Only the first LUGGAGE_COUNT entries of package.GoodsList are read. That list must have
        // at least 4 entries.
        vo.list = new List<int>(LUGGAGE_COUNT);
        for (int i = 0, count = LUGGAGE_COUNT; i < count; ++i)
        {
            vo.list.Add(Singleton<PlayerData>.Instance.package.GoodsList[i].mGid);
        }
        return vo;
    }

    public static DeskData GetDeskItem()
    {
        DeskData vo;
        vo = new DeskData();
        vo.list = new List<int>(DESK_COUNT);
        for (int i = 0, count = DESK_COUNT; i < count; ++i)
        {
            vo.list.Add(Singleton<PlayerData>.Instance.table.GoodsList[i].mGid);
        }
        return vo;
    }

    /// <summary>
    /// Returns true only when every luggage and desk slot holds gid 0.
    /// </summary>
    public static bool IsEmpty()
    {
        LuggageData luggageData = GetLuggageItem();    
        for (int i = 0, count = luggageData.list.Count; i < count; ++i )
        {
            if (ItemModel.IsValidGID(luggageData.list[i]))
            {
                return false;
            }    
        }

        DeskData deskData = GetDeskItem();
        for (int i = 0, count = deskData.list.Count; i < count; ++i )
        {
            if (ItemModel.IsValidGID(deskData.list[i]))
            {
                return false;
            }
        }
        
        return true;
    }

    /// <summary>
    /// Luggage slot 0 and desk slots 0 and 1 are the ones checked for food here.
    /// </summary>
    public static bool IsFoodEmpty()
    {
        if (ItemModel.IsValidGID(GetLuggageItem().list[0]))
        {
            return false;
        }

        var desk = GetDeskItem();
        if (ItemModel.IsValidGID(desk.list[0]))
        {
            return false;
        }

        if (ItemModel.IsValidGID(desk.list[1]))
        {
            return false;
        }

        return true;
    }

    public static bool IsLuggageFoodEmpty()
    {
        if (ItemModel.IsValidGID(GetLuggageItem().list[0]))
        {
            return false;
        }       

        return true;
    }

    static IGoods GetLuggageDeskItem(int pos, bool bLuggage = false)
    {
        IGoods goods = null;
        if (bLuggage)
        {
            goods = Singleton<PlayerData>.Instance.package.GoodsList[pos];
        }
        else
        {
            goods = Singleton<PlayerData>.Instance.table.GoodsList[pos];

        }

        // An invalid goods object is reported as null, so callers treat it the same as an empty
        // slot.
        if (goods == null || !goods.Valid())
        {
            return null;
        }

        return goods;
    }

    static void PackToLuggageDesk(int gid, int pos, bool bLuggage = false)
    {
        Goods goods = null;
        Goods pkGoods = Singleton<PlayerData>.Instance.repository.FindGoods(gid) as Goods;
        // If the gid is not in the repository, the slot is left unchanged.
        if (pkGoods == null)
        {
            return;
        }

        if(pkGoods.bPermanent)
        {
            // A permanent item is copied, so the repository keeps its own entry.
            goods = pkGoods.Clone() as Goods;
        }
        else
        {
            // A non-permanent item gives up one unit to the slot.
            goods = GoodsUtil.SeparateGoods(pkGoods, 1) as Goods;
        }

        if (bLuggage)
        {
            Singleton<PlayerData>.Instance.package.GoodsList[pos] = goods;
        }
        else
        {
            Singleton<PlayerData>.Instance.table.GoodsList[pos] = goods;
        }
    }

    static void LuggageDeskToPack(int pos, bool bLuggage = false)
    {
        Goods goods = null;
        if (bLuggage)
        {
            goods = Singleton<PlayerData>.Instance.package.GoodsList[pos];
            // The slot is reset to an empty Goods before the checks below, so it ends up empty in
            // every case.
            Singleton<PlayerData>.Instance.package.GoodsList[pos] = new Goods();
        }
        else
        {
            goods = Singleton<PlayerData>.Instance.table.GoodsList[pos];
            Singleton<PlayerData>.Instance.table.GoodsList[pos] = new Goods();
        }
        
        // A permanent item is only a clone, so nothing goes back to the repository. Its original
        // entry never left.
        if (goods == null || !goods.Valid() || goods.bPermanent)
        {
            return;
        }
        Singleton<PlayerData>.Instance.repository.AddGoods<Goods>(goods);    
    }

    //在行囊里交换
    public static void Swap(int packGid, int pos, bool bLuggage = false)
    {
        // Three cases: Empty slot: place packGid. Same gid: return it to the pack, which toggles
        // it off. Different gid: return the old item, then place the new one. Example: slot has
        // gid 5. Swap(5) empties the slot. Swap(7) puts 5 back in the repository and places 7.
        IGoods luggageDeskGoods = GetLuggageDeskItem(pos, bLuggage);
        if (luggageDeskGoods == null || !luggageDeskGoods.Valid())
        {
            PackToLuggageDesk(packGid, pos, bLuggage);
        }
        else if (luggageDeskGoods.mGid == packGid)
        {
            LuggageDeskToPack(pos, bLuggage);
        }
        else
        {
            LuggageDeskToPack(pos, bLuggage);
            PackToLuggageDesk(packGid, pos, bLuggage);
        }

        Singleton<PlayerData>.Instance.Save();
    }

    public static void ClearDesk()
    {
        DeskData deskData = GetDeskItem();
        // Every one of the DESK_COUNT slots is emptied. Valid non-permanent goods go back to the
        // repository.
        for (int i = 0; i < DESK_COUNT; i++)
        {
            LuggageDeskToPack(i, false);
        }

        Singleton<PlayerData>.Instance.Save();
    }

    public static void LockLuggage(bool bLock)
    {
        Singleton<PlayerData>.Instance.package.bLock = bLock;
        Singleton<PlayerData>.Instance.Save();
    }

    public static bool IsLuggageLock()
    {
        return Singleton<PlayerData>.Instance.package.bLock;
    }
}
