/*
 * Money and Ticket share one counter that is capped at CoinMax. The Count property reads through
 * Extension.ExXor(mCount) and writes mCount as ExXor(value), so code must go through Count and
 * never read or write mCount directly.
 */
using System;
using UnityEngine;

/// <summary>
/// 代币基类
/// </summary>
[Serializable]
public abstract class Coin
{
    public static int CoinMax = 999999;
    [SerializeField]
    public int mCount;
    [SerializeField]
    public CoinType cType;

    /// <summary>
    /// Caps the sum at CoinMax: a count of 999990 plus 20 becomes 999999.
    /// </summary>
    public void Add(int count)
    {
        Count = ((Count + count) > CoinMax) ? CoinMax : Count + count;
    }
    /// <summary>
    /// On too little balance it returns false and leaves the count unchanged: 5 minus 7 fails, and
    /// 5 minus 5 leaves 0.
    /// </summary>
    public bool Reduce(int count)
    {
        if (Count - count < 0)
        {
            return false;
        }

        Count -= count;
        return true;
    }

    public virtual int Count
    {
        get
		{
			return Extension.ExXor(mCount);
        }
        set
        {
			mCount = Extension.ExXor(value);

            // The cap is checked after storing, so the setter caps every write, not only the
            // writes made by Add.
            if (Extension.ExXor(mCount) > CoinMax)
            {
                mCount = Extension.ExXor(CoinMax);
            }
        }
    }
}

//金币
[Serializable]
public class Money : Coin
{
    public Money()
    {
        cType = CoinType.Co_Money;
    }
}

//邀请卷
[Serializable]
public class Ticket : Coin
{
    public Ticket()
    {
        cType = CoinType.Co_Ticket;
    }
}
