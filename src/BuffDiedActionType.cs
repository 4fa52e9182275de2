/// <summary>
/// NORMAL_END is 0 and the members count up from it.
/// </summary>
public enum BuffDiedActionType
{
	NORMAL_END
}
