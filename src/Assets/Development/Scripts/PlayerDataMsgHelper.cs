/*
 * Turns game events into queued messages for later polling. Init registers private handlers with
 * EventCenter for going out, coming home, friend visits and leaves, and gains of items, money,
 * postcards, voices, diaries and titles. Each handler wraps its arguments in a MsgWrapper tagged
 * with an AsynEventType and enqueues it, and consumers check bEmpty and take messages in arrival
 * order with Dequeue. Test calls the handlers directly with sample data after adding the same
 * items to PlayerData, then saves. The title handler is the only one that changes player data
 * itself.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


/// <summary>
/// 异步消息队列
/// </summary>
public class PlayerDataMsgHelper : Singleton<PlayerDataMsgHelper>
{
    /// <summary>
    /// A FIFO shared by all handlers; nothing here bounds its size, so messages stay until they are
    /// dequeued.
    /// </summary>
    private Queue<MsgWrapper> EventQueue = new Queue<MsgWrapper>();

    /// <summary>
    /// Items are added to the player's repository and postcard list here because, apart from the
    /// title, the handlers only queue messages and store nothing.
    /// </summary>
    public void Test()
    {

        Evt_Outdoor();
        Evt_Indoor();

        Evt_FriendVisit(1);
        Evt_FriendLeave(1);

        List<Specialty> sList = new List<Specialty>();

        sList.Add(GoodsFactory.CreateSpecialty(500001,2));
       sList.Add( GoodsFactory.CreateSpecialty(500002,1));
       sList.Add( GoodsFactory.CreateSpecialty(500003,1));

       Singleton<PlayerData>.Instance.repository.SpecialtyList.AddRange(sList);

        List<Treasure> tList = new List<Treasure>();

        tList.Add(GoodsFactory.CreateTreasure(400001));
        tList.Add(GoodsFactory.CreateTreasure(400001));
        tList.Add(GoodsFactory.CreateTreasure(400002));


        Singleton<PlayerData>.Instance.repository.TreasureList.AddRange(tList);

        Evt_GainTreasueAndSpecial(sList, tList);

        Evt_GainMoneyAndTicket(100,100);

        List<Postcard> postList = new List<Postcard>();
        Postcard postcard = new Postcard();
        postcard.cardLv = CardLLv.L_R_Card;
        postcard.SCardType = CardSLv.S_SR_Card;
        postcard.BgIndex = 3;
        

        postList.Add(postcard);

        Singleton<PlayerData>.Instance.Postcards.AddRange(postList);

        Evt_GainPostcard(postList);



        Voice voice = GoodsFactory.CreateVoice(1, 1);
        Singleton<PlayerData>.Instance.repository.VoiceList.Add(voice);
        Evt_GainVoice(voice);


        Dairy dairy = GoodsFactory.CreateDairy(1, 1);
        Singleton<PlayerData>.Instance.repository.DairyList.Add(dairy);
        Evt_GainDairy(dairy);

        Evt_GainTitle(1);

        Singleton<PlayerData>.Instance.Save();
 
    }

    public  void Init()
    {
        EventCenter.RemoveAll();
        AddListener();
    }

    void AddListener()
    {
        EventCenter.AddListener(EventDef.eMsg_Time_Outdoor, Evt_Outdoor);
        EventCenter.AddListener(EventDef.eMsg_Time_Indoor, Evt_Indoor);

        EventCenter.AddListener<List<Specialty>, List<Treasure>>(EventDef.eMsg_GainTreasueAndSpecial, Evt_GainTreasueAndSpecial);
        EventCenter.AddListener<int, int>(EventDef.eMsg_GainMoneyAndTicket, Evt_GainMoneyAndTicket);

        EventCenter.AddListener<List<Postcard>>(EventDef.eMsg_GainPostcard, Evt_GainPostcard);

        EventCenter.AddListener<int>(EventDef.eMsg_FriendLeave, Evt_FriendLeave);
        EventCenter.AddListener<int>(EventDef.eMsg_FriendVisit, Evt_FriendVisit);

        EventCenter.AddListener<Voice>(EventDef.eMsg_GainVoice, Evt_GainVoice);
        EventCenter.AddListener<Dairy>(EventDef.eMsg_GainDairy, Evt_GainDairy);

        EventCenter.AddListener<int>(EventDef.eMsg_GainTitle, Evt_GainTitle);

    }

    /// <summary>
    /// 消息出队
    /// </summary>
    public MsgWrapper Dequeue()
    {
        // Returns null rather than throwing when empty, so callers may poll without checking
        // bEmpty first.
        if (EventQueue.Count == 0)
        {
            return null;
        }

        return EventQueue.Dequeue();
    }

    public bool bEmpty()
    {

        return (EventQueue.Count == 0);

    }
    //出门
    private void Evt_Outdoor(  )
    {
        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_GetOut;

        EventQueue.Enqueue(wp);
    }

    private void Evt_Indoor()
    {
        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_ReturnHome;
        EventQueue.Enqueue(wp);
    }

    //朋友来访
    private void Evt_FriendVisit(int friendId)
    {
        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_FriendCome;
        wp.FriendId = friendId;
        EventQueue.Enqueue(wp);
    }

    //朋友离开
    private void Evt_FriendLeave(int friendId)
    {
        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_FriendLeave;
        wp.FriendId = friendId;
        EventQueue.Enqueue(wp);
    }

    private void Evt_GainTreasueAndSpecial(List<Specialty> spList, List<Treasure> trList)
    {
        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_GainSpAndTrea;

        // Counts which lists carried items; if neither did, no message is queued at all, so a null
        // or empty pair is dropped without notice.
        int count = 0;//合法参数数
        if (spList != null && spList.Count != 0)
        {
            // AddRange copies the elements into the wrapper's own lists, so adding to or removing
            // from the caller's lists later does not alter the message.
            wp.SpeaList.AddRange(spList);
            count++;
        }

        if (trList != null && trList.Count != 0)
        {
            wp.TreaList.AddRange(trList);
            count++;
        }

        if (count == 0)
        {
            return;
        }

        EventQueue.Enqueue(wp);
    }

    private void Evt_GainMoneyAndTicket(int moneyCount, int ticketCount)
    {

        // Amounts above 200 are replaced, not clamped to 200: for example (300, 201) becomes money
        // 150 and tickets 50, while exactly 200 passes unchanged.
        if (moneyCount > 200 )
        {
            moneyCount = 150;
        }

        if (ticketCount > 200)
        {
            ticketCount = 50;
        }

        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_GainMoneyTicket;
        wp.MoneyCount = moneyCount;
        wp.TicketCount = ticketCount;

        EventQueue.Enqueue(wp);
    }

    private void Evt_GainPostcard(List<Postcard> psList)
    {
        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_GainPostCard;
        // The caller's list object itself is stored, so items added to it afterwards also appear
        // in the queued message.
        wp.posList = psList;
        EventQueue.Enqueue(wp);
    }

    private void Evt_GainVoice(Voice voice)
    {

        // A null voice or an id of 0 produces no message.
        if (voice == null || voice.id==0)
        {
            return;
        }

        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_GainVoice;
        wp.voice = voice;
        EventQueue.Enqueue(wp);
        Debug.Log("获得声音");
    }

    private void Evt_GainDairy(Dairy dairy)
    {

        // Same rule as the voice handler: null or id 0 is ignored.
        if (dairy == null || dairy.id == 0)
        {
            return;
        }

        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_GainDairy;
        wp.dairy= dairy;
        EventQueue.Enqueue(wp);
        Debug.Log("获得日记");
    }

    private void Evt_GainTitle(int Index)
    {
        // Index 0 is ignored; any other value is first recorded in TitleData and then announced,
        // so the title is stored even if nobody dequeues the message.
        if (Index == 0)
        {
            return;
        }

        Singleton<PlayerData>.Instance.TitleData.AddTitle(Index);
        
        MsgWrapper wp = new MsgWrapper();
        wp.evt = AsynEventType.eg_GainTitle;
        wp.TitleIndex = Index;
        EventQueue.Enqueue(wp);
        Debug.Log("获得称号");
    }
}
