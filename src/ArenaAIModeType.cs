/// <summary>
/// AAMT_PVE_AI is 0 and the members count up from it.
/// </summary>
public enum ArenaAIModeType
{
	AAMT_PVE_AI
}
