/// <summary>
/// PGC_CANCEL is 0 and the members count up from it.
/// </summary>
public enum PendingCancelReason
{
	PGC_CANCEL
}
