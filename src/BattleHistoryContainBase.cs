/*
 * Shared base for history containers, holding the item list, the filter buttons and the selected
 * index. BattleHistoryWindow finds each container by this component and keys it by
 * _battleModeType. SetData is overridden to load content, and SetFilterButton highlights the
 * button matching _selectButtonIndex.
 */
using UnityEngine;

public class BattleHistoryContainBase : MonoBehaviour 
{
	public BattleModeType		_battleModeType = BattleModeType.BATTLE_MODE_ARENA;
	public GameObject			_objectItemList;
	public GameObject[]			_objectFilterButtonArray;
	/// <summary>
	/// The default selection that subclasses restore each time SetData runs.
	/// </summary>
	public int					_defaultButtonIndex = 3;

	protected int				_selectButtonIndex;

	protected void SetFilterButton()
	{
		for( int i = 0, count = _objectFilterButtonArray.Length; i < count; ++i )
		{
			_objectFilterButtonArray[i].SendMessage( "SetButton", _selectButtonIndex );
		}
	}

	public virtual void SetData( BattleHistoryBasic _battleHistoryBasic )
	{
		
	}
}
