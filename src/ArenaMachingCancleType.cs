/// <summary>
/// AMCT_NONE is 0 and the members count up from it.
/// </summary>
public enum ArenaMachingCancleType
{
	AMCT_NONE,
	AMCT_MATCHINGFAIL
}
