/// <summary>
/// The app-patch text codes of the guest sign-in's warning window: its title, the guest data warning and its OK word
/// (200-202 of AppPatchTextBasicList.xml).
/// </summary>
public enum TEXT_ID
{
	GUEST_WARNING_TITLE = 200,
	GUEST_WARNING_TEXT = 201,
	GUEST_WARNING_OK = 202
}
