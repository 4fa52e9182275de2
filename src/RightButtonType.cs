/// <summary>
/// RBT_FIRST_PACKAGE is 0 and the members count up from it.
/// </summary>
public enum RightButtonType
{
	RBT_FIRST_PACKAGE,
	RBT_EVENT_PACKAGE,
	RBT_EVENT_PACKAGE_2,
	MAX
}
