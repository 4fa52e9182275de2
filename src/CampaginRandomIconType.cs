/// <summary>
/// CTI_DEFAULT is 0 and the members count up from it.
/// </summary>
public enum CampaginRandomIconType
{
	CTI_DEFAULT,
	CTI_CHARICON,
	CTI_FIRST_WIN
}
