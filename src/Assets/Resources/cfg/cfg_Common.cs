using UnityEngine;

/// <summary>
/// 公共玩法类型
/// </summary>
public class cfg_Common
{

	/// <summary>
	/// id
	/// </summary>
	public readonly int id;
	/// <summary>
	/// 草达到个数可以出售
	/// </summary>
	public readonly int GrassCount;
	/// <summary>
	/// 幸运草概率,万分比
	/// </summary>
	public readonly float fLuckGrassProp;
	/// <summary>
	/// 朋友到访的间隔
	/// </summary>
	public readonly int FriendComeLerp;
	/// <summary>
	/// 朋友必中的概率
	/// </summary>
	public readonly float FriendComeProp;
	/// <summary>
	/// 邀请卷数量
	/// </summary>
	public readonly int TicketNum;
	/// <summary>
	/// 买草单价
	/// </summary>
	public readonly int GrassOnePrice;
	/// <summary>
	/// 灵音产出概率
	/// </summary>
	public readonly int VoiceProp;
	/// <summary>
	/// 奇想产出概率
	/// </summary>
	public readonly int DairyProp;
	/// <summary>
	/// 幸运草物品id
	/// </summary>
	public readonly int LuckGrassGid;
	/// <summary>
	/// 奇想产出概率(幸运时)
	/// </summary>
	public readonly int DairyLuckProp;
	/// <summary>
	/// 灵音产出概率(幸运时)
	/// </summary>
	public readonly int VoiceLuckProp;
	/// <summary>
	/// 盒子产生概率
	/// </summary>
	public readonly int[] LottleProp;
	/// <summary>
	/// 称号出现概率
	/// </summary>
	public readonly int TitleProp;
	/// <summary>
	/// 声音列表拥有个数
	/// </summary>
	public readonly int SoundCount;
	/// <summary>
	/// 稀有声音列表拥有个数
	/// </summary>
	public readonly int SoundRareCount;
	/// <summary>
	/// 旅行白天时长范围
	/// </summary>
	public readonly int DayTime;
	/// <summary>
	/// 旅行夜晚时长范围
	/// </summary>
	public readonly int NightTime;

}
