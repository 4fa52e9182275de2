/*
 * Coordinates a row of tab buttons. In Awake it gives each active button this object as parent.
 * OnSelect, sent back by a button, unselects every other active button and forwards the index to
 * the window selector. OnFixedSelect lets code pick a tab by sending SelectTab to the matching
 * button, which then calls OnSelect in turn.
 */
using UnityEngine;

public class BattleLogTabWindow : MonoBehaviour
{
	public GameObject _objectWindowSelector;
	public GameObject[] _objectButtonList;
	void Awake()
	{
		for( int i = 0, iMax = _objectButtonList.Length; i < iMax; ++i )
		{
			// Inactive buttons get no parent and are skipped by both select paths.
			if( _objectButtonList[i].activeSelf == true )
			{
				_objectButtonList[i].SendMessage("SetObjectParent", gameObject);
			}
		}
	}
	
	void OnFixedSelect(int _index)
	{
		BattleLogTabButton _button = null;
		
		for( int i = 0, iMax = _objectButtonList.Length; i < iMax; ++i )
		{
			if( _objectButtonList[i].activeSelf == true )
			{
				_button = GameUtil.GetSafeComponent<BattleLogTabButton>(_objectButtonList[i]);
				if( _button == null ) continue;
				
				if( _index == _button._uniqueIndex )
				{
					_objectButtonList[i].SendMessage("SelectTab");
				}
			}
		}
	
	}
	
	void OnSelect(int _index)
	{
		BattleLogTabButton _button = null;
		for( int i = 0, iMax = _objectButtonList.Length; i < iMax; ++i )
		{
			if( _objectButtonList[i].activeSelf == true )
			{
				_button = GameUtil.GetSafeComponent<BattleLogTabButton>(_objectButtonList[i]);
				if( _button == null ) continue;
				
				if( _index != _button._uniqueIndex )
				{
					_objectButtonList[i].SendMessage("UnSelectTab");
				}
			}
		}
		
		
		if(_objectWindowSelector)
		{
			_objectWindowSelector.SendMessage("CurrentSelectIndex", _index);
		}
		
		
	}
	
	public void OnClose()
	{
		if(_objectWindowSelector)
		{
			_objectWindowSelector.SetActive(false);
		}
	}
	
}
