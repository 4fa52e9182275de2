/// <summary>
/// CDETI_SLOT1 is 0 and the members count up from it.
/// </summary>
public enum CharDisplayEventTriggerIndex
{
	CDETI_SLOT1,
	CDETI_SLOT2,
	CDETI_SOULITEM1,
	CDETI_SOULITEM2,
	CDETI_SOULITEM3
}
