/*
 * Shows arena tournament history per filter button, like the previous-phase container. SetData or
 * a button click selects an index, re-highlights the buttons and requests the tournament records
 * and their view counts; the item list is initialized from the view-count callback.
 */
using UnityEngine;

public class ArenaTournamentBattleHistoryContain : BattleHistoryContainBase 
{
	public override void SetData( BattleHistoryBasic _battleHistoryBasic )
	{
		base.SetData( _battleHistoryBasic );
		
		_selectButtonIndex = _defaultButtonIndex;
		SetFilterButton();
		RequestHistory();
	}

	private void RequestHistory()
	{
		WebServerModule.instance.Request( new ArenaTournamentBattleHistoryRequest( _selectButtonIndex, null ) );
		// The view-count request uses battle type 2, with the start index from the tournament
		// side.
		WebServerModule.instance.Request( new ArenaBattleHistoryViewCountRequest( _selectButtonIndex, 2, BattleHistoryManager.GetStartTournamentBattleIndex( _selectButtonIndex ), OnCompleteBattleHistory ) );
	}

	private void OnClickButton( int _buttonIndex )
	{
		// Re-clicking the selected button is ignored.
		if( _selectButtonIndex == _buttonIndex )
		{
			return;
		}
		
		_selectButtonIndex = _buttonIndex;
		SetFilterButton();
		RequestHistory();
	}

	private void OnCompleteBattleHistory()
	{
		_objectItemList.SendMessage( "Initialize", _selectButtonIndex );	
	}
}
