/// <summary>
/// Zone reward message kinds; NONE is zero, the default, ahead of the two reward messages.
/// </summary>
public enum ZoneRewardMessageType
{
	NONE,
	ZRMT_HP,
	ZRMT_ESCORTGOLD
}
