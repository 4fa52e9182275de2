/// <summary>
/// GUEST_WARNING_TITLE is 0 and the members count up from it.
/// </summary>
public enum TEXT_ID
{
	GUEST_WARNING_TITLE,
	GUEST_WARNING_TEXT,
	GUEST_WARNING_OK
}
