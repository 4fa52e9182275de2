/// <summary>
/// FT_PACKAGE_CHAR_SEX is 0 and the members count up from it.
/// </summary>
public enum FestivalType
{
	FT_PACKAGE_CHAR_SEX,
	FT_PACKAGE_DOMINUS_OCTO,
	FT_CHANGE_OBTAIN
}
