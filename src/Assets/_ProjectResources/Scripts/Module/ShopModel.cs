/*
 * Runs the shop over ShopList in the player data: it checks and makes purchases by gid, paying
 * with money and adding one goods item to the repository. One-time items are switched off after
 * their purchase.
 */
using System.Collections.Generic;

/// <summary>
/// 商店
/// </summary>
public class ShopModel
{
    public static List<ShopItem> GetShopGoodsItem()
    {
        return Singleton<PlayerData>.Instance.ShopData.ShopList;
    }

    public static ShopItem GetGoodsByGid(int gid)
    {
        return GetShopGoodsItem().Find(item => item.Gid == gid);
    }

    /// <summary>
    /// 0 可以购买, 1 已售完(只能买一次), 2 钱不够
    /// </summary>
    public static int CanBuyGoods(int gid, ref int price)
    {
        // Returns 1 both for an unknown gid and for an item with bCanBy false; price is set only
        // after this check, so on 1 it keeps the caller's value.
        ShopItem item = GetGoodsByGid(gid);
        if (item == null || !item.bCanBy)
        {
            return 1;
        }

        price = item.Price;
        return MoneyModel.GetMoney() < price ? 2 : 0;
    }

    public static void BuyGoods(int gid)
    {
        int price = 0;
        if (CanBuyGoods(gid, ref price) != 0)
        {
            return;
        }

        ShopItem item = GetGoodsByGid(gid);
        // Reached only when CanBuyGoods returned 0, so item is found and money covers price.
        Singleton<PlayerData>.Instance.money.Reduce(price);
        Singleton<PlayerData>.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(gid, 1));
        // Turning bCanBy off makes later CanBuyGoods calls on this gid return 1.
        if (!item.bRepeteBuy)
        {
            item.bCanBy = false;
        }
        Singleton<PlayerData>.Instance.Save();
    }
}
