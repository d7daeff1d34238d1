using UnityEngine;

/// <summary>
/// 广告
/// </summary>
public class cfg_Ads
{

	/// <summary>
	/// 广告id
	/// </summary>
	public readonly int id;
	/// <summary>
	/// 激活获得金币值
	/// </summary>
	public readonly int adsMoney;
	/// <summary>
	/// 展示需要的最低分钟数
	/// </summary>
	public readonly int adsShowMin;

}
