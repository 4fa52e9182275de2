/// <summary>
/// ADD_CREATE_BUFF is 0 and the members count up from it.
/// </summary>
public enum DuelAddCreateBuffType
{
	ADD_CREATE_BUFF
}
