/// <summary>
/// Voice languages, as AppLocaleData's default voice type numbers them (0 is the default).
/// </summary>
public static class VoiceManager
{
	public enum VoiceType
	{
		kKorean = 0,
		kJapaness = 1,
	}
}
