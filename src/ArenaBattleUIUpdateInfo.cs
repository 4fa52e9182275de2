/*
 * Carries the arena room step, team side, async flag and new deck character count for arena battle
 * UI updates.
 */
using UnityEngine;

public class ArenaBattleUIUpdateInfo
{
	public ArenaRoomState _arenaRoomState = ArenaRoomState.ARS_STEP1;

	public TeamType _teamType;

	public bool _isAsync;

	public int _newDeckCharCount;

	private void Clear()
	{
		this._teamType = TeamType.TEAM_NONE;
		this._isAsync = false;
		this._newDeckCharCount = 0;
		this._arenaRoomState = ArenaRoomState.ARS_STEP1;
	}
}
