/// <summary>
/// Two cookie kinds numbered 0 and 1, so the digit in each name is not its value.
/// </summary>
public enum XignCodeCookieType
{
	COOKIE2,
	COOKIE3
}
