/*
 * Holds goods scheduled to arrive later: a voice, a diary, treasures, specialties, postcards with
 * their own arrival times, money and tickets, plus an overall arrival stamp and a validity flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class FuturePackage : Container
{
    
    public bool bVaild = false;
    public Voice voice = null;
    public Dairy dairy = null;

     public List<Treasure> treasureList = new List<Treasure>();

     public List<Specialty> specialtyList = new List<Specialty>();

     public List<UnArrivedPostcard> postcardList = new List<UnArrivedPostcard>();

     public Money money = new Money();
     public Ticket ticket = new Ticket();

     public long ArrivedTime = 0;

     public FuturePackage( )
     {
         money = new Money();
         ticket=new Ticket();
         money.Count = 0;
         ticket.Count = 0;
     }

     /// <summary>
     /// Resets the lists, counts, arrival stamp and flag, but leaves voice, dairy and the inherited
     /// GoodsList as they are.
     /// </summary>
     public void Clear( )
     {
         treasureList.Clear();
         specialtyList.Clear();
         postcardList.Clear();
         ticket.Count = 0;
         money.Count = 0;
         ArrivedTime = 0;
         bVaild = false;
     }

     /// <summary>
     /// 判断所有到达时间
     /// </summary>
     public List<UnArrivedPostcard> GetArrivePostcard(long timeStamp)
     {
         List<UnArrivedPostcard> list=new List<UnArrivedPostcard>();
         for (int i = 0; i < postcardList.Count; i++)
         {
             // Strict comparison: a postcard whose ArriveTime equals timeStamp is not returned
             // yet, and matches are copied into a new list while staying in postcardList.
             if (postcardList[i].ArriveTime < timeStamp)
             {
                 list.Add(postcardList[i]);
             }
         }
         return list;
     }

    public override void AddGoods<T>(T gds)
    {
        // Ordinary goods go to the inherited GoodsList and specialties and treasures to their own
        // lists; any other type only logs a warning and is dropped.
        if (GoodsUtil.CheckIsGoods(gds.mType))
        {
			Container.AddGoods(gds, ref GoodsList);
        }
        else if (gds.mType == GoodsType.Gs_Specialty)
        {
			Container.AddGoods(gds, ref specialtyList);
        } else if (gds.mType == GoodsType.Gs_Treasure)
        {
			Container.AddGoods(gds, ref treasureList);
        }
        else
        {
            UnityEngine.Debug.LogWarning("goods type Error");
            return;
        }
    }
}
