/// <summary>
/// Login platforms as the sign-in's answer numbers them (PlatformLoginCompleteData: FB 0, GOOGLE 1,
/// GAMECENTER 3, PLAYGAME 4); a guest is the user with no platform, -1, as AppBasicData and
/// UserAccountChangeWindow read it. Naver takes the free 2.
/// </summary>
public enum PlatformLoginType
{
	PLT_GUEST = -1,
	PLT_FACEBOOK = 0,
	PLT_GOOGLE = 1,
	PLT_NAVER = 2,
	PLT_GAME_CENTER = 3,
	PLT_PLAYGAME = 4
}
