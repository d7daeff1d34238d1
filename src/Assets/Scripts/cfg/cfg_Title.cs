/// <summary>
/// Read-only record holding an id and one integer named NameLb.
/// </summary>
public class cfg_Title
{

    public readonly int id;
	public readonly int NameLb;
}
