/// <summary>
/// Party values with just two members: friend and none.
/// </summary>
public enum eParty
{
    friend,
    none
}
