/// <summary>
/// Read-only row of six integers; bShowUI is an int, not a bool.
/// </summary>
public class cfg_Pay
{

    public readonly int id;
	public readonly int Rmb;
	public readonly int MoneyCount;
	public readonly int TicketCount;
	public readonly int WaresID;
	public readonly int bShowUI;
}
