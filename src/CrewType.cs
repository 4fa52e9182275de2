/// <summary>
/// CT_MAIN is 0 and the members count up from it.
/// </summary>
public enum CrewType
{
	CT_MAIN
}
