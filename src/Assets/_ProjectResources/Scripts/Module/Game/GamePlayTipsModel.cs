
/// <summary>
/// Picks a random gameplay tip. RandomUtil.RandomInt(1, TipsCount) chooses an index, and the tip's
/// label id is read from config at that index.
/// </summary>
public class GamePlayTipsModel
{
	public static int TipsCount
	{
		get{
			return GameConfig.GamePlayTips_Num(1);
		}
	}

	public static int RandomTips()
	{
		int idx = RandomUtil.RandomInt(1, TipsCount);
		return GameConfig.GamePlayTips(1, idx).TipsLb;
	}
}
