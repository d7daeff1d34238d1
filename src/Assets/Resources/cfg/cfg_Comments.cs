using UnityEngine;

/// <summary>
/// 设置中评论相关
/// </summary>
public class cfg_Comments
{

	/// <summary>
	/// id
	/// </summary>
	public readonly int id;
	/// <summary>
	/// 评论获得的金币数
	/// </summary>
	public readonly int commentsMoney;
	/// <summary>
	/// 展示需要的最低分钟数
	/// </summary>
	public readonly int commentsShowMin;

}
