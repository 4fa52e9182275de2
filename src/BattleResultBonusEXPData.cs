/// <summary>
/// Holds the kinds of bonus experience shown after a battle.
/// </summary>
public class BattleResultBonusEXPData
{
	/// <summary>
	/// Same order as BonusExpType, whose values the tooltip switches on.
	/// </summary>
	public enum BonusType
	{
		eTYPE_STAR_BONUS,
		eTYPE_MAX_CHAR_SPLIT_BONUS,
		eTYPE_BOOST_ITEM_BONUS,
		eTYPE_WEEK_BOOST_BONUS
	}
}
