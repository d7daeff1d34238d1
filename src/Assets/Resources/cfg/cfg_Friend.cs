using UnityEngine;

/// <summary>
/// One friend config row. NameLbId is a label id, and Name is a plain string.
/// </summary>
public class cfg_Friend
{

	/// <summary>
	/// 朋友列表id主键
	/// </summary>
	public readonly int id;
	/// <summary>
	/// 名字
	/// </summary>
	public readonly string Name;
	/// <summary>
	/// 拜访概率
	/// </summary>
	public readonly int VisitorProp;
	/// <summary>
	/// 朋友名称
	/// </summary>
	public readonly int NameLbId;

}
