/*
 * Shows a guild's waiting members in a wrap-around list that reuses a fixed pool of seven row
 * objects. Awake builds and hides the pool and hooks the wrap content's item callback.
 * SetManagementGrid must run before any item callback needs data: it loads the waiting list, sets
 * the index range and resets positions, and OnInitializeItem then fills each recycled row from
 * that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWaitingMemberGridList : MonoBehaviour {

	public GameObject _objectPanel;
	public GameObject _objectContain;
	public GameObject _objectEmpty;

	private UIWrapContent _uiWrapContent;
	private GuildHomeBasic _basic;
	private List<GameObject> _itemList = new List<GameObject>();
	private List<GuildMemberBasic> _waitMemberBasicList;
	private int _maxGridItem = 7;

	void Awake() {
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform objTransform = transform;

		for( int i = 0; i < _maxGridItem; i++ ) {
			GameObject obj = Instantiate(Resources.Load("Prefabs/GuildGUI/ManagementItem",typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

			Transform trans = obj.transform;
			trans.parent = objTransform;
			trans.localScale = new Vector3( 1f, 1f, 1f );
			trans.localPosition = Vector3.zero;

			obj.SendMessage( "SetEventTrigger", _objectContain );

			obj.SetActive( false );

			_itemList.Add( obj );
		}
	}

	void SetManagementGrid( GuildHomeBasic _data ) {
		_basic = _data;

		_waitMemberBasicList = _basic.GetWaitMemberBasicList();

		_objectEmpty.SetActive( _waitMemberBasicList.Count == 0 );

		if( _objectEmpty.activeInHierarchy ) {
			_objectEmpty.SendMessage( "SetText", LocalTextData.GetLocalText( 779 ) );
		}

		// Indices run from 0 down to -(count-1), so three members give minIndex -2 and real
		// indices 0, -1, -2, which OnInitializeItem maps back to list entries 0, 1, 2 with
		// Mathf.Abs.
		_uiWrapContent.minIndex = -( _waitMemberBasicList.Count - 1 );
		_uiWrapContent.maxIndex = 0;

		gameObject.SendMessage( "ResetChildPositions" );

		if( _objectPanel != null ) {
			_objectPanel.SendMessage( "Init" );
		}
	}

	void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex ) {
		if( gameObject.activeInHierarchy == false ) {
			return;
		}

		int max = _waitMemberBasicList.Count;
		int index = Mathf.Abs( _realIndex );

		// Rows whose index falls past the end of the list are hidden rather than filled.
		if( index < max ) {
			_objectGrid.SetActive( true );
			_objectGrid.SendMessage( "SetWaitMember", _waitMemberBasicList[index] );	
		}
		else {
			_objectGrid.SetActive( false );
		}
	}

	void UpdateGridList() {
		_uiWrapContent.UpdateAllItem();
	}
}
