/// <summary>
/// PBE_LOBBY is 0 and the members count up from it.
/// </summary>
public enum PlaceButtonEnable
{
	PBE_LOBBY,
	PBE_BATTLE_START,
	PBE_BATTLE_END
}
