/// <summary>
/// Outcome codes for a package reward request; PRRRT_ALREADY_GETREWARD implicitly equals 1.
/// </summary>
public enum PackageRewardRequestResultType
{
	PRRRT_ERROR = -3,
	PRRRT_OK = 0,
	PRRRT_ALREADY_GETREWARD
}
