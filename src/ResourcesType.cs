/// <summary>
/// Resource types in the order the archive handles them, from RT_NORMAL at 0, so the character
/// exp booster is 3, the type UseItemInvenManager counts as the experience buff. RT_EQUIP_ENCHANT
/// is 11, the type EquipmentEnchantResourceInventory lists.
/// </summary>
public enum ResourcesType
{
	RT_NORMAL,
	RT_NICKNAME_CHANGER,
	RT_CHARGE_MOVEMENT,
	RT_CHAR_EXP_BOOSTER,
	RT_TERM_PACKAGE,
	RT_TARGET_ITEM_SELECT,
	RT_LEADERFRAME,
	RT_RUNE_PROMOTE,
	RT_CHAR_PIECE,
	RT_EQUIP_PIECE,
	RT_CHARACTERBOX,
	RT_EQUIP_ENCHANT,
	RT_SPANKY_AWAKE,
	RT_SELECT_ITEM,
	RT_STAMINA_AWAKE,
	RT_GIFT_AWAKE_BOX,
	RT_RANDOM_AWAKE_BOX,
	RT_EXP_BOX,
	RT_INFINITY_STONE,
	RT_PIECE,
	RT_MILEAGE,
	RT_SCOUT_NEW_CHECK,
	CHARACTER_TICKET,
	RT_SKILL_TRANSMISSION,
	PACKAGE,
	RT_MAGIC_ADV_TICKET,
	RT_LEADER_FRAME = RT_LEADERFRAME
}
