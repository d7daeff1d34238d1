/*
 * Adds timing, shop and permanence fields to the IGoods base; SetInValid resets them to their
 * defaults after the base reset runs.
 */
using System;
using UnityEngine;
[System.Serializable]
public class Goods : IGoods
{

    public float TimeFactor = 0f;

    public int DesShopId = 0;

    public bool bPermanent = false;
    public Goods(int gid) : base(gid)
    {
    }

    public Goods() : base(0)
    {
    }


    public override void SetInValid()
    {
        base.SetInValid();
        TimeFactor = 0f;
        DesShopId = 0;
        bPermanent = false;
    }

}
