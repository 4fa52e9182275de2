/// <summary>
/// Battle voice moments; the matching one has two spellings.
/// </summary>
public enum BattleVoicePlayerType
{
	BVPT_MATCHING = 0,
	BVPT_MATHCHING = BVPT_MATCHING,
	BVPT_RESULT = 1
}
