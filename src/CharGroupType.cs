/// <summary>
/// CGT_COMBAT_MASTERY is 0 and the members count up from it.
/// </summary>
public enum CharGroupType
{
	CGT_COMBAT_MASTERY
}
