/// <summary>
/// Crash report write targets, with zero switching writing off and four destinations after it.
/// </summary>
public enum eCrashWriteType
{
	EWRITEOFF,
	EWRITEMAIL,
	EWRITEFILE,
	EWRITESERVER,
	EWRITEGAv3
}
