/// <summary>
/// Local text codes used by the top bar info panels.
/// </summary>
public static class ConstString
{
	public const int ID_178 = 178;
	public const int ID_179 = 179;
	public const int ID_180 = 180;
	public const int ID_1448 = 1448;
	public const int ID_1495 = 1495;
	public const int ID_1651 = 1651;
}
