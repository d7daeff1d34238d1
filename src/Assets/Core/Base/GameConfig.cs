/// <summary>
/// Gives typed, per-table access to configuration records held by ConfigManager. Each table type
/// cfg_X gets the same trio: X(index, key) fetches one record and casts it to cfg_X, X_Index_Num()
/// asks for the table's record count, and X_Num(index) asks for the number of records under one
/// index. A few tables add parameterless shortcuts that pin the index, and for records also the
/// key, to 1. ConfigManager chooses the table from the typeof(cfg_X) argument alone, so each
/// wrapper must pass its own table type.
/// </summary>
public class GameConfig
{
	/// <summary>
	/// Passes index and key through unchanged; the explicit cast throws InvalidCastException if
	/// ConfigManager hands back an object that is not a cfg_Ads.
	/// </summary>
	public static cfg_Ads Ads(int index, int key)
	{
		return (cfg_Ads)ConfigManager.GetRecordByIndex(typeof(cfg_Ads), index, key); 
	}
	 /// <summary>
	 /// Takes no index, so the count covers the cfg_Ads table as a whole rather than any single
	 /// index.
	 /// </summary>
	 public static int Ads_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Ads));
	}
	 /// <summary>
	 /// Narrows the count to the given index, unlike Ads_Index_Num, which reports for the whole
	 /// table.
	 /// </summary>
	 public static int Ads_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Ads),index);
	}
	/// <summary>
	/// No range check happens in these wrappers; what an unknown index or key returns or throws is
	/// decided entirely by ConfigManager.GetRecordByIndex.
	/// </summary>
	public static cfg_Comments Comments(int index, int key)
	{
		return (cfg_Comments)ConfigManager.GetRecordByIndex(typeof(cfg_Comments), index, key); 
	}
	 public static int Comments_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Comments));
	}
	 public static int Comments_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Comments),index);
	}
	/// <summary>
	/// This two-argument form is the one the parameterless Common() forwards to.
	/// </summary>
	public static cfg_Common Common(int index, int key)
	{
		return (cfg_Common)ConfigManager.GetRecordByIndex(typeof(cfg_Common), index, key); 
	}
	/// <summary>
	/// Always reads the record at index 1, key 1; any other cfg_Common record needs the
	/// two-argument overload.
	/// </summary>
	public static cfg_Common Common()
	{
		return Common(1, 1);
	}
	 public static int Common_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Common));
	}
	 public static int Common_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Common),index);
	}
	public static cfg_Dairy Dairy(int index, int key)
	{
		return (cfg_Dairy)ConfigManager.GetRecordByIndex(typeof(cfg_Dairy), index, key); 
	}
	 public static int Dairy_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Dairy));
	}
	 public static int Dairy_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Dairy),index);
	}
	public static cfg_Friend Friend(int index, int key)
	{
		return (cfg_Friend)ConfigManager.GetRecordByIndex(typeof(cfg_Friend), index, key); 
	}
	 public static int Friend_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Friend));
	}
	 public static int Friend_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Friend),index);
	}
	 /// <summary>
	 /// Always counts under index 1; counts for any other index need Friend_Num(index).
	 /// </summary>
	 public static int Friend_Num()
	{
		return Friend_Num(1);
	}
	public static cfg_GamePlayTips GamePlayTips(int index, int key)
	{
		return (cfg_GamePlayTips)ConfigManager.GetRecordByIndex(typeof(cfg_GamePlayTips), index, key); 
	}
	 public static int GamePlayTips_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_GamePlayTips));
	}
	 public static int GamePlayTips_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_GamePlayTips),index);
	}
	/// <summary>
	/// The index passed here is the same one Goods_Num takes, so Goods_Num(index) gives how many
	/// records exist under the index this lookup reads from.
	/// </summary>
	public static cfg_Goods Goods(int index, int key)
	{
		return (cfg_Goods)ConfigManager.GetRecordByIndex(typeof(cfg_Goods), index, key); 
	}
	 public static int Goods_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Goods));
	}
	 public static int Goods_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Goods),index);
	}
	public static cfg_LanguageLabel LanguageLabel(int index, int key)
	{
		return (cfg_LanguageLabel)ConfigManager.GetRecordByIndex(typeof(cfg_LanguageLabel), index, key); 
	}
	 public static int LanguageLabel_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_LanguageLabel));
	}
	 public static int LanguageLabel_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_LanguageLabel),index);
	}
	public static cfg_Lotto Lotto(int index, int key)
	{
		return (cfg_Lotto)ConfigManager.GetRecordByIndex(typeof(cfg_Lotto), index, key); 
	}
	 public static int Lotto_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Lotto));
	}
	 public static int Lotto_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Lotto),index);
	}
	public static cfg_Mail Mail(int index, int key)
	{
		return (cfg_Mail)ConfigManager.GetRecordByIndex(typeof(cfg_Mail), index, key); 
	}
	 public static int Mail_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Mail));
	}
	 public static int Mail_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Mail),index);
	}
	/// <summary>
	/// Returns whatever ConfigManager stores for cfg_ModeState at that index and key, cast without
	/// further checks.
	/// </summary>
	public static cfg_ModeState ModeState(int index, int key)
	{
		return (cfg_ModeState)ConfigManager.GetRecordByIndex(typeof(cfg_ModeState), index, key); 
	}
	 public static int ModeState_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_ModeState));
	}
	 public static int ModeState_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_ModeState),index);
	}
	/// <summary>
	/// Like the other record lookups, the result type comes only from the cast; asking with
	/// typeof(cfg_Pay) is what selects the pay table.
	/// </summary>
	public static cfg_Pay Pay(int index, int key)
	{
		return (cfg_Pay)ConfigManager.GetRecordByIndex(typeof(cfg_Pay), index, key); 
	}
	 public static int Pay_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Pay));
	}
	 public static int Pay_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Pay),index);
	}
	public static cfg_postcard postcard(int index, int key)
	{
		return (cfg_postcard)ConfigManager.GetRecordByIndex(typeof(cfg_postcard), index, key); 
	}
	 public static int postcard_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_postcard));
	}
	 public static int postcard_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_postcard),index);
	}
	public static cfg_PostcardCommon PostcardCommon(int index, int key)
	{
		return (cfg_PostcardCommon)ConfigManager.GetRecordByIndex(typeof(cfg_PostcardCommon), index, key); 
	}
	 public static int PostcardCommon_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_PostcardCommon));
	}
	 public static int PostcardCommon_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_PostcardCommon),index);
	}
	public static cfg_Share Share(int index, int key)
	{
		return (cfg_Share)ConfigManager.GetRecordByIndex(typeof(cfg_Share), index, key); 
	}
	 public static int Share_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Share));
	}
	 public static int Share_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Share),index);
	}
	public static cfg_Shop Shop(int index, int key)
	{
		return (cfg_Shop)ConfigManager.GetRecordByIndex(typeof(cfg_Shop), index, key); 
	}
	 public static int Shop_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Shop));
	}
	 public static int Shop_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Shop),index);
	}
	public static cfg_specialty specialty(int index, int key)
	{
		return (cfg_specialty)ConfigManager.GetRecordByIndex(typeof(cfg_specialty), index, key); 
	}
	 public static int specialty_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_specialty));
	}
	 public static int specialty_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_specialty),index);
	}
	public static cfg_Time Time(int index, int key)
	{
		return (cfg_Time)ConfigManager.GetRecordByIndex(typeof(cfg_Time), index, key); 
	}
	/// <summary>
	/// Fixed to index 1 and key 1, the same position Common() uses, so it returns whichever
	/// cfg_Time record sits there.
	/// </summary>
	public static cfg_Time Time()
	{
		return Time(1, 1);
	}
	 public static int Time_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Time));
	}
	 public static int Time_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Time),index);
	}
	public static cfg_Title Title(int index, int key)
	{
		return (cfg_Title)ConfigManager.GetRecordByIndex(typeof(cfg_Title), index, key); 
	}
	 public static int Title_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Title));
	}
	 public static int Title_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Title),index);
	}
	 /// <summary>
	 /// Fixed to index 1, so it reports only that index's record count, not the table-wide figure
	 /// from Title_Index_Num.
	 /// </summary>
	 public static int Title_Num()
	{
		return Title_Num(1);
	}
	public static cfg_Treasure Treasure(int index, int key)
	{
		return (cfg_Treasure)ConfigManager.GetRecordByIndex(typeof(cfg_Treasure), index, key); 
	}
	 public static int Treasure_Index_Num()
	{
		return ConfigManager.GetRecordCount(typeof(cfg_Treasure));
	}
	 public static int Treasure_Num(int index)
	{
		return ConfigManager.GetRecordNum(typeof(cfg_Treasure),index);
	}
	 /// <summary>
	 /// Returns the same value as Treasure_Num(1); it does not add up counts across indexes.
	 /// </summary>
	 public static int Treasure_Num()
	{
		return Treasure_Num(1);
	}
}
