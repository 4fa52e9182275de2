/// <summary>
/// RBT_BUY is 0 and the members count up from it.
/// </summary>
public enum RandomBoxType
{
	RBT_BUY
}
