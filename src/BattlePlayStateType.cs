/// <summary>
/// Battle play states in the order a battle goes through them; the ready state has six names (its readers take
/// BPST_NONE for the ready screen, as the back key's and the repeat setting's checks do, and BPST_NORMAL, as the party
/// raid's wave arrows, which that screen sets, do).
/// </summary>
public enum BattlePlayStateType
{
	BPST_NONE = 0,
	BPST_READY = BPST_NONE,
	BPST_BATTLE_READY = BPST_READY,
	BPST_BATTLEREADY = BPST_READY,
	BPS_READY = BPST_READY,
	BPST_BATTLE_START = 2,
	BPST_BATTLE_PLAY = 3,
	BPST_BATTLE_RESULT = 4,
	BPST_BATTLE_RESULT_END = 5,
	BPST_NORMAL = BPST_READY
}
