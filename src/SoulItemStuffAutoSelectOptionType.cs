/// <summary>
/// SSASOT_OP1 is 0 and the members count up from it.
/// </summary>
public enum SoulItemStuffAutoSelectOptionType
{
	SSASOT_OP1,
	SSASOT_OP2,
	SSASOT_OP3,
	SSASOT_OP4
}
