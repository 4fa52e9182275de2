/// <summary>
/// GWCCAT_SKILL_USE_BUFF is 0 and the members count up from it.
/// </summary>
public enum GUIWindowCharCardAbilltyType
{
	GWCCAT_SKILL_USE_BUFF
}
