/// <summary>
/// DCSTT_NONE is 0; the six limit kinds take 1 to 6, and DCSTT_MAX is 7.
/// </summary>
public enum DevilCastleSpecialTermsType
{
    DCSTT_NONE,
    DCSTT_TYPE_LIMIT,
    DCSTT_GRADE_LIMIT,
    DCSTT_CHAR_LIMIT,
    DCSTT_DEATH_LIMIT,
    DCSTT_TURN_LIMIT,
    DCSTT_COST_LIMIT,
    DCSTT_MAX
}
