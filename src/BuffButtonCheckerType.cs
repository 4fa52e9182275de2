/// <summary>
/// BBCT_LOBBY is 0 and the members count up from it.
/// </summary>
public enum BuffButtonCheckerType
{
	BBCT_LOBBY,
	BBCT_CAMPAIGN_LOBBY,
	BBCT_CAMPAIGN_BATTLE_RESULT
}
