/// <summary>
/// Item types under the names IssueManager uses; each is the ResourcesType number of the same
/// resource, compared with ResourcesBasic._resourceType.
/// </summary>
public static class ItemProto
{
	public const int ITEM_TYPE_RESOURCE_GOLD = (int)ResourcesType.RT_NORMAL;
	public const int ITEM_TYPE_RESOURCE_GROWTH = (int)ResourcesType.RT_CHAR_EXP_BOOSTER;
	public const int ITEM_TYPE_FRAME = (int)ResourcesType.RT_LEADERFRAME;
	public const int ITEM_TYPE_RESOURCE_REINFORCE = (int)ResourcesType.RT_RUNE_PROMOTE;
	public const int ITEM_TYPE_RESOURCE_CHAROBJECT = (int)ResourcesType.RT_CHARACTERBOX;
	public const int ITEM_TYPE_RESOURCE_ANRY_FRAGMENT = (int)ResourcesType.RT_PIECE;
	public const int ITEM_TYPE_CHAR_SCOUT = (int)ResourcesType.RT_SCOUT_NEW_CHECK;
	public const int ITEM_TYPE_RESOURCE_ENCHANT = (int)ResourcesType.RT_EQUIP_ENCHANT;
}
