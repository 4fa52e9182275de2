/// <summary>
/// ST_SKILL_DEFAULT is 0 and the members count up from it.
/// </summary>
public enum SkillType
{
	ST_SKILL_DEFAULT,
	ST_ATTACK,
	ST_MISSILE,
	ST_BUFF,
	ST_DEBUFF,
	ST_HEAL
}
