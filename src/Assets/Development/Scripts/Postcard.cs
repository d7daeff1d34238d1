/*
 * Describes one postcard by its card tiers, background indexes and optional player, friend and
 * rain layers, and turns those fields into Resources paths. GetTemplatePath builds a single
 * template name, while GetPostcardShowInfo fills a PostcardShowInfo with a background path,
 * optional extra layers and overlay images. UnArrivedPostcard pairs a card with the time it
 * arrives.
 */
using System;
using UnityEngine;

/// <summary>
/// 卡片纹理资源路径
/// </summary>
[Serializable]
public class Postcard
{
    private const string PostcardPath = "PostCard/Card/";
    public const string RainCardPath = "PostCard/Card/xiayu";


    public eDirection eDir;
    public eSDireciton esDir;
    public CardLLv cardLv;
    public CardSLv SCardType;
    public int BgIndex;
    public int CdCardSIndex;
    public int Layer2Index;
    public int Layer3Index;

    //朋友下雨图片
    public bool bRain = false;
    //朋友
    public int FriendId = 0;
    public int FriendImageId = 0;
    public int FriendImagePositionIndex;

    //主角
    public int RoleImageId = 0;
    public int RoleImagePositionIndex;


    /// <summary>
    /// Appends directly to "PostCard/Card" with no slash: L_R_Card gives "PostCard/CardR", and
    /// L_Normal with S_B_Card and BgIndex 2 gives "PostCard/CardB_2". Other tiers, or L_Normal with
    /// another sub type, return the bare base.
    /// </summary>
    public string GetTemplatePath()
    {
        string path = "PostCard/Card";
        switch (cardLv)
        {
            
            case CardLLv.L_R_Card:
                path += "R";
                break;
            case CardLLv.L_TR_Adven:
                path += "TRAdven";
                break;
            case CardLLv.L_TR_Dish:
                path += "TRDish";
                break;
            case CardLLv.L_TR_Tent:
                path += "TRTent";
                break;
            case CardLLv.L_Normal:
                switch (SCardType)
                {
                    case CardSLv.S_A_Card:
                        path += "A_" + BgIndex;
                        break;
                    case CardSLv.S_B_Card:
                        path += "B_" + BgIndex;
                        break;
                    case CardSLv.S_C_Card:
                        path += "C_" + BgIndex;
                        break;
                    case CardSLv.S_D_Card:
                        path += "D_" + BgIndex;
                        break;
                    default:
                        break;
                }
                break;
        }

        return path;
    }

    public PostcardShowInfo GetPostcardShowInfo()
    {
        PostcardShowInfo info = new PostcardShowInfo();
        info.bgImage = PostcardPath;
        
        
        // The sub-type suffix is appended first, and the TR tiers in the next switch append a
        // second suffix onto the same string. Example: S_SR_Card with BgIndex 3 gives
        // "PostCard/Card/cardsr3".
        switch (SCardType)
        {
            case CardSLv.S_SSR_Card:
                info.bgImage += "cardssr";
                break;
            case CardSLv.S_SR_Card:
                info.bgImage +="cardsr"+ BgIndex;
                break;
            case CardSLv.S_R_Card:
                info.bgImage += "cardr" + BgIndex;
                break;
            case CardSLv.S_A_Card:

                info.bgImage += "carda" + BgIndex;
                break;
            case CardSLv.S_B_Card:
                info.bgImage += "cardb" + BgIndex;
                break;
            case CardSLv.S_C_Card:
                info.bgImage += "cardc" + BgIndex;
                break;
            case CardSLv.S_D_Card:
                // D cards are the only ones with extra layers: BgIndex 2 with indexes 1, 4 and 5
                // gives cardd2_1, cardd2_4 and cardd2_5 under PostCard/Card/. For every other type
                // both layer paths stay null.
                info.bgImage += "cardd"+BgIndex +"_"+CdCardSIndex;
                info.bgLayer2Image = "PostCard/Card/cardd" + BgIndex + "_" + Layer2Index;
                info.bgLayer3Image = "PostCard/Card/cardd" + BgIndex + "_" + Layer3Index;
                break;
            default:
                break;
        }

        switch (cardLv)
        {
            case CardLLv.L_TR_Adven:
                info.bgImage += "cardtr1" + BgIndex;
                break;
            case CardLLv.L_TR_Dish:
                info.bgImage += "cardtr2" + BgIndex;
                break;
            case CardLLv.L_TR_Tent:
                info.bgImage += "cardtr3" + BgIndex;
            break;
            default:
                break;
        }

        // An id of 0 means no such image, which leaves the path null and the position index 0.
        if (RoleImageId != 0)
        {
            info.PlayerImage =  "PostCard/Card/Role_4_" + RoleImageId;
            info.PlayerPosIndex = RoleImagePositionIndex;
        }

        if (FriendImageId != 0)
        {
            // FriendId appears in the file name and is also cast to CardFriend: FriendId 2 with
            // FriendImageId 3 gives "PostCard/Card/Role_2_3".
            info.FriendImage = "PostCard/Card/Role_" + FriendId + "_" + FriendImageId;
            info.FriendPosIndex = FriendImagePositionIndex;
            info.FriendType = (CardFriend)FriendId;
        }

        if (bRain)
        {
            info.rainImage = RainCardPath;
        }
        return info;
    }
}


[Serializable]
public class UnArrivedPostcard
{
    public Postcard postcard;
    /// <summary>
    /// Compared with a timestamp in FuturePackage.GetArrivePostcard; the card counts as arrived
    /// once that stamp is strictly greater.
    /// </summary>
    public long ArriveTime;
}


public class PostcardShowInfo
{
    public string bgImage;
    public string bgLayer2Image;
    public string bgLayer3Image;

    public string PlayerImage = null;
    public int PlayerPosIndex = 0;

    public string FriendImage = null; 
    public int FriendPosIndex = 0;

    public string rainImage = null;

    public CardFriend FriendType;
}
