/*
 * Popup for choosing upgrade targets: it passes sort settings, the target list and the stuff list
 * on to the item list object, and registers with BackButtonManager while enabled. Each grade-sort
 * click flips the order and swaps the arrow sprite, and confirming makes the item list update its
 * targets before the window closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharUpgradeTargetSelectWindow : MonoBehaviour {

	public GameObject	_objectSelectItemList = null;
	public GameObject	_objectSortButton = null;
	public GameObject	_objectSortButtonImage = null;

	/// <summary>
	/// Reset to ascending with the up arrow each time the window opens.
	/// </summary>
	private bool		_isSortDesecending = false;

	public string _strUpArrow		= "inventoryicon_2";
	public string _strDownArrow		= "inventoryicon_9";

	private void Awake() {
		_objectSortButton.SendMessage( "Sort" );
	}

	private void OnEnable() {
		_isSortDesecending = false;
		_objectSortButtonImage.SendMessage( "ChangeSpriteByName", _strUpArrow );
		BackButtonManager.OpenWindow( gameObject );
	}

	private void OnDisable() {
		BackButtonManager.CloseWindow( gameObject );
	}

	public void OnClickCancel() {
		OnClose();
	}

	public void OnClickConfirm() {
		_objectSelectItemList.SendMessage( "UpdateTargetList" );
		OnClose();
	}

	public void OnClickGradeSort() {
		_isSortDesecending = !_isSortDesecending;
		_objectSortButtonImage.SendMessage( "ChangeSpriteByName", _isSortDesecending ? _strDownArrow : _strUpArrow );
		_objectSelectItemList.SendMessage( "SetSortType", new SortInfoData( (int)SortInfoData.SortType.ST_GRADE, _isSortDesecending, false, (int)Grade.GT_ULTRA ) );
		_objectSelectItemList.SendMessage( "UpdateGridItem" );
	}

	// 외부 호출
	private void SetSelectList( List<uint> _targetCharList ) {
		// The sort type is set before Initialize so the list is built in the current order.
		_objectSelectItemList.SendMessage( "SetSortType", new SortInfoData( (int)SortInfoData.SortType.ST_GRADE, _isSortDesecending, false, (int)Grade.GT_ULTRA ) );
		_objectSelectItemList.SendMessage( "Initialize", _targetCharList );
	}

	private void SetStuffList( List<CharGrowthUpRequestData> _growthUpDataList ) {
		_objectSelectItemList.SendMessage( "SetStuffList", _growthUpDataList );
	}

	private void OnClose() {
		gameObject.SetActive( false );
	}
}
