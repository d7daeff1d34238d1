/// <summary>
/// Read-only row with a float and Min/Max integer pairs; nothing here checks that Min ≤ Max.
/// </summary>
public class cfg_ModeState
{

    public readonly int id;
	public readonly string ModeWordsID;
	public readonly float ModeLuckProp;
	public readonly int MoneyMin;
	public readonly int MoneyMax;
	public readonly int TicketMin;
	public readonly int TicketMax;
}
