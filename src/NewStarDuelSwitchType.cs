/// <summary>
/// New star duel week states of GlobalDateManager: 0 is an open week.
/// </summary>
public enum NewStarDuelSwitchType
{
	A_OPEN = 0,
	A_CLOSE = 1
}
