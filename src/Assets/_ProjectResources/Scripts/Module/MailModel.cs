/*
 * Turns the player's raw mail list into MailInfo rows for the UI. CollectMail credits a mail's
 * money, tickets and luck flower, then removes that mail. FriendId encodes the sender: 0 is
 * system, -1 share, -2 ads, -3 comments, and any other value is a friend id.
 */
using System.Collections.Generic;

public class MailModel
{
    public static bool MailIsEmpty()
    {
        return Singleton<PlayerData>.Instance.MailList.Count == 0;
    }

    public static List<MailInfo> GetMail()
    {
        List<Mail> mailList = Singleton<PlayerData>.Instance.MailList;
        List<MailInfo> infoList = new List<MailInfo>();
        for (int i = 0, count = mailList.Count; i < count; ++i )
        {
            Mail mail = mailList[i];
            MailInfo info;
            info = new MailInfo();
            // Ads and comments mails are the ones AdsModel and CommentsModel create with FriendId
            // -2 and -3.
            if (mail.FriendId == 0)
            {
                info.type = MailType.System;
            }
            else if (mail.FriendId == -1)
            {
                info.type = MailType.Share;
            }
            else if (mail.FriendId == -2)
            {
                info.type = MailType.Ads;
            }
            else if (mail.FriendId == -3)
            {
                info.type = MailType.Comments;
            }
            else
            {
                info.type = MailType.Friend;
            }
            info.friendID = mail.FriendId;
            if (info.type == MailType.Friend)
            {
                // Only friend mails get a name lookup. The other types keep the default
                // friendNameID.
                info.friendNameID = Friend.GetFriendNameById(info.friendID);
            }
            // A null money or ticket entry counts as 0.
            info.moneyNum = mail.money != null ? mail.money.Count : 0;
            info.ticketNum = mail.ticket != null ? mail.ticket.Count : 0;
            // Any non-empty goodList gives exactly one flower, however many entries it holds.
            info.flowerNum = mail.goodList == null || mail.goodList.Count == 0 ? 0 : 1;
            infoList.Add(info);
        }

        return infoList;
    }

    public static MailType CollectMail(int index)
    {
        // GetMail keeps the list order one-to-one, so index points to the same mail in both lists.
        List<MailInfo> infoList = GetMail();
        MailInfo info = infoList[index];
        MoneyModel.AddMoney(info.moneyNum);
        MoneyModel.AddTicket(info.ticketNum);
        OutdoorModel.AddLuckFlower(info.flowerNum);
        Singleton<PlayerData>.Instance.MailList.RemoveAt(index);
        Singleton<PlayerData>.Instance.Save();
        return info.type;
    }

    public static void RemoveMail(int index)
    {
        Singleton<PlayerData>.Instance.MailList.RemoveAt(index);  
        Singleton<PlayerData>.Instance.Save();
    }

}
