/// <summary>
/// BGT_CHAR_POWER is 0 and the members count up from it.
/// </summary>
public enum BattleLogGuidType
{
	BGT_CHAR_POWER,
	BGT_EQUIP_POWER,
	BGT_FORMATION_EFF,
	BGT_TOTAL_POWER,
	BGT_RANGE_ATTACK_EFF,
	BGT_SUPPORT_EFF
}
