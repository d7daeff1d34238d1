using System;

[Serializable]
public class TimeData
{
	// 大状态区分里面外面
	public long LastBigStateStamp;

	public long AtHomeTimeStamp;

	// 在家状态改变时间
	public long AtHomeStateTime;
	/// <summary>
	/// 上一次结算游戏的时间
	/// </summary>
	public long LastTimeStamp;
	/// <summary>
	/// 菊花每次刷新时间
	/// </summary>
	public long LastGrassRefreshTime;
}
