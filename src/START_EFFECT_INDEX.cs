/// <summary>
/// CHARACTER is 0 and the members count up from it.
/// </summary>
public enum START_EFFECT_INDEX
{
	CHARACTER,
	RUNE_LEGENDARY
}
