/// <summary>
/// The range of the castle's special terms types (DevilCastleSpecialTermsType), whose name and help codes
/// DevilCastleData lists one a type: ESTT_NONE is the first, ESTT_COUNT their count.
/// </summary>
public enum EdSpecialTermsType
{
	ESTT_NONE,
	ESTT_COUNT = (int)DevilCastleSpecialTermsType.DCSTT_MAX
}
