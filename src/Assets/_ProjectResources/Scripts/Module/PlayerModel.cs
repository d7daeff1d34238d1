/// <summary>
/// 玩家名字
/// </summary>
public class PlayerModel
{
    public static string GetName()
    {
        return Singleton<PlayerData>.Instance.name;
    }

    //空名字保留原名, 屏蔽字替换
    public static void Rename(string name)
    {
        // The check trims, but the stored name is not trimmed, so a name with content keeps its
        // leading and trailing spaces.
        if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
        {
            return;
        }

        Singleton<PlayerData>.Instance.name = ShieldWord.Filter(name);
        Singleton<PlayerData>.Instance.Save();
    }
}
