/// <summary>
/// 金币(三叶草)和抽奖券
/// </summary>
public class MoneyModel
{
    /// <summary>
    /// Reads the count straight from the PlayerData singleton without saving, unlike the Add
    /// methods below.
    /// </summary>
    public static int GetMoney()
    {
        return Singleton<PlayerData>.Instance.money.Count;
    }

    public static int GetTicket()
    {
        return Singleton<PlayerData>.Instance.ticket.Count;
    }

    /// <summary>
    /// Adds to the coin object, then calls Save on the player data, so every change is followed by
    /// a save call.
    /// </summary>
    public static void AddMoney(int count)
    {
        Singleton<PlayerData>.Instance.money.Add(count);
        Singleton<PlayerData>.Instance.Save();
    }

    public static void AddTicket(int count)
    {
        Singleton<PlayerData>.Instance.ticket.Add(count);
        Singleton<PlayerData>.Instance.Save();
    }
}
