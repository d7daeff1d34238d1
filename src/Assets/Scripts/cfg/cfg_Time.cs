/// <summary>
/// Read-only timing and probability values: integers, two floats, and Min/Max pairs whose order
/// nothing here checks; no unit is given for the integer times.
/// </summary>
public class cfg_Time
{

    public readonly int id;
	public readonly int GrassRefreshTime;
	public readonly int SpeaTrigTime;
	public readonly float TreasureProp;
	public readonly float SpeaProp;
	public readonly int FleeComeLerp;
	public readonly int InHomeStateChangeLerp;
	public readonly int inDoorTimeMin;
	public readonly int inDoorTimeMax;
	public readonly int FriendStayHomeMin;
	public readonly int FriendStayHomeMax;
	public readonly int GetOutTimeBase;
	public readonly int ComeBackTimeMin;
}
