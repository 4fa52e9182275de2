/*
 * Remembers which team won a territory battle and on which territory object it was fought. The
 * winner is stored as an int, and RESULT_NONE means nothing has been recorded.
 */
using UnityEngine;

public class TerritorialBattleResultRecordData
{
	public int _battleWinner; //ResultType
	public int _battleObjectIndex;
    public TerritorialBattleResultRecordData()
    {
        Reset();
    }

	public void SetBattleWinner(ResultType _winnerType) { _battleWinner = (int)_winnerType; }
	public ResultType GetBattleWinner() { return (ResultType)_battleWinner; }
	public void SetBattleTerritoryObjectIndex(int _index) { _battleObjectIndex = _index; }
	public int GetBattleTerritoryObjectIndex() { return _battleObjectIndex; }

    public void Reset()
    {
        _battleWinner = (int)ResultType.RESULT_NONE;
        _battleObjectIndex = 0;
    }

	/// <summary>
	/// True once SetBattleWinner has stored any result other than RESULT_NONE; Reset turns it false
	/// again.
	/// </summary>
	public bool IsBattleRecord()
	{
		return _battleWinner != (int)ResultType.RESULT_NONE;
	}
}
