/// <summary>
/// A background battle's exp and gold rewards as reward types: BackgroundBattleManager.AddRepeatResult and the result
/// list's rows read a reward's type as an ElementType, so each member is the element type it names (ET_EXP, ET_GOLD).
/// </summary>
public enum RandomGoodsModuleType
{
	RGMT_ADD_USER_EXP = 15,
	RGMT_ADD_USER_GOLD = 7
}
