using UnityEngine;

/// <summary>
/// 玩法提示语
/// </summary>
public class cfg_GamePlayTips
{

	/// <summary>
	/// id
	/// </summary>
	public readonly int id;
	/// <summary>
	/// 提示语id
	/// </summary>
	public readonly int TipsLb;

}
