/// <summary>
/// New star duel week states of GlobalDateManager: 0 is a closed week (the next week's ban list
/// applies), 1 an open week.
/// </summary>
public enum NewStarDuelSwitchType
{
	A_CLOSE = 0,
	A_OPEN = 1
}
