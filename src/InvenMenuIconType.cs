/// <summary>
/// Item kinds of a mail, compared with its item type (ElementType numbers) by
/// MailManager.GetAllReciveAbleList: the kinds that are element types take their numbers; the others
/// follow the last element type.
/// </summary>
public enum InvenMenuIconType
{
	IMIT_CHARACTER = ElementType.ET_CHAR,
	IMIT_EQUIP = ElementType.ET_EQUIP,
	IMIT_RANDOMBOX = ElementType.ET_RANDOM_BOX,
	IMIT_RESOURCES = ElementType.ET_RESOURCES,
	IMIT_COSTUME = ElementType.ET_COSTUME,
	IMIT_TITLE = ElementType.ET_PARTY_ADVERTISE + 1,
	IMIT_FAVORITE_RESOURCES,
	IMIT_TREE,
	IMIT_RUNE_UPGRADE,
	IMIT_COSTUME_ENCHANT,
	IMIT_SKILL_UPGRADE
}
