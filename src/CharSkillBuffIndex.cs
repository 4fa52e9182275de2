/// <summary>
/// CSBI_0 is 0 and the members count up from it.
/// </summary>
public enum CharSkillBuffIndex
{
	CSBI_0,
	CSBI_5
}
