/// <summary>
/// Read-only row: a name string plus integer ids, with eDirection stored as an int.
/// </summary>
public class cfg_Treasure
{

    public readonly int id;
	public readonly string name;
	public readonly int Gid;
	public readonly int NameLbId;
	public readonly int DesLbId;
	public readonly int AreaId;
	public readonly int eDirection;
}
