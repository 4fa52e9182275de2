/// <summary>
/// PIWT_JOIN_BEFORE is 0 and the members count up from it.
/// </summary>
public enum PartyInfoWindowType
{
	PIWT_JOIN_BEFORE,
	PIWT_ATTACK_AFTER,
	PIWT_ATTACK_BEFORE,
	PIWT_ADVERTISE,
	PIWT_INVITE,
	PIWT_TEAM
}
