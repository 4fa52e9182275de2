/// <summary>
/// Voice language options; VT_MAX is one, and JAPANESE, listed after it, is two.
/// </summary>
public enum VoiceType
{
	KOREAN_DEFAULT,
	VT_MAX,
	JAPANESE
}
