/// <summary>
/// Account change modes for issuing a code, entering one, and requesting the change, numbered 0 to
/// 2.
/// </summary>
public enum UserAccountChangeMode
{
	UACM_CODE_ISSUANCE,
	UACM_ENTER_CODE,
	UACM_REQUEST_CHANGE
}
