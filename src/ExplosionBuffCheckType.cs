/// <summary>
/// EBCT_DEBUFF is 0 and the members count up from it.
/// </summary>
public enum ExplosionBuffCheckType
{
	EBCT_DEBUFF,
	EBCT_BUFF
}
