/// <summary>
/// Read-only record pairing an integer id with a mail title string.
/// </summary>
public class cfg_Mail
{

    public readonly int id;
	public readonly string MailTitle;
}
