/// <summary>
/// Read-only row: an id, two integer fields and a description string.
/// </summary>
public class cfg_Lotto
{

    public readonly int id;
	public readonly int GainProp;
	public readonly int Gid;
	public readonly string Des;
}
