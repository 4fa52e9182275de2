/// <summary>
/// Each member is its button's index in LobbyRightButtonController._objectSortButtonList (2 the first
/// package, 3 and 4 the event packages), the numbers that FirstPackageWindow (2) and
/// Day200PackageWindow/NewYearPackageWindow (3) send; MAX, after them, rechecks all three.
/// </summary>
public enum RightButtonType
{
	RBT_FIRST_PACKAGE = 2,
	RBT_EVENT_PACKAGE,
	RBT_EVENT_PACKAGE_2,
	MAX
}
