/// <summary>
/// STSPT_CHAR_CARD_ABILLTY is 0 and the members count up from it.
/// </summary>
public enum SkillTooltipShowPositionType
{
	STSPT_CHAR_CARD_ABILLTY,
	STSPT_SKILLUP_RESULT
}
