/*
 * Reads and changes the outdoor part of the PlayerData singleton: the grass list, the visiting
 * friend, and the event queue of PlayerDataMsgHelper. Harvesting removes a grass entry found by
 * its Index and pays the configured single price through MoneyModel. A lucky entry also adds a
 * lucky-grass goods item to the repository. Feeding takes one from a Specialty in the repository
 * and hands it to the visiting friend. Each change ends in a Save call on the player data, which
 * HaveFlower reaches through AddLuckFlower and AddMoney.
 */
using System.Collections.Generic;

/// <summary>
/// 室外: 三叶草, 事件, 来访的朋友
/// </summary>
public class OutdoorModel
{
    public static List<GrassInfo> GetFlowerInfo()
    {
        return Singleton<PlayerData>.Instance.grassInfo;
    }

    public static int FlowerNumber()
    {
        return GetFlowerInfo().Count;
    }

    public static bool CanHaveFlower()
    {
        return FlowerNumber() > 0;
    }

    //收草: 得到单价的钱, 幸运草还得到一个幸运草物品
    public static void HaveFlower(int index)
    {
        // Matches the stored Index, not the list position; an unknown index, such as the -1 from
        // GetLuckFlowerIndex when no lucky grass exists, changes nothing.
        GrassInfo info = GetFlowerInfo().Find(gs => gs.Index == index);
        if (info == null)
        {
            return;
        }

        // The list is the player data's own, so removing here changes the saved state; the Save
        // happens inside the reward calls that follow.
        GetFlowerInfo().Remove(info);
        if (info.bLuck)
        {
            AddLuckFlower(1);
        }
        MoneyModel.AddMoney(GameConfig.Common(1, 1).GrassOnePrice);
    }

    public static int GetLuckFlowerIndex()
    {
        // Takes the first lucky entry in list order, or -1 when there is none, which HaveFlower
        // then ignores.
        GrassInfo info = GetFlowerInfo().Find(gs => gs.bLuck);
        return info == null ? -1 : info.Index;
    }

    public static void HaveLuckFlower()
    {
        HaveFlower(GetLuckFlowerIndex());
    }

    public static void AddLuckFlower(int count)
    {
        // A zero or negative count adds nothing and skips the Save.
        if (count <= 0)
        {
            return;
        }

        Goods goods = GoodsFactory.CreateGoods(GameConfig.Common(1, 1).LuckGrassGid, count);
        Singleton<PlayerData>.Instance.repository.AddGoods<Goods>(goods);
        Singleton<PlayerData>.Instance.Save();
    }

    public static MsgWrapper GetEvent()
    {
        return Singleton<PlayerDataMsgHelper>.Instance.Dequeue();
    }

    public static bool VisitFriend()
    {
        Friend friend = Singleton<PlayerData>.Instance.VisitFriend;
        return friend != null && friend.Valid();
    }

    public static FriendType GetFriendType()
    {
        // Expects VisitFriend() to be true first; FriendId is cast straight to FriendType with no
        // check here.
        return (FriendType)Singleton<PlayerData>.Instance.VisitFriend.FriendId;
    }

    //名字的文字id
    public static int GetFriendName(int id)
    {
        return Friend.GetFriendNameById(id);
    }

    public static string GetCurrentFriendName()
    {
        if (!VisitFriend())
        {
            return string.Empty;
        }
        return LanguageModel.GetLabel(GetFriendName(Singleton<PlayerData>.Instance.VisitFriend.FriendId));
    }

    public static bool CanFeed()
    {
        return VisitFriend() && !Singleton<PlayerData>.Instance.VisitFriend.bFeed();
    }

    //喂一个特产 (数量为0的特产仍留在列表里: 收集记录)
    public static void DoFeed(int gid)
    {
        // A gid that is missing or not a Specialty gives null and ends the call with no change.
        Specialty sp = Singleton<PlayerData>.Instance.repository.FindGoods(gid) as Specialty;
        if (!CanFeed() || sp == null || !sp.Valid())
        {
            return;
        }

        sp.Count -= 1;
        Singleton<PlayerData>.Instance.VisitFriend.EatSpecialty(sp);
        Singleton<PlayerData>.Instance.Save();
    }

    public static int GetFriendMood()
    {
        Friend friend = Singleton<PlayerData>.Instance.VisitFriend;
        // Gives 0 when no friend is set, else Mode as an int.
        return friend == null ? 0 : (int)friend.Mode;
    }
}
