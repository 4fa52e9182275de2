/// <summary>
/// BTT_ATTACK1 is 0 and the members count up from it.
/// </summary>
public enum BuffTurnType
{
	BTT_ATTACK1,
	BTT_NOW
}
