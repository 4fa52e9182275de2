/// <summary>
/// Sub types of a BuffBasic. BST_ADDED_ATTACK is 0 and the members count up from it, except:
/// BST_COPY_ONLY_BUFF is the cancel type SkillSubCode.REMOVE_BUFF, as BuffCopy hands it to
/// BattleCharData.BuffCancel; and the members from BST_DAMAGE_IGNORE_REDUCE on start at 29,
/// past the sub types that BattlePlayLibrary tests by number (9 to 28: 12 turn pass, 14 silence,
/// 15 and 16 buff and debuff immunity, 20 reflection, 26 absorption, ...).
/// </summary>
public enum BuffSubType
{
	BST_ADDED_ATTACK,
	BST_ADDED_BEFORE_WOUNDED,
	BST_ADDED_BEFORE_ATTACK,
	BST_ADDED_WOUNDED,
	THORNS,
	BUFF_COPY,
	DEBUFF_COPY,
	BST_COPY_ONLY_BUFF = (int)SkillSubCode.REMOVE_BUFF,
	BST_DOT_DAMAGE_IGNORE_ALL = 8,
	BST_DAMAGE_IGNORE_REDUCE = 29,
	BST_PROTECT_IGNORE,
	BST_CONFUSION,
	BST_STAT_DAMAGE_VALUE_MULTIPLY,
	BST_STAT_SUPPORT_VALUE_PLUS,
	BST_STAT_CIRTICAL_RATE_PLUS,
	BST_STAT_CRITICAL_EFFECT_RATE_PLUS,
	BST_STAT_DODGE_PLUS,
	BST_STAT_REDUCE_PLUS,
	BST_STAT_ALL
}
