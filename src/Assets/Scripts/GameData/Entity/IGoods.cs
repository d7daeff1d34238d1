/*
 * Defines the item model and its containers. IGoods holds gid, type, count and text ids; the type
 * is the gid divided by GoodIndexLp, and an item is valid only while both count and gid are
 * nonzero. Package is the travel bag whose valid slots scale the outing time, Table lists its
 * valid items by type, and Repository routes goods, specialties and treasures into separate lists,
 * counting repeat treasures as extra gains.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
[Serializable]
public abstract class IGoods : ICloneable
{
    public const int GoodIndexLp = 100000;
    public GoodsType mType;
    public int mGid;
    /// <summary>
    /// mCount stores the value after ExXor, and the Count property applies ExXor on both read and
    /// write, so the count should be used through Count.
    /// </summary>
    public int mCount;
    public int NameId;
    public int DesPackId;
    public IGoods(int gid)
    {
        mGid = gid;
        Count = 1;
    }

    public bool Valid()
    {
        return Count != 0 && mGid != 0 ;
    }

    /// <summary>
    /// Clears the fields so Valid returns false, while the object itself stays in its slot.
    /// </summary>
    public virtual void SetInValid()
    {
        mGid = 0;
        mType = GoodsType.Gs_None;
        Count = 0;
        NameId = 0;
        DesPackId = 0;
    }

    /// <summary>
    /// 通过 gid取得物品的类型
    /// </summary>
    /// <param name="Gid"></param>
    /// <returns></returns>
    public static GoodsType GetTypeByGid(int Gid)
    {
        return (GoodsType)(Gid/GoodIndexLp);
    }

    public static bool Valid(int gid)
    {
        return gid != 0;
    }

    public object Clone()
    {
        // Shallow copy: reference-type fields are shared with the clone.
        return this.MemberwiseClone();
    }

    public int Count
    {
        get
        { 
           return mCount.ExXor();
        }
        set
        {
            mCount = value.ExXor();
        }
    }
}

//道具
[Serializable]
public class Specialty : IGoods
{
    public const int SpGidIndex = 50000;
    public eSDireciton Region;
    public FriendMode Friend1EatMode;
    public FriendMode Friend2EatMode;
    public FriendMode Friend3EatMode;

    public int index;
    public Specialty(int gid)
        : base(gid)
    {
        this.mType = GoodsType.Gs_Specialty;
    }
}

//宝宝袋包
[Serializable]
public class Package : Container
{
    //时间控制
    public bool bLock;

    public Package()
    {
    }

    public bool HaveFood()
    {
        return GoodsList[0].Valid();
    }


    public long GetTimeFactor()
    {
        return 0;
    }

    public long GetGoOutTime()
    {
        // Multiplies the TimeFactor of the valid slots, scales GetOutTimeBase from time row 1 and
        // clamps the result at ComeBackTimeMin, both in minutes. Base 60 with factors 0.8 and 1.5
        // gives 72 after truncation, which is kept unless the minimum is higher.
        float totalFactor = 1;
        for (int index = 0; index < GoodsList.Count; ++index)
        {
            totalFactor *= GoodsList[index].Valid() ? GoodsList[index].TimeFactor : 1;
        }
        var timeCfg = GameConfig.Time(1, 1);
        int t = ((int)(timeCfg.GetOutTimeBase * totalFactor)) < timeCfg.ComeBackTimeMin ? timeCfg.ComeBackTimeMin : (int)(timeCfg.GetOutTimeBase * totalFactor);
        return TimeUtil.MinToMs(t);   
    }
}

[Serializable]
public class Table : Container
{
    public Table()
    {
    }

	public List<Goods> GetValidGoodsListByType(GoodsType type)
    {
        // Returns references to the table's own items, so callers that split or invalidate them
        // change the table.
        List<Goods> ResultList = new List<Goods>();
        for (int i = 0; i < GoodsList.Count; i++)
        {  
            if (type == GoodsList[i].mType)
            {
                if (GoodsList[i].Valid())
                {
                    ResultList.Add(GoodsList[i]);
                }
            }
        }
        return ResultList;
    }
}

[Serializable]
public class Repository : Container
{
    //创建自己道具的类容器
    public List<Specialty> SpecialtyList = new List<Specialty>();
    public List<Treasure> TreasureList = new List<Treasure>();
    public List<Voice> VoiceList = new List<Voice>();
    public List<Dairy> DairyList = new List<Dairy>();
    
    public Repository()
    {

    }

    //增加和查找的功能函数
    public override void AddGoods<T>(T gds)
    {
        // Plain goods go to GoodsList and specialties to SpecialtyList through Container.AddGoods.
        // A treasure whose gid is already stored only gets AddGainTime, and any other type only
        // logs a warning.
        if (GoodsUtil.CheckIsGoods(gds.mType))
        {
            Container.AddGoods<Goods>(gds, ref GoodsList);
        }
        else if (gds.mType == GoodsType.Gs_Specialty)
        {

            Container.AddGoods<Specialty>(gds, ref SpecialtyList);
        }
        //带获得次数的添加
        else if (gds.mType == GoodsType.Gs_Treasure)
        {
            bool result = false;
            for (int index = 0; index < TreasureList.Count;++index)
            {
                if (TreasureList[index].mGid == gds.mGid)
                {
                    TreasureList[index].AddGainTime();
                    result = true;
                    break;
                }
            }
            if (!result)
            {
                Container.AddGoods<Treasure>(gds, ref TreasureList);
            }           
        }
        else
        {
            Debug.LogWarning("goods type Error");
        }
    }
    public void AddDairy(Dairy dairy)
    {
        if (dairy == null)
        {
            Debug.LogErrorFormat("Dairy NULL!");
            return;
        }
        DairyList.Add(dairy);
    }
    public void AddVoice(Voice voice)
    {
        VoiceList.Add(voice);
    }

    public override IGoods FindGoods(int gid)
    {
        // Searches the list that matches the gid's type; other types return null.
        GoodsType type = IGoods.GetTypeByGid(gid);
        if (GoodsUtil.CheckIsGoods(type))
        {
            return base.FindGoods(gid);
        }
        else if (type == GoodsType.Gs_Specialty)
        {
            return Container.FindGoodsById<Specialty>(gid, ref SpecialtyList);
            
        }
        else if (type == GoodsType.Gs_Treasure)
        {
            return Container.FindGoodsById<Treasure>(gid, ref TreasureList);
                
        }
        return null;
    }
}
