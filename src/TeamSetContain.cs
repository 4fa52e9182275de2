/*
 * Controls the team set tab. Each enable shows the grid panel and pushes the current sort settings
 * to the grid list, and tooltip press and release messages are relayed to that list. Choosing a
 * different sort type re-sorts the list in descending order. Clicking the active type does
 * nothing, so the direction never flips here.
 */
using UnityEngine;

public class TeamSetContain : MonoBehaviour 
{
	public GameObject _objectGridPanel;
	public GameObject _objectGridList;
	public GameObject _objectTutorialButton;
	public GameObject _objectCardWindow;
	public GameObject[] _objectSortButtonList;

	int _currentSortType;
	bool _descending = true;

	/// <summary>
	/// Runs on every enable, so the chosen sort type and direction carry over when the tab is
	/// hidden and shown again.
	/// </summary>
	void OnEnable()
	{
		OnSelect();
	}

	void SelectWindow()
	{
		if ( _objectTutorialButton )
		{
			_objectTutorialButton.SetActive( true );
		}
	}

	void UnSelectWindow()
	{
		_objectGridPanel.SetActive( false );
	}

	void OnSelect()
	{
		if ( _objectGridPanel.activeInHierarchy == false )
		{
			_objectGridPanel.SetActive( true );
		}
		SetSortButtonList();
	}

	//-------> EVENT

	void SelectCharacterViewByCode( int _charCode )
	{
		// Unknown codes are ignored. A found character opens the card viewer at its maximum growth
		// level.
		CharBasic charBasic = CharInfoData.GetCharBasicByCode( _charCode );

		if ( charBasic != null )
		{
			BattleCharData temp = new BattleCharData( GameUtil.ConvertSimpleByCharCode( charBasic._code, ( short ) charBasic._growthInfo._maxLevel, 0 ));

			_objectCardWindow.SetActive( true );
			_objectCardWindow.SendMessage( "SetCharAbilltyGridInfo" , new CharCardModalViewerInfo( (int)CharCardModalType.CCMT_NORMAL , temp ) );
		}
	}

	public void OnCloseCharacterView()
	{
		GameUtil.Log( "OnCloseCharacterViewer" );

	}

	void OnTooltipPress( int _setCode )
	{
		_objectGridList.SendMessage( "OnTooltipPress" , _setCode );
	}

	void OnTooltipRelease()
	{
		_objectGridList.SendMessage( "OnTooltipRelease" );
	}

	void SetSortButtonList()
	{
		for ( int i = 0 , count = _objectSortButtonList.Length ; i < count ; ++i )
		{
			_objectSortButtonList[i].SetActive( true );
			_objectSortButtonList[i].SendMessage( "SetSelectSortButton" , _currentSortType );
			_objectSortButtonList[i].SendMessage( "SetSortDecending" , _descending );
		}

		_objectGridList.SendMessage( "SetSortType" , new SortInfoData( _currentSortType , _descending , false , 5 ) );
	}

	void OnClickSortTypeButton( int _type ) 
	{
		// Re-clicking the active type does nothing, so the direction is never toggled.
		if ( _currentSortType == _type ) return;

		_currentSortType = _type;
		_descending = true;
		
		SetSortButtonList();
	}


}
