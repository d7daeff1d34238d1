    /*
     * Shared enums, plain data structs and delegate types used across the game, with no behavior
     * of their own. Enum members without an explicit value are numbered from 0 in declaration
     * order, so inserting or reordering members changes the integer behind every later member.
     * Some enums start at 1 or skip values, which leaves 0 or a gap without a name. Structs here
     * are value types, so assignment copies their fields.
     */
    using System;
using UnityEngine;
using System.Collections.Generic;

public enum TipsType
{
    Phtot,
    GoOut,
    ComeBack,
    FriendCome,
    FriendLeave,
    GainTreasureSp,
    GainLuckFlower,
    GainMonetyTicket,
    GainVoice,
    GainDairy,
    GainTitle,
}

/// <summary>
/// Matches any void method that takes one GameObject, so handlers can be stored and invoked by
/// GameObject.
/// </summary>
public delegate void GameObjEvent(GameObject gameObj);

public enum MessageBoxType
{
    None,
    MB_Ok,
    MB_OkCancle,
}

/// <summary>
/// Its members are numbered implicitly, from eMsg_PressOutDoorUI = 0 to eMsg_GainTitle = 12, so any
/// stored or serialized integer maps to a different member if one is inserted before it.
/// </summary>
[Serializable]
public enum EventDef
{
	eMsg_PressOutDoorUI,
	eMsg_CloseSmallMenu,

    eMsg_Time_Outdoor,
    eMsg_Time_Indoor,

    eMsg_FriendVisit,
    eMsg_FriendLeave,

    eMsg_FriendLeaveGainGoods,

    eMsg_GainTreasueAndSpecial,
    eMsg_GainMoneyAndTicket,
    eMsg_GainPostcard,
    eMsg_GainVoice,
    eMsg_GainDairy,
    eMsg_GainTitle,
}

public enum LuggageDeskTabType
{
    Luggage,
    Desk,
}

/// <summary>
/// As a struct, Item is copied on assignment, so changing num on a copy leaves the original count
/// unchanged.
/// </summary>
public struct Item
{
    public int id;
    public ItemType type;
    public string png;
    public string name;
    public string des;
    public int num;
}

public enum ItemType
{
    None,
    Food,
    Tools,
    Luck,
    Special,
}

[Serializable]
public enum GoodsType
{
    Gs_None,
    Gs_Food,
    Gs_Amulet,
    Gs_Tools,
    Gs_Treasure,
    Gs_Specialty,
}

[Serializable]
public enum PlayerStatus
{
    None,
    Travel,             //旅行
    Eat,                //吃饭
    LookBook,           //看书
    LookBookSleep,      //看书睡觉
    Mail,               //邮箱
    Backpack,           //背包
    Equipment,          //设备
}

public enum WindowDef
{
    HelpUI,
    InsideRoomUI,
    MessageBoxUI,
    PackageUI,
    PayUI,
    MailUI,
    TipsUI,
    LuggageDeskUI,
    MaskUI,
    PrizeDetailUI,
    DoingLotteryUI,
    PhotoDetailUI,
    DairyDetailUI,
    RecordDetailUI,
    SoundDetailUI,
    RenameUI,
    GuideUI,
    GainTreasureSpUI,
    CodeExchangeUI,
    SettingUI,
    GamePlayDesUI,
    LotteryProbUI,
}

public enum FadeType
{
    In,
    Out,
}

[Serializable]
public enum CoinType
{
    Co_Money,
    Co_Ticket,
}

public enum DragType
{
    Both,
    Horizon,
    Vertical,
}

/// <summary>
/// None is -1 and the four directions are 0 to 3 in the order East, South, West, North, so (value +
/// 1) % 4 steps to the next one, for example West (2) gives North (3).
/// </summary>
public enum eDirection
{
    None = -1,
    East = 0,
    South = 1,
    West = 2,
    North = 3,
}

public enum FriendType
{
    None,
    RouRou,         //肉肉
    FeiFei,         //菲菲
    SenSen,        //森森
}

public enum FriendMode
{
    Md_None,
    Md_Hate,        // 讨厌
    Md_Normal,      //普通
    Md_Like,        // 喜欢
    Md_SpLike,      // 特别喜欢
}

/// <summary>
/// Values start at 1, so default(LotteryType) is 0, which matches no named member.
/// </summary>
public enum LotteryType
{
    LT_ShagnShang = 1,
    LT_ShangJi = 2,
    LT_DaJi = 3,
    LT_ZhongJi = 4,
    LT_ZhongPing = 5,
}

