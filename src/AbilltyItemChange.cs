/// <summary>
/// AIC_ABILLTY is 0 and the members count up from it.
/// </summary>
public enum AbilltyItemChange
{
	AIC_ABILLTY,
	AIC_SKILL,
	AIC_RUNE,
	AIC_EVOLUTION,
	AIC_AWAKEN,
	AIC_DECKSET,
	AIC_COSTUME,
	AIC_SOULITEM,
	AIC_TITLE
}
