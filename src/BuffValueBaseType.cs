/// <summary>
/// BVBT_TARGET is 0 and the members count up from it.
/// </summary>
public enum BuffValueBaseType
{
	BVBT_TARGET
}
