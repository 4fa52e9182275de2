/*
 * Dialog for choosing skill-up targets. Each time it is enabled, the sort is reset to descending
 * with the up arrow shown, and the window is registered with BackButtonManager until it is
 * disabled. Confirm tells the item list to UpdateTargetList before hiding. The grade sort button
 * flips the direction and reapplies it. SetSelectList and SetStuffList pass incoming data on to
 * the item list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharSkillupTargetSelectWindow : MonoBehaviour
{
	public GameObject _objectSelectItemList;
	public GameObject _objectSortButton;
	public GameObject _objectSortButtonImage;

	public string _strUpArrow = "inventoryicon_2";
	public string _strDownArrow = "inventoryicon_9";
	
	/// <summary>
	/// Defaults to true; OnEnable sets it back to true on every opening.
	/// </summary>
	bool _isSortDesecending = true;


	
	void Awake( )
	{
		_objectSortButton.SendMessage( "Sort" );              
	}
	
	void OnEnable( )
	{
		_isSortDesecending = true;
		_objectSortButtonImage.SendMessage( "ChangeSpriteByName", _strUpArrow );
		BackButtonManager.OpenWindow( gameObject );
	}
	
	void OnDisable( )
	{
		BackButtonManager.CloseWindow( gameObject );
	}
	
	public void OnClickCancel( )
	{
		OnClose( );
	}
	
	public void OnClickConfirm( )
	{
		_objectSelectItemList.SendMessage( "UpdateTargetList" );
		OnClose( );
	}
	
	public void OnClickGradeSort( )
	{
		_isSortDesecending = !_isSortDesecending;
		_objectSortButtonImage.SendMessage( "ChangeSpriteByName", ( _isSortDesecending == false ) ? _strDownArrow : _strUpArrow );
		// Same settings as SetSelectList; only the direction flag changes. UpdateGridItem then
		// redraws the list in the new order.
		_objectSelectItemList.SendMessage( "SetSortType", new SortInfoData ( 18, _isSortDesecending, false, 5 ) );
		_objectSelectItemList.SendMessage( "UpdateGridItem" );
	}
	
	private void SetSelectList( List<uint> _targetCharList )
	{
		// The sort type is sent before Initialize, so the first fill uses the current direction.
		_objectSelectItemList.SendMessage( "SetSortType", new SortInfoData ( 18, _isSortDesecending, false, 5 ) );
		_objectSelectItemList.SendMessage( "Initialize", _targetCharList );
	}
	
	private void SetStuffList( List<CharGrowthUpRequestData> _growthUpDataList )
	{
		_objectSelectItemList.SendMessage( "SetStuffList", _growthUpDataList );
	}
	
	private void OnClose( )
	{
		gameObject.SetActive( false );
	}
}
