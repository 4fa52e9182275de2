/// <summary>
/// TTSLT_EXTRACTION_COMPLETE is 0 and the members count up from it.
/// </summary>
public enum TerritorialTileStateLabelType
{
	TTSLT_EXTRACTION_COMPLETE,
	TTSLT_LOOTING_POSSIBLE,
	TTSLT_LOOTING_IMPOSSIBLE,
	TTSLT_EMPTY,
	TTSLT_EXTRACTION
}
