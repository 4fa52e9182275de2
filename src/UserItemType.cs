/// <summary>
/// UIT_COSTUME is 0 and the members count up from it.
/// </summary>
public enum UserItemType
{
	UIT_COSTUME,
	UIT_CURRENCY
}
