/// <summary>
/// Login platforms; -1 (no member) is a user with no platform. The first four follow the order of
/// their display names, patch texts 54 to 57.
/// </summary>
public enum PlatformLoginType
{
	PLT_GUEST = 0,
	PLT_GOOGLE = 1,
	PLT_FACEBOOK = 2,
	PLT_GAME_CENTER = 3,
	PLT_NAVER = 4,
	PLT_PLAYGAME = 5
}
