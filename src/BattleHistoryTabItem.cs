/*
 * One tab in the history window's tab column. It stores its record, asks the window to open the
 * matching container when clicked and shows its focus mark when told the selected index.
 */
using UnityEngine;

public class BattleHistoryTabItem : MonoBehaviour 
{
	public GameObject		_objectTitle;
	public GameObject		_objectFocus;
	private BattleHistoryBasic			_battleHistoryBasic; 
	private GameObject		_objectEventTrigger;

	public void OnClickItem()
	{
		if( null != _objectEventTrigger && true == _objectEventTrigger.activeInHierarchy )
		{
			_objectEventTrigger.SendMessage( "OpenBattleHistoryContain", _battleHistoryBasic );
		}
	}

	private void SetEventTrigger( GameObject _objectEventTrigger )
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	private void SetData( BattleHistoryBasic _basic )
	{
		_battleHistoryBasic = _basic;
		_objectTitle.SendMessage( "SetText", _basic._titleText );
	}

	private void SetFocus( int _index )
	{
		// The focus mark shows only on the tab whose record index equals the selected one, so
		// SetData must come before SetFocus.
		_objectFocus.SetActive( _battleHistoryBasic._index == _index );
	}
}
