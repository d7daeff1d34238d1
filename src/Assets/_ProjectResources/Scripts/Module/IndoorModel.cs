/// <summary>
/// 室内数据模型
/// </summary>
public class IndoorModel
{
    /// <summary>
    /// 获取玩家状态
    /// </summary>
    /// <returns></returns>
    public static PlayerStatus GetRoleStatus()
    {
        return Singleton<PlayerData>.Instance.playerStatus;        
    }

    /// <summary>
    /// 现在是否是在家
    /// </summary>
    /// <returns></returns>
	public static bool IsInHome()
    {
		PlayerStatus state = GetRoleStatus();
		// Every status other than Travel counts as being at home.
		return state != PlayerStatus.Travel;
    }

    /// <summary>
    /// 是否出走回家
    /// </summary>
    /// <returns></returns>
    public static bool IsRunawayHome()
    {
		bool bValid = Singleton<PlayerData>.Instance.fuPackage.bVaild;
	
        var status = GetRoleStatus();		
        return !bValid && status == PlayerStatus.Travel;

    }
}
