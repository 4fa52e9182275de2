/// <summary>
/// The text code of a message box's OK word: the equipment growth-up box's, the same code (2179) that the other growth
/// boxes (level-up, skill-up, upgrade) pass for it.
/// </summary>
public enum ButtonCommandType
{
	BCT_GROWTHUP = 2179
}
