/*
 * Turns the player's stored goods into PackageItem rows for display, and adds new goods to the
 * repository. GetPackItems reads repository.SpecialtyList for Gs_Specialty and GoodsList filtered
 * by mType otherwise, keeping only entries whose Valid() is true. QueryPackageGoodsByGid looks in
 * the package, then on the table, and creates fresh goods when neither holds the gid. AddPackItem
 * picks a factory by the gid's type and saves at once. ToItem is where every row's fields are
 * filled.
 */
using System.Collections.Generic;

/// <summary>
/// 背包(仓库)
/// </summary>
public class PackageModel
{
    public static List<PackageItem> GetPackItems(GoodsType type)
    {
        Repository repository = Singleton<PlayerData>.Instance.repository;
        List<PackageItem> list = new List<PackageItem>();
        if (type == GoodsType.Gs_Specialty)
        {
            // Specialty rows are always marked not permanent, while other goods carry their own
            // bPermanent.
            repository.SpecialtyList.ForEach(sp => { if (sp.Valid()) list.Add(ToItem(sp, false)); });
        }
        else
        {
            repository.GoodsList.ForEach(gd => { if (gd.Valid() && gd.mType == type) list.Add(ToItem(gd, gd.bPermanent)); });
        }
        return list;
    }

    //在行囊或桌子上的物品
    public static PackageItem QueryPackageGoodsByGid(int gid)
    {
        Goods goods = Singleton<PlayerData>.Instance.package.FindGoods(gid) as Goods;
        if (goods == null)
        {
            goods = Singleton<PlayerData>.Instance.table.FindGoods(gid) as Goods;
        }
        if (goods == null)
        {
            // When neither holds gid, goods from GoodsFactory are used, so an item is still
            // returned for goods the player does not have.
            goods = GoodsFactory.CreateGoods(gid);
        }
        return ToItem(goods, goods.bPermanent);
    }

    public static void AddPackItem(int gid, int count)
    {
        GoodsType type = IGoods.GetTypeByGid(gid);
        Repository repository = Singleton<PlayerData>.Instance.repository;
        if (type == GoodsType.Gs_Specialty)
        {
            repository.AddGoods<Specialty>(GoodsFactory.CreateSpecialty(gid, count));
        }
        else if (type == GoodsType.Gs_Treasure)
        {
            // count is not passed for a treasure, unlike the other two branches.
            repository.AddGoods<Treasure>(GoodsFactory.CreateTreasure(gid));
        }
        else
        {
            repository.AddGoods<Goods>(GoodsFactory.CreateGoods(gid, count));
        }
        Singleton<PlayerData>.Instance.Save();
    }

    static PackageItem ToItem(IGoods goods, bool permanent)
    {
        return new PackageItem()
        {
            gID = goods.mGid,
            icon = GoodsUtil.GetGoodsSpName(goods.mGid),
            title = goods.NameId,
            des = goods.DesPackId,
            count = goods.Count,
            permanent = permanent,
        };
    }
}
