/// <summary>
/// Character grow types of CharBasic: the types from CGT_NO_LEVELUP up do not level up, growth-
/// material characters among them.
/// </summary>
public static class CHARACTER_GROWTYPE
{
	public const int CGT_NO_LEVELUP = 10;
	public const int CGT_CHAR_GROWTHMATERIAL = 11;
}
