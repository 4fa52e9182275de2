/// <summary>
/// BOX is 0 and the members count up from it.
/// </summary>
public enum RandomGoodType
{
	BOX,
	DUEL_POINT
}
