/// <summary>
/// BLT_CHAR is 0 and the members count up from it.
/// </summary>
public enum BattleLogTabType
{
	BLT_CHAR,
	BLT_TOTAL,
	BLT_FORMATION,
	BLT_EQUIP
}
