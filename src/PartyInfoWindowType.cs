/// <summary>
/// PIWT_JOIN_BEFORE is 0 and the members count up from it; PIWT_ATTACK_BEFORE is 3, the type every
/// "my party" caller of FindObjectManager.SetPartyInfoWindow passes.
/// </summary>
public enum PartyInfoWindowType
{
	PIWT_JOIN_BEFORE,
	PIWT_ATTACK_AFTER,
	PIWT_ADVERTISE,
	PIWT_ATTACK_BEFORE,
	PIWT_INVITE,
	PIWT_TEAM
}
