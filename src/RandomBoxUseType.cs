/// <summary>
/// RBUT_SELECT is 0 and the members count up from it.
/// </summary>
public enum RandomBoxUseType
{
	RBUT_SELECT
}
