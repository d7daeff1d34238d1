/*
 * Keeps the player's saved state in one PlayerInterData object and exposes each part through a
 * pass-through property, so reading or assigning a property works directly on that object. The
 * constructor tries Read first and calls Init only when nothing could be loaded. Save and Read
 * both run the data through XorUtil.XorPlayerData: Save does so before writing with
 * DataSaveHelper, and Read does so after a successful load. Init builds a new game with time
 * stamps, empty containers, grass, shop items, fixed-size luggage and desk slots, and a set of
 * starter items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerData : Singleton<PlayerData>
{
    private PlayerInterData mPlayerInterData;

    /// <summary>
    /// Read fills mPlayerInterData on success; on failure, Init replaces whatever Read left there
    /// with fresh data.
    /// </summary>
    public PlayerData()
    {
        bool bRet = Read();
        if (!bRet)
        {
            Init();
        }
    }

    /// <summary>
    /// Every property below reads or writes the matching field of mPlayerInterData, so none of them
    /// works before Read or Init has created it.
    /// </summary>
    public string name
    {
        set
        {
            mPlayerInterData.name = value;
        }
        get
        {
            return mPlayerInterData.name;
        }
    }


    public Money money
    {
        get
        {
            return mPlayerInterData.money; 
        }
        set
        {
            mPlayerInterData.money = value;
        }
    }

    public Ticket ticket
    {
        get
        {
            return mPlayerInterData.ticket; 
        }
        set
        {
            mPlayerInterData.ticket = value;
        }
    }

    public Table table
    {
        get
        {
            return mPlayerInterData.table; 
        }
        set
        {
            mPlayerInterData.table = value;
        }
    }

    public Package package
    {
        get
        {
            return mPlayerInterData.package; 
        }
        set
        {
            mPlayerInterData.package = value;
        }
    }

    public Repository repository
    {
        get
        {
            return mPlayerInterData.repository;
        }
        set
        {
            mPlayerInterData.repository = value;
        }
    }

    public List<GrassInfo> grassInfo
    {
        set
        {
            mPlayerInterData.grassInfo = value;
        }
        get
        {
            return mPlayerInterData.grassInfo; 
        }
    }

    public int dayNightStatus
    {
        set
        {
            mPlayerInterData.dayNightStatus = value;
        }
        get
        {
            return mPlayerInterData.dayNightStatus; 

        }
    }
    //朋友来访
    public Friend  VisitFriend
    {
        set
        {
            mPlayerInterData.VisitFriend = value;
        }
        get
        {
            return mPlayerInterData.VisitFriend; 
        }

    }

    //时间处理数据
    public TimeData timeData
    {
        set
        {
            mPlayerInterData.timeData = value;
        }
        get
        {
            return mPlayerInterData.timeData;
        }
    }

    //商店信息数据
    public Shop ShopData
    {
        set
        {
            mPlayerInterData.ShopData = value;
        }
        get
        {
            return mPlayerInterData.ShopData;
        }
    }

   
    //明信片数据
    public List<Postcard> Postcards
    {
        set
        {
            mPlayerInterData.Postcards = value;
        }
        get
        {
            return mPlayerInterData.Postcards;
        }
    }

    //信件数据
    public List<Mail> MailList
    {
        set
        {
            mPlayerInterData.MailList = value;
        }
        get
        {
            return mPlayerInterData.MailList;
        }
    }

    //未来的宝箱数据
    public FuturePackage fuPackage
    {
        set
        {
            mPlayerInterData.fuPackage = value;
        }
        get
        {
            return mPlayerInterData.fuPackage;
        }
    }

   // 分享次数
    public int shareLastTime
    {
        set
        {
            mPlayerInterData.shareLastTime = value;
        }
        get
        {
            return mPlayerInterData.shareLastTime;
        }
    }

   // 广告
    public long adsLastTime
    {
        set
        {
            mPlayerInterData.adsLastTime = value;
        }
        get
        {
            return mPlayerInterData.adsLastTime;
        }
    }

   // 五星好评
    public long commentsLastTime
    {
        set
        {
            mPlayerInterData.commentsLastTime = value;
        }
        get
        {
            return mPlayerInterData.commentsLastTime;
        }
    }

    /// <summary>
    ///  playerstatus为bacpcak为false
    ///  playerstatus为travel为true
    /// </summary>
    public bool IsOutDoor
    {
        // True only for PlayerStatus.Travel; every other status reads as false.
        get
        {
            return mPlayerInterData.mPlayerStatus == PlayerStatus.Travel;
        }
    }

    //玩家的称号相关属性
    public Title TitleData
    {
        set { mPlayerInterData.TitleData = value; }
        get { return mPlayerInterData.TitleData; }
    }

    //未完成订单
    public PayInfo UnFinishOrder
    {
        set
        {
            mPlayerInterData.UnFinishOrder = value;
        }
        get
        {
            return mPlayerInterData.UnFinishOrder;
        }
    }

    public PlayerStatus playerStatus
    { 
        get
        {
            return mPlayerInterData.mPlayerStatus;
        }
        set
        {
            mPlayerInterData.mPlayerStatus = value;
        }
    }

    public void Save()
    {
        // DataSaveHelper receives the XorPlayerData result rather than mPlayerInterData itself.
        var tempData = Singleton<XorUtil>.Instance.XorPlayerData(mPlayerInterData);
        DataSaveHelper.SaveData<PlayerInterData>(tempData);
    }

    public bool Read() 
    {
        // ReadData takes the object by ref, so an instance is made first when none exists.
        if (mPlayerInterData == null)
        {
            mPlayerInterData = new PlayerInterData();
        }
       
        // On failure bRet is false and the XOR step is skipped, so false goes back to the
        // constructor.
        bool bRet = DataSaveHelper.ReadData<PlayerInterData>(ref mPlayerInterData);

        if (bRet)
        {
            mPlayerInterData = Singleton<XorUtil>.Instance.XorPlayerData(mPlayerInterData);
        }

        return bRet;
    }

    public void Init()
    {
        mPlayerInterData = new PlayerInterData();
        TimeData tempTimeData = new TimeData();
        // Current stamps seed the last big-state, at-home, last-tick and grass-refresh times, so a
        // new game starts with its timers at the moment of creation.
        tempTimeData.LastBigStateStamp = TimeUtil.GetCurrentTimeStamp();
        tempTimeData.AtHomeTimeStamp	= tempTimeData.LastBigStateStamp;
		tempTimeData.AtHomeStateTime = TimeUtil.GetInDoorTime();
        tempTimeData.LastTimeStamp = TimeUtil.GetCurrentTimeStamp(); 

        tempTimeData.LastGrassRefreshTime = tempTimeData.LastTimeStamp;

        mPlayerInterData.timeData = tempTimeData;
       
        mPlayerInterData.package = new Package();
        // The argument is only a capacity: the list stays empty until the loops further down add
        // LUGGAGE_COUNT and DESK_COUNT blank Goods, and those entries are what make each slot
        // index valid.
        mPlayerInterData.package.GoodsList = new List<Goods>(LuggageDeskModel.LUGGAGE_COUNT);
        mPlayerInterData.table = new Table();
        mPlayerInterData.table.GoodsList = new List<Goods>(LuggageDeskModel.DESK_COUNT);

        mPlayerInterData.repository = new Repository();

        mPlayerInterData.ticket = new Ticket();
        mPlayerInterData.money = new Money();
        mPlayerInterData.VisitFriend = new Friend();
        mPlayerInterData.fuPackage = new FuturePackage();

        // This random home state is overwritten with Backpack near the end of Init, so a new game
        // always starts in Backpack.
        mPlayerInterData.mPlayerStatus = RandomUtil.RandomHomeState(); 

        mPlayerInterData.ShopData = new Shop();

        //订单没有处理
        mPlayerInterData.UnFinishOrder = new PayInfo();

        //草初始化
        if (mPlayerInterData.grassInfo.Count == 0)
        {
            // Grass is generated only when the list is empty. With a GrassCount of 20 it yields
            // entries 0 to 19, with only index 18 lucky; with 18 or fewer entries, none is lucky.
            var defineCfg = GameConfig.Common(1,1);
            for (int i = 0; i < defineCfg.GrassCount; i++)
            {
                GrassInfo info = new GrassInfo();
                info.bLuck = (i == 18) ? true : false;
                info.Index = i;
                mPlayerInterData.grassInfo.Add(info);

            }

        }

        mPlayerInterData.TitleData = new Title();

        long curStamp = TimeUtil.GetCurrentTimeStamp();
        //商店初始化
        for (int i = 1; i <= GameConfig.Shop_Num(1) ; i++)
        {

            // Shop ids run from 1 to Shop_Num(1) inclusive. Each item starts buyable, is
            // repeatable when the config flag equals 1, and takes its description and name ids
            // from the goods config found through GetCfgIndex.
            var Shopcfg =  GameConfig.Shop(1,i);
            ShopItem info = new ShopItem();

            info.bCanBy = true; 
            info.bRepeteBuy = Shopcfg.bRepeteBuy == 1;
            info.Price = Shopcfg.Price;
            info.Gid = Shopcfg.Gid;
            int cfgIndex = 0;
            int cfgId = 0;
            GoodsUtil.GetCfgIndex(Shopcfg.Gid,ref cfgIndex,ref cfgId);
            cfg_Goods goodsCfg = GameConfig.Goods(cfgIndex, cfgId);
            info.DesId = goodsCfg.DesShop;
            info.NameId = goodsCfg.DesName;
            mPlayerInterData.ShopData.ShopList.Add(info);
        }

        //结构更改后仍然保留4个可用
        for (int i = 0; i < LuggageDeskModel.LUGGAGE_COUNT; i++)
        {
            mPlayerInterData.package.GoodsList.Add(new Goods());
        }

        for (int i = 0; i < LuggageDeskModel.DESK_COUNT; i++)
        {
            mPlayerInterData.table.GoodsList.Add(new Goods());
        }


        // XorPlayerData is applied to the data built so far and its result replaces it; the
        // starter postcard, voice and diary below are added to that result.
        mPlayerInterData = Singleton<XorUtil>.Instance.XorPlayerData(mPlayerInterData);

        //赠送一张明信片的初始化
        Postcard postcard = new Postcard();
        // Starter gifts: one R postcard with background 5, plus one voice and one diary placed
        // straight into the repository.
        postcard.cardLv = CardLLv.L_R_Card;
        postcard.SCardType = CardSLv.S_R_Card;
        postcard.BgIndex = 5;
        mPlayerInterData.Postcards.Add(postcard);

        Voice voice = new Voice();
        voice.id = 43;
        voice.index = 2;
        mPlayerInterData.repository.VoiceList.Add(voice);

        Dairy dairy = GoodsFactory.CreateDairy(1,1);
        dairy.index = 1;
        dairy.id = 1;
        mPlayerInterData.repository.DairyList.Add(dairy);
        mPlayerInterData.mPlayerStatus = PlayerStatus.Backpack;
        // The default player name comes from a localized label.
        mPlayerInterData.name = LanguageModel.GetLabel(166);

        //分享次数
        mPlayerInterData.shareLastTime = 0;

        //广告次数
        mPlayerInterData.adsLastTime = 0;

        //五星好评
        mPlayerInterData.commentsLastTime = 0;
        // Like the share, ad and review stamps set just above, the day and night status starts at
        // 0.
        mPlayerInterData.dayNightStatus = 0;
    }
}
