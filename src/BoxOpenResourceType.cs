/// <summary>
/// BORT_CHANGE_PICTURE is 0 and the members count up from it.
/// </summary>
public enum BoxOpenResourceType
{
	BORT_CHANGE_PICTURE
}
