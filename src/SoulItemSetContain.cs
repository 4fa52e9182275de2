/*
 * Controls the soul item collection tab. SelectWindow resets sorting to type 0, descending, and
 * shows the grid panel. SetSortButtonList then updates each filter button and new-title icon and
 * sends the sort settings to the grid list. Clicking the current sort type flips the direction,
 * while another type starts again descending.
 */
using UnityEngine;

public class SoulItemSetContain : MonoBehaviour
{
	public GameObject _objectTabMain;
	public GameObject _objectGridPanel;
	public GameObject _objectGridList;
	public GameObject _objectCardWindow;
	public GameObject[] _objectSortButtonList;
	public GameObject[] _NewCharIconList;
	int _currentSortType;
	bool _descending = true;

	void SelectWindow()
	{
		_currentSortType = 0;
		_descending = true;
		if ( _objectGridPanel.activeInHierarchy == false )
		{
			_objectGridPanel.SetActive( true );
		}
		SetSortButtonList();
	}
	
	void UnSelectWindow()
	{
		_objectGridPanel.SetActive( false );
	}
	
	void OnDisable()
	{
		// Hiding the panel is skipped whenever LoadingManager.IsNotChangeLevel returns true.
		if ( LoadingManager.IsNotChangeLevel() ) return;
		
		UnSelectWindow();
	}	

	void SetSortButtonList()
	{
		for ( int i = 0 , count = _objectSortButtonList.Length ; i < count ; ++i )
		{
			// Button i shows only when filter i has dictionary data, and icon i shows only for a
			// non-zero title code. _NewCharIconList must be at least as long as the button list.
			if ( SoulItemDictionaryData.GetCharDictionaryByFilterType( i ) != null)
			{
				_objectSortButtonList[i].SetActive( true );
				_objectSortButtonList[i].SendMessage( "SetSelectSortButton" , _currentSortType );
				_objectSortButtonList[i].SendMessage( "SetSortDecending" , _descending );
			}
			else
			{
				_objectSortButtonList[i].SetActive( false );
			}
			
			NewTitleDictionaryBasic newTitleBasic = SoulItemDictionaryData.GetNewTitleDictionayBasic( i );
			
			if ( newTitleBasic != null && newTitleBasic._titleCode != 0 )
			{
				_NewCharIconList[i].SetActive( true );
				_NewCharIconList[i].SendMessage( "SetTitleCodeObject" , newTitleBasic );
			}
			else
			{
				_NewCharIconList[i].SetActive( false );
			}
		}
		
		_objectGridList.SendMessage( "SetSortType" , new SortInfoData( _currentSortType , _descending , false , 5 ) );
	}
	
	void OnClickSortTypeButton( int _type ) 
	{
		if ( _currentSortType == _type )
		{
			_descending = !_descending;
		}
		else
		{
			_currentSortType = _type;
			_descending = true;
		}
		
		SetSortButtonList();
	}

	void ShowCharViewer( CharBasic _charBasic )
	{
		// Viewer data is built at the character's maximum growth level, cast to byte here.
		BattleCharData temp = new BattleCharData( GameUtil.ConvertSimpleByCharCode( _charBasic._code, ( byte ) _charBasic._growthInfo._maxLevel, 0 ));

		_objectCardWindow.SetActive( true );
		_objectCardWindow.SendMessage( "SetCharAbilltyGridInfo" , new CharCardModalViewerInfo( (int)CharCardModalType.CCMT_NORMAL , temp ) );
	}




}
