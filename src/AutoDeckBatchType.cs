/// <summary>
/// ADBT_SIX is 0 and the members count up from it.
/// </summary>
public enum AutoDeckBatchType
{
	ADBT_SIX,
	ADBT_NINE,
	ADBT_TWELVE
}
