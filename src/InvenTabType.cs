/// <summary>
/// IT_EQUIPMENT is 0 and the members count up from it.
/// </summary>
public enum InvenTabType
{
	IT_EQUIPMENT,
	IT_SOULITEM
}
