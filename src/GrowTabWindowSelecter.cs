/*
 * Remembers the last tab index reported through CurrentSelectIndex and can reselect that tab on
 * the tab window.
 */
using UnityEngine;

public class GrowTabWindowSelecter : MonoBehaviour 
{
	public GameObject _objectTabWindow;

	/// <summary>
	/// Stays 0 until CurrentSelectIndex is first called.
	/// </summary>
	private int _currentSelectIndex;

	private void SelectTabIndex( int _index )
	{
		_objectTabWindow.SendMessage( "OnFixedSelect", _index );
	}

	private void SelectLastTab()
	{
		SelectTabIndex( _currentSelectIndex );
	}

	private void CurrentSelectIndex( int _index )
	{
		_currentSelectIndex = _index;
	}
}
