/*
 * Shows previous-phase arena history for the filter button the user picks. SetData resets the
 * selection to the default button, highlights it and requests the history. Each request asks for
 * the record list and then for view counts, and only the view-count callback tells the item list
 * to Initialize with the selected index.
 */
using UnityEngine;

public class ArenaPrevPhaseBattleHistoryContain : BattleHistoryContainBase 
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
		WebServerModule.instance.Request( new ArenaPrevPhaseBattleHistoryRequest( _selectButtonIndex, null ) );
		// The view-count request uses battle type 1 and starts from the first battle index for
		// this filter.
		WebServerModule.instance.Request( new ArenaBattleHistoryViewCountRequest( _selectButtonIndex, 1, BattleHistoryManager.GetStartArenaBattleIndex( _selectButtonIndex ), OnCompleteBattleHistory ) );
	}

	private void OnClickButton( int _buttonIndex )
	{
		// Clicking the already selected button does not request again.
		if( _selectButtonIndex == _buttonIndex )
		{
			return;
		}

		_selectButtonIndex = _buttonIndex;
		
		for( int i = 0, count = _objectFilterButtonArray.Length; i < count; ++i )
		{
			_objectFilterButtonArray[i].SendMessage( "SetButton", _selectButtonIndex );
		}

		// The empty message is hidden before the new request so it does not stay up while waiting.
		_objectItemList.SendMessage( "SetEmpty" );
		RequestHistory();
	}

	private void OnCompleteBattleHistory()
	{
		_objectItemList.SendMessage( "Initialize", _selectButtonIndex );	
	}
}
