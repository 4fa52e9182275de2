/// <summary>
/// Turn states of an arena battle, given as the ArenaRoomState numbers the callers compare the room
/// state with.
/// </summary>
public enum ArenaBattleState
{
	ABS_TURN_START = (int)ArenaRoomState.ARS_STEP1,
	ABS_TURN_ING = (int)ArenaRoomState.ARS_STEP1,
	ABS_TURN_END_READY = (int)ArenaRoomState.ARS_STEP6,
	ABS_TURN_END = (int)ArenaRoomState.ARS_STEP6
}
