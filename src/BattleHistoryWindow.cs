/*
 * Top-level battle history window. Awake maps each container to its battle mode and builds one tab
 * per entry from BattleHistoryData. A tab click sends OpenBattleHistoryContain, which swaps the
 * visible container, hands it the record and moves the focus mark. OnDisable hides the current
 * container and clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleHistoryWindow : MonoBehaviour 
{
	public float				_distanceY;
	public Transform			_transformTabItem;
	public GameObject[]			_objectHistoryContainArray;


	private GameObject											_objectCurrentShowContain;
	private BattleHistoryBasic									_battleHistoryBasic;
	private List<GameObject>									_tabItemList = new List<GameObject>();
	private Dictionary<BattleModeType, GameObject>				_historyContainTable = new Dictionary<BattleModeType, GameObject>();

#region [ Unity Override ]

	void Awake()
	{
		int i = 0;
		int j = _objectHistoryContainArray.Length;

		for( ; i < j; ++i )
		{
			// Array entries without a container component are skipped.
			BattleHistoryContainBase historyContain = GameUtil.GetSafeComponent<BattleHistoryContainBase>( _objectHistoryContainArray[i] );

			if( null == historyContain )
			{
				continue;
			}

			// Dictionary.Add throws if two containers share the same battle mode type.
			_historyContainTable.Add( historyContain._battleModeType, _objectHistoryContainArray[i] );
		}

		List<BattleHistoryBasic> historyBasicList = BattleHistoryData.GetBattleHistoryList();

		for( int m = historyBasicList.Count, n = 0; n < m; ++n )
		{
			GameObject obj = Instantiate( Resources.Load( "Prefabs/BattleHistory/BattleHistoryTabItem", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;

			Transform transformItem = obj.transform;
			
			transformItem.parent = _transformTabItem;
			transformItem.localScale = Vector3.one;
			// Tabs are stacked n * _distanceY apart; with _distanceY of -50, tab 2 sits at y =
			// -100.
			transformItem.localPosition = new Vector3( 0.0f, n * _distanceY, 0.0f );
			obj.SendMessage( "SetEventTrigger", gameObject );
			obj.SendMessage( "SetData", historyBasicList[n] );
			_tabItemList.Add( obj );
		}
	}

	void OnDisable()
	{
		if( null != _objectCurrentShowContain )
		{
			_objectCurrentShowContain.SetActive( false );
		}
		// Clearing the selection lets the same tab open its container again the next time the
		// window is shown.
		_battleHistoryBasic = null;
		_objectCurrentShowContain = null;
	}

#endregion

#region [ EventMessage ]

		private void OpenBattleHistoryContain( BattleHistoryBasic _basic )
		{
			if( null != _battleHistoryBasic )
			{
				// Clicking the tab that is already open does nothing.
				if( _battleHistoryBasic == _basic )
				{
					return;
				}
			}

			GameObject objectHistory = null;
			
			// The record's _index is read as a battle mode type to find its container; when none
			// matches, the current view and selection stay unchanged.
			if( !_historyContainTable.TryGetValue( (BattleModeType)_basic._index, out objectHistory ) )
			{
				return;
			}

			_battleHistoryBasic = _basic;
			
			if( null != _objectCurrentShowContain )
			{
				_objectCurrentShowContain.SetActive( false );
			}
			
			if( null != objectHistory )
			{
				objectHistory.SetActive( true );
				objectHistory.SendMessage( "SetData", _battleHistoryBasic );
			}
			
			_objectCurrentShowContain = objectHistory;

			// Every tab receives the new index so only the selected one keeps its focus mark.
			for( int i = 0, count = _tabItemList.Count; i < count; ++i )
			{
				_tabItemList[i].SendMessage( "SetFocus", _battleHistoryBasic._index );
			}
		}

#endregion
}
