/// <summary>
/// FT_PACKAGE_CHAR_SEX is 0 and FT_PACKAGE_DOMINUS_OCTO 1, as the festival rows' popup types. FT_CHANGE_OBTAIN is
/// sent only by MainInfo's package check, which turns the lobby's package buttons on, as a
/// LobbyRightButtonController button type: RightButtonType.MAX's value, which rechecks them all.
/// </summary>
public enum FestivalType
{
	FT_PACKAGE_CHAR_SEX,
	FT_PACKAGE_DOMINUS_OCTO,
	FT_CHANGE_OBTAIN = (int)RightButtonType.MAX
}
