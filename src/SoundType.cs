/// <summary>
/// ST_EFFECT is 0 and the members count up from it.
/// </summary>
public enum SoundType
{
	ST_EFFECT,
	ST_BGM,
	ST_EFFECTONEPLAY,
	ST_VOICE
}
