/// <summary>
/// Sent as cancel_flag when the player withdraws their own application: the server's owner
/// flag, GuildRegisterRequestCancelFlag.GRCR_OWNER (2).
/// </summary>
public enum PendingCancelReason
{
	PGC_CANCEL = (int)GuildRegisterRequestCancelFlag.GRCR_OWNER
}
