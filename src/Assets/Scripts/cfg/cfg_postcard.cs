/// <summary>
/// Read-only postcard row: an id, a direction and a prefab index, ten Tx int arrays split by rain
/// and by player or friend slot, four count integers and three layer image id arrays; nothing here
/// checks array lengths or nulls.
/// </summary>
public class cfg_postcard
{

    public readonly int id;
	public readonly int eSDireciton;
	public readonly int PrefabIndex;
	public readonly int[] NoRainPlayerTx;
	public readonly int[] RainPlayerTx;
	public readonly int[] RainFriend1Tx;
	public readonly int[] RainFriend2Tx;
	public readonly int[] RainFriend3Tx;
	public readonly int[] Friend6Tx;
	public readonly int[] Friend5Tx;
	public readonly int[] NoRainFd1Tx;
	public readonly int[] NoRainFd2Tx;
	public readonly int[] NoRainFd3Tx;
	public readonly int PlayerPsCount;
	public readonly int ButtflyPsCount;
	public readonly int XiShuaiPsCount;
	public readonly int OtherFriendPsCount;
	public readonly int[] Layer1ImageId;
	public readonly int[] Layer2ImageId;
	public readonly int[] Layer3ImageId;
}
