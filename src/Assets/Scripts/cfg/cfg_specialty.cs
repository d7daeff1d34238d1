/// <summary>
/// Read-only row of a name string and integer fields, with one eat-mode value for each of friend
/// slots one to three.
/// </summary>
public class cfg_specialty
{

    public readonly int id;
	public readonly int Gid;
	public readonly string name;
	public readonly int NameLbId;
	public readonly int DesLbId;
	public readonly int AreaId;
	public readonly int Friend1EatMode;
	public readonly int Friend2EatMode;
	public readonly int Friend3EatMode;
	public readonly int Direction;
	public readonly int GainProp;
}
