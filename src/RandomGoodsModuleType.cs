/// <summary>
/// RGMT_ADD_USER_EXP is 0 and the members count up from it.
/// </summary>
public enum RandomGoodsModuleType
{
	RGMT_ADD_USER_EXP,
	RGMT_ADD_USER_GOLD
}