public enum SoundType
{
    Normal,
    Rare,
}

public enum MailType
{
    System,
    Friend,
    Share,
    Ads,
    Comments,
}

public enum BtnUpDownType
{
    Up,
    Down,
}

/// <summary>
/// A copy of this struct has its own count and permanent flag.
/// </summary>
public struct PackageItem
{
    public int gID;
    public string icon;
    public int title;
    public int des;
    public int count;
    public bool permanent;
}

public enum PackageStyle
{
    OnlyView,
    CanSelect,
}

/// <summary>
/// None is -1 and the seven named regions run from 0 to 6.
/// </summary>
public enum eSDireciton
{
    None = -1,
    HuaZhong = 0,
    HuaDong = 1,
    HuaNan = 2,
    HuaBei = 3,
    DongBei = 4,
    XiNan = 5,
    XiBei = 6,
}

public enum SceneType
{
    Loading,
    Dairy,
    Indoor,
    Lottery,
    Outdoor,
    Photo,
    Record,
    Shop,
    Sound,
    HealthGame,
}

public enum CardLLv
{
    L_R_Card,
    L_TR_Dish,
    L_TR_Adven,
    L_TR_Tent,
    L_Normal,
}

public enum CardSLv
{
    S_None,
    S_SSR_Card,
    S_SR_Card,
    S_R_Card,
    S_A_Card,
    S_B_Card,
    S_C_Card,
    S_D_Card,
}

public enum AsynEventType
{
    eg_GainMoneyTicket,
    eg_GainGoods,
    eg_FriendCome,
    eg_GetOut,
    eg_ReturnHome,
    eg_GainSpAndTrea,
    eg_GainPostCard,
    eg_FriendLeave,
    eg_GainVoice,
    eg_GainDairy,
    eg_GainTitle,
}

/// <summary>
/// Numbered from 1 to 10, so an uninitialized field or default(LanguageType) holds 0, which is not
/// a named language.
/// </summary>
public enum LanguageType
{
    ZW = 1,
    FTZW = 2,
    YW = 3,
    RW = 4,
    HW = 5,
    DY = 6,
    FY = 7,
    XBYY = 8,
    YDLY = 9,
    EY = 10,
}


public enum CommentsRlt
{
    Succ,
    Failed,
}

public enum AdsRlt
{
    Succ,
    Skip,
    Failed,
}

/// <summary>
/// Shares type, index and gid with RecordItemDetail.
/// </summary>
public struct RecordItem
{
    public RecordType type;
    public int index;
    public int gid;
    public int count;
    public bool bComplete;
}

public struct RecordItemDetail
{
   public RecordType type;
   public int index;
   public int gid;
   public int nameID;
   public int desID;
   public int areaID; 
}

public struct SoundItem
{
    public SoundType type;
    public int id;
}

public struct DairyItem
{
    public int id;
    public int desLbId;
}

public struct PhotoItem
{
    public string bg;
    public string rolt;
    public string frdCfg;
}

public struct MailInfo
{
    public MailType type;
    public int friendID;
    public int friendNameID;
    public int moneyNum;
    public int ticketNum;
    public int flowerNum;
}

public enum RecordType
{
    Treasure,
    Special,
}

public struct PayInfoItem
{
    public int payNum;
    public int money;
    public int ticket;
    public int waresID;
}

/// <summary>
/// The first four members take 0 to 3 implicitly and CdF_XiShuai is set to 5, so 4 has no name.
/// </summary>
public enum CardFriend
{
    CdF_None,
    CdF_LaoShu,
    CdF_CiWei,
    CdF_HuDie,
    CdF_XiShuai = 5,
}

/// <summary>
/// The default struct holds a null list, and copying the struct copies the reference, so both
/// copies point at the same List instance.
/// </summary>
public struct DeskData
{
    public List<int> list;
}

public struct LuggageData
{
    public List<int> list;
}


public enum Platform
{
    SINA,
    WEIXIN,
    WEIXIN_CIRCLE,
    QQ,
    QZONE,
    FACEBOOK,
    TWITTER,
}

/// <summary>
/// Overloaded by generic arity, so Callback and Callback&lt;T&gt; up to Callback&lt;T, U, V, X&gt;
/// cover zero to four arguments.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
public delegate void Callback<T, U, V, X>(T arg1, U arg2, V arg3, X arg4);
