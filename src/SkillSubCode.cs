/// <summary>
/// REMOVE_BUFF is 0 and the members count up from it.
/// </summary>
public enum SkillSubCode
{
	REMOVE_BUFF,
	REMOVE_DEBUFF
}
