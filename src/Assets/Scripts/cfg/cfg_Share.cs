/// <summary>
/// Read-only record of an id, two integer amounts and three strings.
/// </summary>
public class cfg_Share
{

    public readonly int id;
	public readonly int shareMoney;
	public readonly int shareTicket;
	public readonly string shareUrl;
	public readonly string shareTitle;
	public readonly string shareContent;
}
