using System.Reflection;

/// <summary>
/// Money and tickets are kept xored in memory (Coin.Count through Extension.ExXor) and plain in the save.
/// XorPlayerData returns a shallow copy whose money and ticket are new coins with the xor toggled; the
/// given data is left as it was. Init turns the new 0 counts into the memory form, Save makes the save
/// form, Read turns what was read back into the memory form. Other counts (goods, mails, the future
/// package) are always set through Count, so they are xored alike in memory and in the save.
/// </summary>
public class XorUtil
{
    public PlayerInterData XorPlayerData(PlayerInterData data)
    {
        if (data == null)
        {
            return null;
        }

        PlayerInterData result = new PlayerInterData();
        foreach (FieldInfo field in typeof(PlayerInterData).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            field.SetValue(result, field.GetValue(data));
        }
        result.money = XorCoin(data.money, new Money());
        result.ticket = XorCoin(data.ticket, new Ticket());
        return result;
    }

    private static T XorCoin<T>(T src, T dest) where T : Coin
    {
        if (src == null)
        {
            return null;
        }
        dest.cType = src.cType;
        dest.mCount = Extension.ExXor(src.mCount);
        return dest;
    }
}
