/// <summary>
/// ABHT_ARENA is 1: BattleHistoryManager keeps the arena's history as history type 1 (the tournament's
/// as 2), the number the history requests send.
/// </summary>
public enum ArenaBattleHistoryType
{
	ABHT_ARENA = 1
}
