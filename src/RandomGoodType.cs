/// <summary>
/// The element types (ElementType) of a reward's goods, as DuelRankingRewardItem reads them and the duel's
/// own table writes them (DuelModeDataManager): BOX the random box (5), DUEL_POINT honor (13).
/// </summary>
public enum RandomGoodType
{
	BOX = 5,
	DUEL_POINT = 13
}
