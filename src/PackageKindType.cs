/// <summary>
/// SPECIAL_MISSION_BONUS_EVENT is 0 and the members count up from it.
/// </summary>
public enum PackageKindType
{
	SPECIAL_MISSION_BONUS_EVENT
}
