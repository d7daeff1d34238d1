/// <summary>
/// Resolves item names and flags from a goods id. Id 0 marks an empty slot. The name label comes
/// from the goods, specialty or treasure config, depending on the type decoded from the id, and is
/// then read through LanguageModel. Any other type falls back to label 0. IsPermanent is false for
/// id 0 and for a goods config whose permanent field is 0.
/// </summary>
public class ItemModel
{
    public const int InvalidGID = 0;  

	//名字
	public static string GetItemNameByGid(int gid)
	{
		GoodsType type = IGoods.GetTypeByGid(gid);
		int nameLbId = 0;
		if(GoodsUtil.CheckIsGoods(type)){
			nameLbId = GoodsUtil.GetGoodsCfg(gid).DesName;
			
		}else if(type == GoodsType.Gs_Specialty){
			nameLbId = GoodsUtil.GetSpeCfg(gid).NameLbId;
		
		}else if(type == GoodsType.Gs_Treasure){
			nameLbId = GoodsUtil.GetTreasureCfg(gid).NameLbId;
		}
		
		return LanguageModel.GetLabel(nameLbId);

	}    
    
    public static bool IsValidGID(int gid)
    {
        return gid != InvalidGID;
    }

	//是否能永久回复
	public static bool IsPermanent(int gid)
	{
		if (!IsValidGID(gid))
		{
			return false;
		}

		cfg_Goods goods = GoodsUtil.GetGoodsCfg(gid);
		if (goods.permanent == 0)
		{
			return false;
		}		
		
		return true;
	}
}
