using UnityEngine;

/// <summary>
/// One 奇想 config row. DesLbId refers to a label id for its description text.
/// </summary>
public class cfg_Dairy
{

	/// <summary>
	/// 奇想id
	/// </summary>
	public readonly int id;
	/// <summary>
	/// 描述语言id
	/// </summary>
	public readonly int DesLbId;

}
