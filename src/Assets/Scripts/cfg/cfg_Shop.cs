/// <summary>
/// Read-only row of four integers; bRepeteBuy is stored as an int, not a bool.
/// </summary>
public class cfg_Shop
{

    public readonly int id;
	public readonly int Gid;
	public readonly int Price;
	public readonly int bRepeteBuy;
}
