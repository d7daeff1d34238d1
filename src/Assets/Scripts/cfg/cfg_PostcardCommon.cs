/// <summary>
/// Holds only a read-only integer id and declares no other members.
/// </summary>
public class cfg_PostcardCommon
{

    public readonly int id;
}
