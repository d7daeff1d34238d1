/*
 * Builds game items and postcard draws from config tables. GoodsFactory turns a gid into Goods,
 * Specialty or Treasure by splitting it with GoodsUtil.GetCfgIndex into a table index and a row
 * id; friends, voices and diaries are built from plain ids. CreatePostcard reads the goods configs
 * of a package's valid slots and sums their per-goods weights to draw a direction, a sub-region, a
 * card count and card levels. CreatePostCardId then sets backgrounds and, for non-R cards, rain,
 * friend and role images. GoodsUtil holds gid helpers, card-category checks and FillPackage, which
 * moves items from the player's table into the package slots.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GoodsFactory
{
    private const string CardTemplatePath = "PostCard/CardTemplate";
    /// <summary>
    /// Returns null when the config row is missing; otherwise copies the text ids and the permanent
    /// flag from that row.
    /// </summary>
    public static Goods CreateGoods(int gid, int count = 1)
    {
        int ID = 0;
        int Index = 0;
        GoodsUtil.GetCfgIndex(gid, ref Index, ref ID);
        var goodsCfg = GameConfig.Goods(Index,ID);
        if (goodsCfg == null)
        {
            return null;
        }
        Goods goods = new Goods(gid);
        goods.mType = IGoods.GetTypeByGid(gid);
        goods.Count = count;
        goods.NameId = goodsCfg.DesName;
        goods.DesShopId = goodsCfg.DesShop;
        goods.DesPackId = goodsCfg.DesPack;
        goods.bPermanent = goodsCfg.permanent == 1;
        // TimeFactor is drawn as an integer between the min and max factors scaled by 100, then
        // divided back. For example, min 0.8 and max 1.2 give 80 to 120, which becomes 0.80 to
        // 1.20 in steps of one hundredth; the int casts drop any finer config digits.
        goods.TimeFactor = (float)(RandomUtil.RandomInt((int)(goodsCfg.TravelTimeFactorMin * 100), (int)(goodsCfg.TravelTimeFactorMax * 100))) / 100;
        
        return goods;
    }

    /// <summary>
    /// Logs an error and returns null when the specialty row is missing or the gid's type is not
    /// Gs_Specialty. The pack description id reuses the name label id, and index keeps the row id
    /// taken from the gid.
    /// </summary>
    public static Specialty CreateSpecialty(int gid, int count = 1)
    {
        int index = 0;
        int partId = 0;
        GoodsUtil.GetCfgIndex(gid, ref index, ref partId);
        cfg_specialty spCfg = GameConfig.specialty(index, partId);
        if (spCfg == null || IGoods.GetTypeByGid(gid) != GoodsType.Gs_Specialty )
        {
            Debug.LogErrorFormat("gid {0} is not Specialty", gid);
            return null;
        }
        Specialty sp = new Specialty(gid)
        {
            mType = GoodsType.Gs_Specialty,
            Count = count,
            Region = (eSDireciton)spCfg.Direction,
            Friend1EatMode = (FriendMode)spCfg.Friend1EatMode,
            Friend2EatMode = (FriendMode)spCfg.Friend2EatMode,
            Friend3EatMode = (FriendMode)spCfg.Friend3EatMode,
            NameId = spCfg.NameLbId,
            DesPackId = spCfg.NameLbId,
            index = partId,
        };

        return sp;
    }

    /// <summary>
    /// Always makes a single treasure with GainTime 1; Repository.AddGoods raises the gain time of
    /// an already stored gid instead of adding this object again.
    /// </summary>
    public static Treasure CreateTreasure(int gid)
    {
        int index = 0;
        int partId = 0;
        GoodsUtil.GetCfgIndex(gid,ref index, ref partId);
        var trCfg = GameConfig.Treasure(index, partId);
        if (trCfg == null)
        {
            Debug.LogErrorFormat("error id {0},can't find Treasure",gid);
            return null;
        }
        Treasure tr = new Treasure(gid);
        tr.mType = GoodsType.Gs_Treasure;
        tr.Count = 1;
        tr.GainTime = 1;
        tr.NameId = trCfg.NameLbId;
        tr.DesPackId = trCfg.DesLbId;
        tr.RegionLbId = trCfg.AreaId;
        tr.index = partId;
        tr.Count = 1;
        return tr;
    }

    public static Friend CreateFriend(int id , long createTime)
    {
        // Friend ids are rows of friend table 1, so an id above that table's row count is rejected
        // before the lookup.
        if (id > GameConfig.Friend_Num(1))
        {
            Debug.LogError("FriendIndex error");
            return null;
        }
        cfg_Friend fdCfg = GameConfig.Friend(1, id);
        cfg_Time stayHomeCfg = GameConfig.Time(1, 1);
        if (fdCfg == null || stayHomeCfg == null)
        {
            Debug.LogErrorFormat("Create config NULL");
            return null;
        }
        // The stay-home span is drawn in minutes from time config row 1 and converted by
        // TimeUtil.MinToMs, so ComeBackTime is createTime plus that span.
        int stayHomeTime = RandomUtil.RandomInt(stayHomeCfg.FriendStayHomeMin, stayHomeCfg.FriendStayHomeMax);
        Friend fd = new Friend();
        fd.FriendId = id;
        fd.money.Count = 0;
        fd.ticket.Count = 0;
        fd.ComeBackTime = createTime + TimeUtil.MinToMs(stayHomeTime);
        
        return fd;
    }

    public static Voice CreateVoice(int index ,int id)
    {
        Voice vic = new Voice();
        vic.id = id;
        vic.index = index;
        return vic;
    }

    public static Dairy CreateDairy( int index ,int id)
    {
        Dairy dry = new Dairy();
        dry.id = id;
        dry.index = index;
        // Looks up the description in diary table 1 by id; on a missing row this returns null,
        // which Repository.AddDairy logs and ignores.
        var DryCfg = GameConfig.Dairy(1, id);
        if (DryCfg == null)
        {
            Debug.LogErrorFormat("Dairy cfg null'");
            return null;
        }
        dry.DesLb = DryCfg.DesLbId;
        return dry;
    }

    public static List<Postcard> CreatePostcard(Package package , ref eSDireciton sLvDir)
    {
        // Returns null if any valid slot's gid has no goods config, and an empty list if no slot
        // is valid; in both cases sLvDir keeps the caller's value.
        List<Postcard> result = new List<Postcard>();
        List<cfg_Goods> goodsCfgList = new List<cfg_Goods>();//表格包进来用的
        for (int goodsIndex = 0; goodsIndex < package.GoodsList.Count; goodsIndex++)
        {
            if (!package.GoodsList[goodsIndex].Valid()) continue;
            var goodCfg = GoodsUtil.GetGoodsCfg(package.GoodsList[goodsIndex].mGid);
            if (goodCfg == null)
            {
                Debug.LogErrorFormat("goodCfg Error {0}",package.GoodsList[goodsIndex].mGid);
                return null;
            }
            goodsCfgList.Add(goodCfg);
        }
        if (goodsCfgList.Count == 0)
        {
            return result;
        }
        //1. 算方位好感
        int[] DirPropList = new int[4];
        // Each config's Direction holds four weights; their sums form the list passed to
        // RandomArray, and the returned position is cast to eDirection, so the column order must
        // match that enum.
        for (int goodsIndex = 0; goodsIndex < goodsCfgList.Count; ++goodsIndex)
        {
            for (int i = 0; i < 4; i++)
            {
                DirPropList[i] += goodsCfgList[goodsIndex].Direction[i];
            }
        }
        eDirection eDir = (eDirection)RandomUtil.RandomArray(DirPropList.ToList());
        //2. 算小方位概率
        eSDireciton sDir = RandomEsDir(goodsCfgList, eDir);
        sLvDir = sDir;

        //3. 算这个组合下卡牌数量
        int[] CardNumProp = new int[6];
        // CardNumProp has six slots; a drawn position p gives 5 - p cards, so slot 0 weights five
        // cards and slot 5 weights none, in which case the result stays empty.
        for (int goodsIndex = 0; goodsIndex < goodsCfgList.Count; ++goodsIndex)
        {
            for (int i = 0; i < 6; i++)
            {
                CardNumProp[i] += goodsCfgList[goodsIndex].CradNumProp[i];
            }
        }
        int CardNum = 5 - RandomUtil.RandomArray(CardNumProp.ToList());
        //4. 每张卡片分配title
        
        for (int postcardIndex = 0; postcardIndex < CardNum; postcardIndex++)
        {
            Postcard pos = new Postcard();
            pos.eDir = eDir;
            pos.esDir = sDir;
            //title
            int[] cardLProp = new int[5];
            // Title weights are summed anew for each card; position i of this array becomes
            // CardLLv value i through the cast below.
            for (int idx = 0; idx < goodsCfgList.Count; ++idx)
            {
                cardLProp[0] += goodsCfgList[idx].LRprop;
                cardLProp[1] += goodsCfgList[idx].LTR_DishProp;
                cardLProp[2] += goodsCfgList[idx].LTR_TentProp;
                cardLProp[3] += goodsCfgList[idx].LTR_AdvenProp;
                cardLProp[4] += goodsCfgList[idx].LTR_NormalProp;
            }
            CardLLv cLv = (CardLLv)RandomUtil.RandomArray(cardLProp.ToList());
            pos.cardLv = cLv;
            if (GoodsUtil.IsTRCard(cLv))
            {
                int[] advenProps = new int[5];
                int[] tentProps = new int[5];
                int[] dishProps = new int[5];
                for (int i = 0; i < goodsCfgList.Count; ++i)
                {
                    for (int k = 0; k < 5; ++k)
                    {
                        // Each config's five background weights are read in reverse, so config
                        // column 4 weights position 0; with the +1 below, that column gives
                        // BgIndex 1 and column 0 gives BgIndex 5.
                        advenProps[k] += goodsCfgList[i].AdventrueProps[4 - k];
                        tentProps[k] += goodsCfgList[i].TentProps[4 - k];
                        dishProps[k] += goodsCfgList[i].DishProps[4 - k];
                    }
                }
                int bgIndex = 0;
                // A TR level other than adventure or dish falls through to the tent weights.
                if(cLv ==CardLLv.L_TR_Adven)
                {
                    bgIndex = RandomUtil.RandomArray(advenProps.ToList());
                }
                else if(cLv == CardLLv.L_TR_Dish)
                {
                    bgIndex = RandomUtil.RandomArray(dishProps.ToList());
                }
                else
                {
                    bgIndex = RandomUtil.RandomArray(tentProps.ToList());
                }
                pos.BgIndex = bgIndex + 1;
                result.Add(pos);
            }
            else if (cLv == CardLLv.L_R_Card)
            {
                int[] cardSLProp = new int[3];
                for (int j = 0; j< goodsCfgList.Count;++j)
                {
                    cardSLProp[0] += goodsCfgList[j].SRcardProps[0];
                    cardSLProp[1] += goodsCfgList[j].SRcardProps[1];
                    cardSLProp[2] += goodsCfgList[j].SRcardProps[2];
                }
                // The drawn position 0 to 2 is offset from S_SSR_Card, so the three SRcardProps
                // columns weight the three CardSLv values starting there.
                pos.SCardType = (CardSLv)(RandomUtil.RandomArray(cardSLProp.ToList()) + (int)CardSLv.S_SSR_Card);
                int size = GameConfig.postcard_Num((int)pos.SCardType) ;
                // The background is drawn from 1 to the number of rows in the postcard table for
                // that sub-level.
                pos.BgIndex = RandomUtil.RandomInt(1, size);
                result.Add(pos);
            }
            else
            {
                int[] cardSLProp = new int[4];
                //按照组合做一下常规特殊的权值 ③：
                for (int j = 0; j < goodsCfgList.Count; ++j)
                {
                    for (int k = 0; k < goodsCfgList[j].SNormalProps.Count(); k++)//看这个配置的 nomarl（n个）
                    {
                        // Each config adds its SNormalProps entries into the slot with the same
                        // position.
                        cardSLProp[k] += goodsCfgList[j].SNormalProps[k];
                    }
                }

                // Normal cards get one of four sub-levels counted from S_A_Card; their BgIndex
                // stays 0 here and is set in CreatePostCardId.
                pos.SCardType = (CardSLv)(RandomUtil.RandomArray(cardSLProp.ToList()) + (int)CardSLv.S_A_Card);
                result.Add(pos);
                continue;
            }
        }

        // Goods slots 2 and 3 are read here, so the package must hold at least four slots.
        CreatePostCardId(ref result, goodsCfgList, package.GoodsList[2].mGid, package.GoodsList[3].mGid);
        return result;
    }

    /// <summary>
    /// 分级放置
    /// </summary>
    /// <param name="posList"></param>
    /// <param name="goodsList"></param>
    private static void CreatePostCardId(ref List<Postcard> posList, List<cfg_Goods> goodsList, int tools1ID,int tool2ID)
    {
        //是否下雨前排除A 和 非普通卡
        //普通卡
        for (int i = 0; i < posList.Count; i++)
        {
            //随机背景
            if (posList[i].cardLv == CardLLv.L_R_Card)
            {
                // R cards only get a background from 1 to the row count of their sub-level table
                // and skip rain, friend and role; every other card goes through the branch below.
                int size = GameConfig.postcard_Num((int)posList[i].SCardType);
                posList[i].BgIndex = RandomUtil.RandomInt(1, size);
            }
            else
            {
                if(posList[i].cardLv == CardLLv.L_Normal)
                {
                    // For B and D sub-levels only rows whose eSDireciton column equals the card's
                    // sub-region enum value plus one are candidates; A and C sub-levels take any
                    // row.
                    int size = GameConfig.postcard_Num((int)posList[i].SCardType);
                    if (posList[i].SCardType == CardSLv.S_B_Card || posList[i].SCardType == CardSLv.S_D_Card )
                    {
                        List<int> cardList = new List<int>();
                        for (int j = 1; j <= size; j++)
                        {
                            var cfgRow = GameConfig.postcard((int)posList[i].SCardType, j);
                            if (cfgRow.eSDireciton == (int)posList[i].esDir + 1)
                            {
                                cardList.Add(j);
                            }
                        }
                        // A card with no matching row keeps BgIndex 0 and skips rain, friend and
                        // role.
                        if (cardList.Count == 0)
                        {
                            Debug.LogErrorFormat("can't find card type = {0} dir = {1}'"
                                ,posList[i].SCardType,posList[i].esDir);
                            continue;
                        }
                        // Picks a position from 0 to Count-1 in the candidate list and stores the
                        // row number found there.
                        int rnd = RandomUtil.RandomInt(0, cardList.Count-1);
                        if (cardList.Count == 0)
                        {
                            Debug.Log("can't find card");
                            continue;
                        }
                        posList[i].BgIndex = cardList[rnd];
                        //若是 梅花卡 再计算一个雪花图片
                        if (posList[i].SCardType == CardSLv.S_D_Card)
                        {
                            // D cards also pick an image id from the row's Layer1ImageId list and,
                            // when present and non-empty, from the Layer2 and Layer3 lists; Layer1
                            // is indexed without a check, so D rows need at least one entry there.
                            var dCfg = GameConfig.postcard((int)posList[i].SCardType, posList[i].BgIndex);
                            int layer1ImageId = RandomUtil.RandomInt(0, dCfg.Layer1ImageId.Count() - 1);
                            posList[i].CdCardSIndex = dCfg.Layer1ImageId[layer1ImageId];
                            if (dCfg.Layer2ImageId.Count() > 0)
                            {
                                int layer2ImageId = RandomUtil.RandomInt(0, dCfg.Layer2ImageId.Count() - 1);
                                posList[i].Layer2Index = dCfg.Layer2ImageId[layer2ImageId];
                            }
                            if (dCfg.Layer3ImageId!= null && dCfg.Layer3ImageId.Count() > 0)
                            {
                                int layer3ImageId = RandomUtil.RandomInt(0, dCfg.Layer3ImageId.Count() - 1);
                                posList[i].Layer3Index = dCfg.Layer3ImageId[layer3ImageId];
                            }
                        }
                        
                    }
                    else
                    {
                        // Other normal sub-levels draw any row from 1 to the table's row count.
                        posList[i].BgIndex = RandomUtil.RandomInt(1, size);

                    }
                }
                //checking rain
                if (GoodsUtil.CanRain(posList[i].cardLv, posList[i].SCardType))
                {
                    posList[i].bRain = RandombRainImage(goodsList, posList[i].SCardType, posList[i].BgIndex);
                    if (posList[i].bRain)
                    {
                        Debug.Log("下雨啦");
                    }
                }
                //friend
                if (GoodsUtil.CanHaveFriend(posList[i].cardLv))
                {
                    // TR cards never set SCardType, so it holds default(CardSLv), which
                    // RandomFriend rejects and answers with no friend.
                    RandomFriend(posList[i].SCardType, posList[i].bRain, posList[i].BgIndex, goodsList, ref posList[i].FriendId, ref posList[i].FriendImageId,ref posList[i].FriendImagePositionIndex);
                }
                int index = 0;
                cfg_postcard cfg = null;
                if (GoodsUtil.IsTRCard(posList[i].cardLv))
                {
                    // Role images come from the postcard table of the sub-level, or for TR cards
                    // from table 7 plus the CardLLv value, at the card's BgIndex.
                    index = 7 + (int)posList[i].cardLv ;
                    cfg = GameConfig.postcard(index, posList[i].BgIndex);
                }
                else
                {
                    cfg = GameConfig.postcard((int)posList[i].SCardType, posList[i].BgIndex);
                }
                //role
                RandomRole(cfg, posList[i].bRain, ref posList[i].RoleImageId,ref posList[i].RoleImagePositionIndex);
            }

        }
    }

    private static void RandomRole(cfg_postcard posCfg, bool bRain ,ref int playerImageId ,ref int playerPositionId)
    {
        // Picks a role image from the rain or dry list of the card's config row and a position
        // from 1 to PlayerPsCount. When the chosen list is missing or empty the position is left
        // unchanged, and in rain the image id is reset to 0.
        if (bRain) {
            if (posCfg.RainPlayerTx != null && posCfg.RainPlayerTx.Count() > 0)
            {
                int ranIndex = RandomUtil.RandomInt(0, posCfg.RainPlayerTx.Count() - 1);
                playerImageId = posCfg.RainPlayerTx[ranIndex];
                playerPositionId = RandomUtil.RandomInt(1, posCfg.PlayerPsCount);
            }
            else
            {
                Debug.LogError("LogicError");
                playerImageId = 0;
            }
        }
        else
        {
            if (posCfg.NoRainPlayerTx != null && posCfg.NoRainPlayerTx.Count() > 0)
            {
                int ranIndex = RandomUtil.RandomInt(0, posCfg.NoRainPlayerTx.Count() - 1);
                playerImageId = posCfg.NoRainPlayerTx[ranIndex];
                playerPositionId = RandomUtil.RandomInt(1, posCfg.PlayerPsCount);
            }
        }
    }

    /// <summary>
    /// 计算好感度卡阿牌
    /// </summary>
    /// <param name="sLv"></param>
    /// <param name="bRain"></param>
    /// <param name="cfgList"></param>
    private static void RandomFriend(CardSLv sLv ,bool bRain, int bgIndex ,List<cfg_Goods> cfgList,ref int FriendId, ref int FriendImageId, ref int FriendImagePositionIndex)
    {
        // Only the A to D sub-levels can hold a friend; default(CardSLv) is rejected too, which
        // covers cards whose sub-level was never set.
        if (!GoodsUtil.IsNormalCard(sLv) || sLv == default(CardSLv))
        {
            FriendId = 0;
            FriendImageId = 0;
            return;
        }
        int friendProp = 0;
        int[] friendIndexProp = new int[5];
        // Up to five FriendProps columns per config are summed, each scaled by 100, and configs
        // with shorter arrays add only the columns they have.
        for (int i = 0; i < cfgList.Count; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (cfgList[i].FriendProps.Count() > j)
                {
                    friendIndexProp[j] += 100 * cfgList[i].FriendProps[j];
                }
            }
            friendProp += cfgList[i].FriendProp;
        }
        // friendProp, the sum of every goods' FriendProp, is compared with a roll from
        // RandomInt(0, 100): with a sum of 30, a roll of 45 gives no friend and a roll of 20
        // continues.
        int ranPropFd = RandomUtil.RandomInt(0, 100);
        if (ranPropFd > friendProp)
        {
            FriendId = 0;
            FriendImageId = 0;
            return;
        }
        // The drawn position plus one gives ranIndex 1 to 5. Values 1 to 3 become friends 1 to 3
        // with images from the rain or dry lists, 4 becomes FriendId 6 and 5 becomes FriendId 5,
        // both taken from lists used in any weather.
        int ranIndex = RandomUtil.RandomArray(friendIndexProp.ToList()) +1;
        var cfg = GameConfig.postcard((int)sLv, bgIndex);
        if (bRain )
        {
            if(ranIndex == 1)
            {
                FriendId = 1;
                int ranImageIndex = RandomUtil.RandomInt(0, cfg.RainFriend1Tx.Count()-1);
                FriendImageId = cfg.RainFriend1Tx[ranImageIndex];
                return;
            }
            else if(ranIndex == 2)
            {
                FriendId = 2;
                int ranImageIndex = RandomUtil.RandomInt(0, cfg.RainFriend2Tx.Count() - 1);
                FriendImageId = cfg.RainFriend2Tx[ranImageIndex];
                return;
            }
            else if (ranIndex == 3)
            {
                FriendId = 3;
                int ranImageIndex = RandomUtil.RandomInt(0, cfg.RainFriend3Tx.Count() - 1);
                FriendImageId = cfg.RainFriend3Tx[ranImageIndex];
                // Friend 3 also draws a position from 0 to ButtflyPsCount-1; unlike role
                // positions, these start at 0.
                FriendImagePositionIndex = RandomUtil.RandomInt(0, cfg.ButtflyPsCount-1);
                return;
            }
        }
        else
        {
            if (ranIndex == 1)
            {
                FriendId = 1;
                int ranImageIndex = RandomUtil.RandomInt(0, cfg.NoRainFd1Tx.Count() - 1);
                FriendImageId = cfg.NoRainFd1Tx[ranImageIndex];
                return;
            }
            else if (ranIndex == 2)
            {
                FriendId = 2;
                int ranImageIndex = RandomUtil.RandomInt(0, cfg.NoRainFd2Tx.Count() - 1);
                FriendImageId = cfg.NoRainFd2Tx[ranImageIndex];
                return;
            }
            else if (ranIndex == 3)
            {
                FriendId = 3;
                int ranImageIndex = RandomUtil.RandomInt(0, cfg.NoRainFd3Tx.Count() - 1);
                FriendImageId = cfg.NoRainFd3Tx[ranImageIndex];
                FriendImagePositionIndex = RandomUtil.RandomInt(0, cfg.ButtflyPsCount-1);
                return;
            }
        }
        if (ranIndex == 4)
        {
            FriendId = 6;
            FriendImageId = cfg.Friend6Tx[RandomUtil.RandomInt(0, cfg.Friend6Tx.Count() - 1)];
           
        }
        if (ranIndex == 5)
        {
            FriendId = 5;
            FriendImageId = cfg.Friend5Tx[RandomUtil.RandomInt(0, cfg.Friend5Tx.Count() - 1)];
         
        }
        if(ranIndex == 3)
        {
            FriendImagePositionIndex = RandomUtil.RandomInt(0, cfg.ButtflyPsCount-1);
        }
        if (ranIndex == 5)
        {
            // FriendId 5 positions range from 0 to XiShuaiPsCount-1, while FriendId 6 leaves the
            // position unchanged.
            FriendImagePositionIndex = RandomUtil.RandomInt(0, cfg.XiShuaiPsCount - 1);
        }
    }

    /// <summary>
    /// 计算小方位，就是每个方位对应的“有的”八个图片，通过选中的大方位和物品类型，计算出小方位
    /// </summary>
    /// <param name="goodsCfg"></param>
    /// <param name="eDir"></param>
    /// <returns></returns>
    private static eSDireciton RandomEsDir(List<cfg_Goods> goodsCfg, eDirection eDir)
    {
        // Candidates come from GetEsDirectionByDir, and mDirection is read by position, so column
        // i weights the i-th candidate. For East, column 0 weights DongBei and column 2 weights
        // HuaDong; North reads four columns where the other directions read three.
        List<eSDireciton> sEsDirList = GoodsUtil.GetEsDirectionByDir(eDir);
        List<int> esDirPropList = new List<int>();
        for (int esDirIndex = 0; esDirIndex < sEsDirList.Count; esDirIndex++)
        {
            esDirPropList.Add(0);
        }
        for (int goodsPropIndex = 0; goodsPropIndex < goodsCfg.Count; goodsPropIndex++)
        {
            for (int dirPropIndex = 0; dirPropIndex < sEsDirList.Count; ++dirPropIndex)
            {
                esDirPropList[dirPropIndex] += goodsCfg[goodsPropIndex].mDirection[dirPropIndex];
            }
        }
        int result = RandomUtil.RandomArray(esDirPropList);
        return sEsDirList[result];
    }

    private static bool RandombRainImage(List<cfg_Goods> goodsCfg, CardSLv cardSlv, int CardBgindex)
    {
        //读Goods 配置表的下雨参数
        int RainProp = 0;
        // The rain chance is the summed RainProp of all packed goods against a roll from
        // RandomInt(0, 100); a sum of 40 rains on rolls 0 to 39.
        for (int gIndex = 0; gIndex < goodsCfg.Count; ++gIndex)
        {
            RainProp += goodsCfg[gIndex].RainProp;
        }
        return RandomUtil.RandomInt(0, 100) < RainProp;

    }

}
public static class GoodsUtil
{
    public static void GetCfgIndex(int gid, ref int index ,ref int id)
    {
        // The gid's type is the gid divided by GoodIndexLp, and the row id is what remains: gid
        // 300012 gives type 3 and id 12. Amulet, food and tools use the type number as table
        // index, treasure and specialty use table 1, and any other type leaves index as the caller
        // passed it.
        GoodsType gType = IGoods.GetTypeByGid(gid);
        id = gid - (int)gType * IGoods.GoodIndexLp;
        if (gType == GoodsType.Gs_Amulet || gType == GoodsType.Gs_Food || gType == GoodsType.Gs_Tools)
        {
            index = (int)gType;
        }
        else if(gType == GoodsType.Gs_Treasure || gType == GoodsType.Gs_Specialty)
        {
            index = 1;
        }
        
    }

    public static cfg_Goods GetGoodsCfg(int gid)
    {
        int index = 0;
        int id = 0;
        GetCfgIndex(gid, ref index, ref id);
        return GameConfig.Goods(index, id);
    }

    public static cfg_specialty GetSpeCfg(int gid)
    {
        // Splits the gid the same way as GetCfgIndex, with the table index fixed at 1.
        int index = 1;
        int id = 0;
        GoodsType gType = IGoods.GetTypeByGid(gid);
        id = gid - (int)gType * IGoods.GoodIndexLp;
        return GameConfig.specialty(index, id);
    }

    public static cfg_Treasure GetTreasureCfg(int gid)
    {
        int index = 1;
        int id = 0;
        GoodsType gType = IGoods.GetTypeByGid(gid);
        id = gid - (int)gType * IGoods.GoodIndexLp;
        return GameConfig.Treasure(index, id);
    }

    public static string GetGoodsSpName(int gid)
    {
        // Builds a sprite name from a type prefix and the full gid; types outside the five listed
        // give null.
        string texture = null ;
        GoodsType type = IGoods.GetTypeByGid(gid);
        switch (type)
        {
            case GoodsType.Gs_Amulet:
                texture = "Amulet_" + gid;
                break;
            case GoodsType.Gs_Food:
                texture = "Food_" + gid;
                break;
            case GoodsType.Gs_Specialty:
                texture = "Specialty_" +gid;
                break;
            case GoodsType.Gs_Treasure:
                texture = "Treasure_" + gid;
                break;
            case GoodsType.Gs_Tools:
                texture = "Tools_" + gid;
                break;
            default:
                break;
        }
        return texture;
    }
    //分离方法
    public static IGoods SeparateGoods(IGoods goods , int count)
    {
        // Splits count units off into a memberwise copy: a stack of 3 separated by 1 leaves 2 in
        // the original and 1 in the copy, and an emptied original is marked invalid. A null or too
        // small stack logs an error and returns null. MemberwiseClone copies shallowly, so both
        // objects share any reference fields.
        if (goods == null || goods.Count < count)
        {
            Debug.LogErrorFormat("{0} Count is Not enough!", goods == null ? GoodsType.Gs_None : goods.mType);
            return null;
        }
        var separateGd = (IGoods)goods.Clone();
        goods.Count = goods.Count - count;
        separateGd.Count = count;
        if (goods.Count == 0)
        {
            goods.SetInValid();
        }
        return separateGd;
    }

    public static bool CheckIsGoods(this GoodsType gsType)
    {
        // Only amulet, food and tools count as plain goods kept in GoodsList; Repository keeps
        // specialties and treasures in their own lists.
        if (gsType == GoodsType.Gs_Amulet || gsType == GoodsType.Gs_Food || gsType == GoodsType.Gs_Tools)
        {
            return true;
        }
        return false;
    }

    public static List<int> GetSpeacGidByEsDir(eSDireciton esDir,ref List<int> GidList , ref List<int> PropList)
    {

        // Appends to the caller's lists without clearing them: each specialty row whose Direction
        // matches the sub-region or is 0 adds its gid and gain weight at the same position. The
        // returned list is GidList itself.
        for (int i = 1; i <= GameConfig.specialty_Num(1); i++)
        {
            var cfg = GameConfig.specialty(1, i);
            if (cfg.Direction == (int)esDir || cfg.Direction == 0)
            {
                GidList.Add(cfg.Gid);
                PropList.Add(cfg.GainProp);
            }
        }
        return GidList;
    }

    public static List<eSDireciton> GetEsDirectionByDir(eDirection Dir)
    {
        List<eSDireciton> result = new List<eSDireciton>();
        // Maps a main direction to its candidate sub-regions; HuaZhong appears under all four, and
        // this order is what RandomEsDir matches the mDirection columns against. Any other value
        // gives an empty list.
        switch (Dir)
        {
            case eDirection.East:
                result.Add(eSDireciton.DongBei);
                result.Add(eSDireciton.HuaZhong);
                result.Add(eSDireciton.HuaDong);
                break;
            case eDirection.West:
                result.Add(eSDireciton.XiBei);
                result.Add(eSDireciton.XiNan);
                result.Add(eSDireciton.HuaZhong);
                break;
            case eDirection.North:
                result.Add(eSDireciton.HuaBei);
                result.Add(eSDireciton.DongBei);
                result.Add(eSDireciton.XiBei);
                result.Add(eSDireciton.HuaZhong);
                break;
            case eDirection.South:
                result.Add(eSDireciton.HuaNan);
                result.Add(eSDireciton.XiNan);
                result.Add(eSDireciton.HuaZhong);
                break;
            default:
                break;
        }
        return result;
    }

    //计算卡牌背景图片的中断
    public static int GetTRCardCfgIndex(CardLLv cardLv)
    {
        // Maps the three TR levels to postcard tables 9, 8 and 7; any other level gives 0.
        if (!IsTRCard(cardLv)) {
            return 0;
        }
        int cfgIndex = 0;
        switch (cardLv) {
            case CardLLv.L_TR_Adven:
                cfgIndex = 9;
                break;
            case CardLLv.L_TR_Dish:
                cfgIndex = 8;
                break;
            case CardLLv.L_TR_Tent:
                cfgIndex = 7;
                break;
            default:
                break;
        }
        return cfgIndex;
    }

    public static bool IsTRCard(CardLLv cd)
    {     
        return cd == CardLLv.L_TR_Adven || cd == CardLLv.L_TR_Dish || cd == CardLLv.L_TR_Tent ;
    }

    public static bool IsNormalCard(CardSLv slv)
    {
        return slv == CardSLv.S_A_Card || slv == CardSLv.S_B_Card || slv == CardSLv.S_C_Card || slv == CardSLv.S_D_Card;
    }

    public static bool CanHaveFriend(CardLLv cardLv)
    {
        if (cardLv == CardLLv.L_R_Card)
        {
            return false;
        }
        return true;
    }

    public static bool CanRain(CardLLv cardLv, CardSLv cardsLv)
    {
        // Rain needs a card of normal level whose sub-level is not A.
        if (cardLv == CardLLv.L_R_Card || IsTRCard(cardLv) || cardsLv == CardSLv.S_A_Card)
        {
            return false;
        }
        return true;
    }

    static bool OnLerp(int num, int min, int max)
    {
        return num >= min && num <= max ? true : false;
    }

    #region FillPackage
    public static void FillPackage()
    {
        // Slot order is fixed: 0 food, 1 amulet, 2 and 3 tools. bLock is cleared first, so it is
        // cleared even when an early return below leaves slots empty.
        Singleton<PlayerData>.Instance.package.bLock = false;
        //填充包里面的格子
        if (!Singleton<PlayerData>.Instance.package.HaveFood())
        {
            var foodList = Singleton<PlayerData>.Instance.table.GetValidGoodsListByType(GoodsType.Gs_Food);
            if (foodList.Count == 0)
            {
                // With no food on the table the method stops here, so the amulet and tool slots
                // are not filled either.
                return;
            }
            else
            {
                // One unit is split off a random food stack, and the table keeps the rest.
                int rd = RandomUtil.RandomInt(0, foodList.Count - 1);
                Singleton<PlayerData>.Instance.package.GoodsList[0] = (Goods)GoodsUtil.SeparateGoods(foodList[rd], 1);
            }
        }
        if (!Singleton<PlayerData>.Instance.package.GoodsList[1].Valid())
        {
            var amuletList = Singleton<PlayerData>.Instance.table.GetValidGoodsListByType(GoodsType.Gs_Amulet);
            if (amuletList.Count != 0)
            {
                int rd = RandomUtil.RandomInt(0, amuletList.Count - 1);
                // A permanent amulet moves whole: the package gets a copy and the table entry is
                // invalidated. Otherwise one unit is split off.
                if (amuletList[rd].bPermanent)
                {
                    var copyA = (Goods)amuletList[rd].Clone();
                    amuletList[rd].SetInValid();
                    Singleton<PlayerData>.Instance.package.GoodsList[1] = copyA;
                }
                else
                {
                    Singleton<PlayerData>.Instance.package.GoodsList[1] = (Goods)GoodsUtil.SeparateGoods(amuletList[rd], 1);
                }
            }
            
        }

        for (int i = 0; i < 2; i++)
        {
            if (!Singleton<PlayerData>.Instance.package.GoodsList[2 + i].Valid())
            {
                // The table is queried again on each pass because the previous pass may have
                // invalidated an entry. Only a permanent tool fills the slot, so a non-permanent
                // pick leaves it empty, and a table with no tools ends the method.
                var toolsList = Singleton<PlayerData>.Instance.table.GetValidGoodsListByType(GoodsType.Gs_Tools);
                if (toolsList.Count == 0)
                {
                    return;
                }
                else
                {
                    int rd = RandomUtil.RandomInt(0, toolsList.Count - 1);
                   
                    if (toolsList[rd].bPermanent)
                    {
                        var copyGoods = (Goods)toolsList[rd].Clone();
                        toolsList[rd].SetInValid();
                        Singleton<PlayerData>.Instance.package.GoodsList[2 + i] = copyGoods;
                    }
                }
            }
        }

    }
#endregion 
}
