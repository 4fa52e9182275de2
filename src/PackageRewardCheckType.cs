/// <summary>
/// PRCT_COMPLETE_GET is 0 and the members count up from it.
/// </summary>
public enum PackageRewardCheckType
{
	PRCT_COMPLETE_GET
}
