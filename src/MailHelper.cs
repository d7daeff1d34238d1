/*
 * Builds Mail records holding money and ticket amounts, a friend id and an optional goods list;
 * FireMail appends them to PlayerData's mail list without saving.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class MailHelper
{

    public static void FireMail(int money, int ticket, int friendId, List<Goods> goods)
    {
        Mail mail = CreateMail(money, ticket, friendId, goods);
        Singleton<PlayerData>.Instance.MailList.Add(mail);
    }

    public static void FireMail(int money, int ticket, int friendId)
    {
        // Goods is passed as null, so the mail's goodList is null rather than an empty list.
        FireMail(money, ticket, friendId, null);
    }

    public static Mail CreateMail(int money, int ticket, int friendId, List<Goods> goods)
    {
        Mail mail = new Mail();
        mail.money = new Money();
        mail.money.Count = money;
        mail.ticket = new Ticket();
        mail.ticket.Count = ticket;
        mail.goodList = goods;
        mail.FriendId = friendId;
        return mail;
    }

}


 [Serializable]
public class Mail
{
    public Money money;
    public Ticket ticket;
    public List<Goods> goodList;
    public Int32 FriendId;
}
