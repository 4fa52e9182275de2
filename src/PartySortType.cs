/// <summary>
/// PST_NEW is 0 and the members count up from it.
/// </summary>
public enum PartySortType
{
	PST_NEW,
	PST_PROGRESS
}
