/// <summary>
/// BCT_GROWTHUP is 0 and the members count up from it.
/// </summary>
public enum ButtonCommandType
{
	BCT_GROWTHUP
}
