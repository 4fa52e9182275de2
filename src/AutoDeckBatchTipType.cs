/// <summary>
/// ADBT_RANK is 0 and the members count up from it.
/// </summary>
public enum AutoDeckBatchTipType
{
	ADBT_RANK,
	ADBT_AUTOSEQUENCE
}
