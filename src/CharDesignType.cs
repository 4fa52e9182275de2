/// <summary>
/// Design codes of CharInfoData.GetCharDesignBasic: 0 is the base design.
/// </summary>
public static class CharDesignType
{
	public const int CDT_IDLE = 0;
}
