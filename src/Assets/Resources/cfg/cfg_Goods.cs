using UnityEngine;

/// <summary>
/// 商品配置表
/// </summary>
public class cfg_Goods
{

	/// <summary>
	/// 商品唯一id
	/// </summary>
	public readonly int id;
	/// <summary>
	/// 前端配置图片id
	/// </summary>
	public readonly string name;
	/// <summary>
	/// 对应物品的id
	/// </summary>
	public readonly int Gid;
	/// <summary>
	/// 对应物品的名字描述id
	/// </summary>
	public readonly int DesName;
	/// <summary>
	/// 商店物品描述
	/// </summary>
	public readonly int DesShop;
	/// <summary>
	/// 行囊界面描述
	/// </summary>
	public readonly int DesPack;
	/// <summary>
	/// 旅行时间系数最小值
	/// </summary>
	public readonly float TravelTimeFactorMin;
	/// <summary>
	/// 旅行时间系数最大值
	/// </summary>
	public readonly float TravelTimeFactorMax;
	/// <summary>
	/// 方向值,优先级高
	/// </summary>
	public readonly int[] Direction;
	/// <summary>
	/// 多个方向取值,历史遗留问题
	/// </summary>
	public readonly int[] mDirection;
	/// <summary>
	/// 每一个卡牌可用数量概率
	/// </summary>
	public readonly int[] CradNumProp;
	/// <summary>
	/// 进入旅行产生幻灯片概率
	/// </summary>
	public readonly int LRprop;
	/// <summary>
	/// 英雄归来菜肴概率
	/// </summary>
	public readonly int LTR_DishProp;
	/// <summary>
	/// 英雄归来帐篷概率
	/// </summary>
	public readonly int LTR_TentProp;
	/// <summary>
	/// 英雄归来探险工具概率
	/// </summary>
	public readonly int LTR_AdvenProp;
	/// <summary>
	/// 英雄归来,卡牌概率
	/// </summary>
	public readonly int LTR_NormalProp;
	/// <summary>
	/// 特殊卡牌掉落配置
	/// </summary>
	public readonly int[] SRcardProps;
	/// <summary>
	/// 普通卡牌掉落
	/// </summary>
	public readonly int[] SNormalProps;
	/// <summary>
	/// 卡牌掉落(朋友拜访)，商品/携带物品类
	/// </summary>
	public readonly int FriendProp;
	/// <summary>
	/// 朋友来访权重
	/// </summary>
	public readonly int[] FriendProps;
	/// <summary>
	/// 菜肴
	/// </summary>
	public readonly int[] DishProps;
	/// <summary>
	/// 帐篷
	/// </summary>
	public readonly int[] TentProps;
	/// <summary>
	/// 探险工具
	/// </summary>
	public readonly int[] AdventrueProps;
	/// <summary>
	/// 下雨概率
	/// </summary>
	public readonly int RainProp;
	/// <summary>
	/// 金币奖励(随机)，最小值
	/// </summary>
	public readonly int MoneyCountMin;
	/// <summary>
	/// 金币奖励(随机)，最大值
	/// </summary>
	public readonly int MoneyCountMax;
	/// <summary>
	/// 特别物品出现的时间间隔
	/// </summary>
	public readonly float SpeaciLerp;
	/// <summary>
	/// 特别物品出现的概率
	/// </summary>
	public readonly float SpeaciProp;
	/// <summary>
	/// 宝物出现概率
	/// </summary>
	public readonly float TreaProp;
	/// <summary>
	/// 奖励邀请卷数量最小值
	/// </summary>
	public readonly int TicketMin;
	/// <summary>
	/// 奖励邀请卷数量最大值
	/// </summary>
	public readonly int TicketMax;
	/// <summary>
	/// 灵音产生概率
	/// </summary>
	public readonly int VoiceGainProp;
	/// <summary>
	/// 灵音产生(幸运加成)
	/// </summary>
	public readonly int VoiceLuckProp;
	/// <summary>
	/// 奇想产生概率
	/// </summary>
	public readonly int DairyGainProp;
	/// <summary>
	/// 奇想概率(幸运加成)
	/// </summary>
	public readonly int DairyLuckProp;
	/// <summary>
	/// 是否可能会出现永久被抽走的商品,0-不可能，1-可能
	/// </summary>
	public readonly int permanent;

}
