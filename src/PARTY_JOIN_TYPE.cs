/// <summary>
/// PJT_PUBLIC is 0 and the members count up from it.
/// </summary>
public enum PARTY_JOIN_TYPE
{
	PJT_PUBLIC
}
