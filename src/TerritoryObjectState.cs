/// <summary>
/// TOS_DEFAULT is 0 and the members count up from it.
/// </summary>
public enum TerritoryObjectState
{
	TOS_DEFAULT,
	TOS_COMPLETE,
	TOS_EXTRACTION_1,
	TOS_EXTRACTION_2,
	TOS_EXTRACTION_3,
	TOS_MAX
}
