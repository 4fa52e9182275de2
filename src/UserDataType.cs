/// <summary>
/// User account status kinds numbered 0 to 4; normal is zero and therefore the default.
/// </summary>
public enum UserDataType
{
	UDT_NORMAL,
	UDT_ADMIN,
	UDT_BLOCK,
	UDT_CHAT_BLOCK,
	UDT_LEAVE_RESERVATION
}
