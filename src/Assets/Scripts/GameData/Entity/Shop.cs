/*
 * Serializable shop data: a list of items, each with a gid, a price, buy flags and text ids.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class Shop
{
    public List<ShopItem> ShopList = new List<ShopItem>();
    public Shop()
    {

    }
}

[Serializable]
public class ShopItem
{
    public int Gid;
    public int Price;
    public bool bCanBy;
    public bool bRepeteBuy ;
    public int DesId;
    public int NameId;

}
