/// <summary>
/// Level-up results sent by the server: a plain success is 0.
/// </summary>
public enum CharLevelUpSuccessType
{
	CLUST_SUCCESS = 0,
	CLUST_BIG_SUCCESS = 1,
	CLUST_SUPER_SUCCESS = 2
}
