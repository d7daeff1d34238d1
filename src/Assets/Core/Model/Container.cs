/*
 * Holds a serializable list of Goods and merges additions by identity: an item whose mType and
 * mGid match an existing entry adds its Count to that entry instead of being appended. The public
 * AddGoods accepts only items whose type passes CheckIsGoods and silently drops the rest, and
 * AddRange sends each item through that same filter. Lookups scan the list linearly and return the
 * first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public abstract class Container
{
    [SerializeField]
    public List<Goods> GoodsList = new List<Goods>();

    protected Container()
    {
    }

    /// <summary>
    /// 添加物品
    /// </summary>
    /// <param name="gds"></param>
    /// <param name="gs"></param>
    /// <typeparam name="T"></typeparam>
    protected static void AddGoods<T>(IGoods gds, ref List<T> gs) where T : IGoods
    {
        // On a match only Count is added to the stored entry and the incoming object is not kept;
        // for example, a stored Count of 3 plus an incoming 2 gives 5.
        for (var i = 0; i < gs.Count; i++)
        {
            if (gs[i].mType == gds.mType && gs[i].mGid == gds.mGid)
            {
                gs[i].Count += gds.Count;
                return;
            }
        }
        gs.Add((T)gds);
    }

    /// <summary>
    /// 查找物品
    /// </summary>
    /// <param name="gid"></param>
    /// <param name="gs"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    protected static T FindGoodsById<T>(int gid, ref List<T> gs) where T : IGoods
    {
        for (var i = 0; i < gs.Count; i++)
        {
            // Matches on mGid alone, unlike AddGoods, so when entries share a gid but differ in
            // type the earliest one is returned.
            if (gs[i].mGid == gid)
            {
                return gs[i];
            }
        }
        return null;
    }


    /// <summary>
    /// 查找物品
    /// </summary>
    /// <param name="gid"></param>
    public virtual IGoods FindGoods(int gid)
    {
        return FindGoodsById(gid, ref GoodsList);
    }

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="goods"></param>
    public virtual void AddGoods<T>(T goods) where T : IGoods
    {
        if (goods.mType.CheckIsGoods())
        {
            AddGoods(goods, ref GoodsList);
        }
    }

    public virtual void AddRange<T>(List<T> goodsList) where T : IGoods
    {
        for (int i = 0; i < goodsList.Count; ++i)
        {
            AddGoods(goodsList[i]);
        }
    }

   /// <summary>
   /// 通过物品类型搜索 返回第一个物品
   /// </summary>
   /// <param name="gsType"></param>
   /// <returns></returns>
    public Goods GetGoodsByType(GoodsType gsType)
    {
        for (int i = 0; i < GoodsList.Count; ++i)
        {
            if (GoodsList[i].mType == gsType)
            {
                return GoodsList[i];
            }
        }

        return null;
    }
}
