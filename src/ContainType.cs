/// <summary>
/// CT_CUTIN is 0 and the members count up from it.
/// </summary>
public enum ContainType
{
	CT_CUTIN
}
