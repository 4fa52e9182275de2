/// <summary>
/// PLT_GUEST is 0 and the members count up from it.
/// </summary>
public enum PlatformLoginType
{
	PLT_GUEST,
	PLT_GOOGLE,
	PLT_FACEBOOK,
	PLT_GAME_CENTER,
	PLT_NAVER,
	PLT_PLAYGAME
}
