using System;
using System.Collections.Generic;

/// <summary>
/// Random helpers of the game logic.
/// </summary>
public static class RandomUtil
{
    private static Random m_random = new Random();

    /// <summary>
    /// A random int from min to max, both included.
    /// </summary>
    public static int RandomInt(int min, int max)
    {
        if (max <= min)
        {
            return min;
        }
        return (int)m_random.NextInt64(min, (long)max + 1);
    }

    /// <summary>
    /// A weighted pick: the index of the chosen weight (0 when every weight is 0).
    /// </summary>
    public static int RandomArray(List<int> props)
    {
        int total = 0;
        for (int i = 0; i < props.Count; i++)
        {
            total += Math.Max(props[i], 0);
        }
        if (total <= 0)
        {
            return 0;
        }

        int rnd = RandomInt(1, total);
        for (int i = 0; i < props.Count; i++)
        {
            rnd -= Math.Max(props[i], 0);
            if (rnd <= 0)
            {
                return i;
            }
        }
        return props.Count - 1;
    }

    /// <summary>
    /// One of the at-home states, Eat to Equipment.
    /// </summary>
    public static PlayerStatus RandomHomeState()
    {
        return (PlayerStatus)RandomInt((int)PlayerStatus.Eat, (int)PlayerStatus.Equipment);
    }

    /// <summary>
    /// A lottery draw: the grade by cfg_Common.LottleProp, then a prize of that grade by cfg_Lotto.GainProp.
    /// </summary>
    public static void LottoGoods(ref int gid, ref LotteryType type)
    {
        int grade = RandomArray(new List<int>(GameConfig.Common(1, 1).LottleProp)) + 1;
        List<int> props = new List<int>();
        for (int i = 1, n = GameConfig.Lotto_Num(grade); i <= n; i++)
        {
            props.Add(GameConfig.Lotto(grade, i).GainProp);
        }
        if (props.Count == 0)
        {
            return;
        }

        type = (LotteryType)grade;
        gid = GameConfig.Lotto(grade, RandomArray(props) + 1).Gid;
    }
}
