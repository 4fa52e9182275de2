/// <summary>
/// Outcome codes for opening an area; the unnumbered members after OART_OK take 1 and 2.
/// </summary>
public enum OpenAreaResultType
{
	OART_ERROR = -3,
	OART_OK = 0,
	OART_NOT_ENOUGH_GOLD,
	OART_NOT_YET_OPEN_PREVAREA
}
