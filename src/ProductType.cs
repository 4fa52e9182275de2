/// <summary>
/// Reward goods types, which index the icon tables by element type: PT_ITEM is 6 (ET_RESOURCES, the
/// item icon) and PT_MONEY 7 (ET_GOLD, the currency icon); the other currencies follow from 8, and
/// PT_MAX is 21 (ET_END), the tables' length.
/// </summary>
public enum ProductType
{
	PT_NONE = 0,
	PT_ITEM = 6,
	PT_MONEY = 7,
	PT_ACHIEVE_POINT = 8,
	PT_VIP_POINT = 9,
	PT_WORK_MEMBER_ABILITY = 10,
	PT_GACHA_COIN = 11,
	PT_TICKET_FRIENDSHIP_ADV_SKILL = 12,
	PT_TICKET_ABILITY_ADV_SKILL = 13,
	PT_ABILITY_POINT = 14,
	PT_REMOVE_POS_EQUIP_ITEM = 15,
	PT_ADVENTURE_TICKET = 16,
	PT_ADVENTURE_EXP = 17,
	PT_MAX = 21
}
