/// <summary>
/// ET_BATTLE_CHAR_DATA is 0 and the members count up from it.
/// </summary>
public enum CharAbilltyGridInfoType
{
	ET_BATTLE_CHAR_DATA
}
