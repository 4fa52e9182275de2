/// <summary>
/// CombiantionWindowType_Char is 0, the character tab, whose recipes take heroes; NORMAL is that tab too, the one whose
/// materials' list lists heroes.
/// </summary>
public enum CharCombiantionWindowType
{
	CombiantionWindowType_Char,
	NORMAL = CombiantionWindowType_Char
}
