/// <summary>
/// BEST_LOCK is 0 and the members count up from it.
/// </summary>
public enum ButtonEnableStateType
{
	BEST_LOCK,
	BEST_SELECT,
	BEST_UNSELECT
}
