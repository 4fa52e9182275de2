/// <summary>
/// Server result codes: Result_SUCCESS is 0 and the errors count from 1, in the order the request
/// handles them.
/// </summary>
public enum NewStarDuelRankingListBySeasonRequestResult
{
	Result_SUCCESS = 0
}
