/// <summary>
/// Groade is 0 and the members count up from it.
/// </summary>
public enum E_CharGrowType
{
	Groade
}
