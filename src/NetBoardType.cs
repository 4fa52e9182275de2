/// <summary>
/// NBT_LORD is the guild board's main code, the one ReviewWindow reads as BattleModeType.BMT_LORD.
/// </summary>
public enum NetBoardType
{
	NBT_LORD = (int)BattleModeType.BMT_LORD
}
