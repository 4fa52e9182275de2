/// <summary>
/// NBT_LORD is 0 and the members count up from it.
/// </summary>
public enum NetBoardType
{
	NBT_LORD
}
