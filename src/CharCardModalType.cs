/// <summary>
/// CCMT_NORMAL is 0 and the members count up from it.
/// </summary>
public enum CharCardModalType
{
	CCMT_NORMAL
}
