/// <summary>
/// Five states, 0 to 4 by order; ENPBS_RESERVE is 0 and so the default.
/// </summary>
public enum EscapeNewbiePackageButtonState
{
    ENPBS_RESERVE,
    ENPBS_RESERVE_COMPLETE,
    ENPBS_POSSIBLE_PURCHASE,
    ENPBS_PREREQUISITE,
    ENPBS_COMPLETED_PREREQUISITE
}
