/// <summary>
/// CombiantionWindowType_Char is 0 and the members count up from it.
/// </summary>
public enum CharCombiantionWindowType
{
	CombiantionWindowType_Char,
	NORMAL
}
