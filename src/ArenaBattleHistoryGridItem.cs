/*
 * Renders one recycled row of the scrolling history list. Awake creates one leader icon per team;
 * the list sends SetEventTrigger once, then SetTabType and SetData whenever it assigns a record to
 * this row. SetData fills the labels, picks rank or rating display, draws both leader icons and
 * marks records already viewed. Clicks on the row are forwarded by message to the event trigger
 * object, which is the list.
 */
using UnityEngine;

public class ArenaBattleHistoryGridItem : MonoBehaviour 
{
	public GameObject			_objectTitle;
	public GameObject			_objectViewCount;
	public GameObject			_objectBlueID;
	public GameObject			_objectBlueRank;
	public GameObject			_objectBlueRating;
	public GameObject			_objectBlueRatingSort;
	public GameObject			_objectRedID;
	public GameObject			_objectRedRank;
	public GameObject			_objectRedRating;
	public GameObject			_objectRedRatingSort;
	public GameObject			_objectVictoryTitle;
	public GameObject			_objectInfoButton;
	public Transform			_transformBlueIcon;
	public Transform			_transformRedIcon;
	public Vector3			_charIconScale = new Vector3( 0.66f, 0.66f, 1.0f );
	public Vector3			_victoryTitlePos;


	private int							_tabType; 
	private GameObject					_objectBlueCharIcon;
	private GameObject					_objectRedCharIcon;
	private GameObject					_objectEventTrigger;
	private ArenaBattleHistoryBasic		_arenaBattleHistoryBasic;
	

	void Awake()
	{
		// The two icons are created once and reused each time the row is given a new record.
		_objectBlueCharIcon = Instantiate( Resources.Load( "Prefabs/Icon/CharSimpleIcon" ) ) as GameObject;
		Transform transformItem = _objectBlueCharIcon.transform;
		
		transformItem.parent = _transformBlueIcon;
		transformItem.localPosition = Vector3.zero;
		transformItem.localScale = _charIconScale;
		
		_objectRedCharIcon = Instantiate( Resources.Load( "Prefabs/Icon/CharSimpleIcon" ) ) as GameObject;
		transformItem = _objectRedCharIcon.transform;
		
		transformItem.parent = _transformRedIcon;
		transformItem.localPosition = Vector3.zero;
		transformItem.localScale = _charIconScale;
	}

	public void OnClickHistoryInfo()
	{
		if( null == _arenaBattleHistoryBasic )
		{
			return;
		}

		// Clicks are dropped when no trigger has been set or the trigger is inactive in the
		// hierarchy.
		if( null != _objectEventTrigger && true == _objectEventTrigger.activeInHierarchy )
		{
			_objectEventTrigger.SendMessage( "OnHistoryInfo", _arenaBattleHistoryBasic );
		}
	}

	/// <summary>
	/// The blue and red buttons forward their player's owner index to the trigger as OnUserInfo.
	/// </summary>
	public void OnClickBlueUserInfo()
	{
		OnUserInfo( _arenaBattleHistoryBasic.BlueIndex );
	}
	
	public void OnClickRedUserInfo()
	{
		OnUserInfo( _arenaBattleHistoryBasic.RedIndex );
	}

	private void OnUserInfo( uint _ownerIndex )
	{
		if( null != _objectEventTrigger && true == _objectEventTrigger.activeInHierarchy )
		{
			_objectEventTrigger.SendMessage( "OnUserInfo", _ownerIndex );
		}
	}

#region [ EventMessage ]

	private void SetEventTrigger( GameObject _objectEventTrigger )
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	private void SetTabType( int _tabType )
	{
		this._tabType = _tabType;
	}
	
	private void SetData( ArenaBattleHistoryBasic _basic )
	{
		if( null == _basic )
		{
			return;
		}

		_arenaBattleHistoryBasic = _basic;
		
		_objectTitle.SendMessage( "SetText", BattleHistoryData.GetTitleText( _basic, _tabType ) );
		_objectViewCount.SendMessage( "SetText", LocalTextData.GetLocalText( 1944 ).Replace( "@", _basic.ViewCount.ToString() ) );
		_objectBlueID.SendMessage( "SetText", _basic.BlueID );
		_objectRedID.SendMessage( "SetText", _basic.RedID );

		// Here the display is chosen by the sign of StepType, not by tournament mode: a negative
		// value shows ratings, and zero or above shows ranks.
		int nRankType = _arenaBattleHistoryBasic.StepType;
		if( nRankType < 0 )
		{
			_objectBlueRank.SetActive( false );
			_objectRedRank.SetActive( false );

			_objectBlueRatingSort.SetActive( true );
			_objectRedRatingSort.SetActive( true );
			
			_objectBlueRating.SendMessage( "SetText", LocalTextData.GetLocalText( 1888 ).Replace( "@", _basic.BlueRating.ToString() ) );
			_objectRedRating.SendMessage( "SetText", LocalTextData.GetLocalText( 1888 ).Replace( "@", _basic.RedRating.ToString() ) );
			
			_objectBlueRatingSort.SendMessage( "Sort" );
			_objectRedRatingSort.SendMessage( "Sort" );
		}
		else
		{	
			_objectBlueRatingSort.SetActive( false );
			_objectRedRatingSort.SetActive( false );
			
			_objectBlueRank.SetActive( true );
			_objectRedRank.SetActive( true );

			_objectBlueRank.SendMessage( "SetText", LocalTextData.GetLocalText( 3073 ).Replace( "@", _basic.BlueRank.ToString() ) );
			_objectRedRank.SendMessage( "SetText", LocalTextData.GetLocalText( 3073 ).Replace( "@", _basic.RedRank.ToString() ) );
		}

		SetCharIcon();	
		SetAlreadyView();
	}

	private void SetCharIcon()
	{	
		SimpleBattleData blueData = _arenaBattleHistoryBasic.BluePlayerInfoBasic.GetLeaderCharData();
		CharBasic blueCharBasic = blueData.GetCharBasic();
		
		// When the leader's character data cannot be found, the icon is hidden and the character
		// code is logged instead of drawn.
		if( null == blueCharBasic )
		{
			_objectBlueCharIcon.SetActive( false );
			GameUtil.Log( "_charBasic is null : Code : " + blueData._code );
		}
		else
		{
			_objectBlueCharIcon.SetActive( true );
			_objectBlueCharIcon.SendMessage( "OnColliderEnabled", false );
			_objectBlueCharIcon.SendMessage( "SetCharPath", blueCharBasic.GetCharDesignBasic( blueData._costumeCode )._uiIconImageName );
			_objectBlueCharIcon.SendMessage( "SetCharType", blueCharBasic._type );
			_objectBlueCharIcon.SendMessage( "SetStar", blueCharBasic );
			_objectBlueCharIcon.SendMessage( "SetFrame", blueData._magicValue1 );
		}

		SimpleBattleData redData = _arenaBattleHistoryBasic.RedPlayerInfoBasic.GetLeaderCharData();
		CharBasic redCharBasic = redData.GetCharBasic();
		
		if( null == redCharBasic )
		{
			_objectRedCharIcon.SetActive( false );
			GameUtil.Log( "_charBasic is null : Code : " + redData._code );
		}
		else
		{
			_objectRedCharIcon.SetActive( true );
			_objectRedCharIcon.SendMessage( "OnColliderEnabled", false );
			
			// The red side uses the alternate image name unless it is "none". For example, with
			// _uiIconImageName "a" and _uiIconImageNameR "none" the path stays "a"; any other
			// value of _uiIconImageNameR replaces it.
			string resKeyString = redCharBasic.GetCharDesignBasic( redData._costumeCode )._uiIconImageName;
			
			if( "none" != redCharBasic.GetCharDesignBasic( redData._costumeCode )._uiIconImageNameR )
			{
				resKeyString = redCharBasic.GetCharDesignBasic( redData._costumeCode )._uiIconImageNameR;
			}
			
			_objectRedCharIcon.SendMessage( "SetCharPath", resKeyString );
			_objectRedCharIcon.SendMessage( "SetCharType", redCharBasic._type );
			_objectRedCharIcon.SendMessage( "SetStar", redCharBasic );
			_objectRedCharIcon.SendMessage( "SetFrame", redData._magicValue1 );
			_objectRedCharIcon.SendMessage( "SetCharRotate", true );
		}
	}

	private void SetAlreadyView()
	{
		// For a viewed record the victory title is reparented under the winner's icon, with
		// WinTeam 1 meaning blue and any other value meaning red. Scale and position are set after
		// reparenting so they apply in the new parent's space. The info button gets SetWidgetColor
		// false for viewed records and true for unviewed ones.
		if( true == _arenaBattleHistoryBasic.IsView )
		{
			_objectVictoryTitle.SetActive( true );
			Transform transformVictoryTitle = _objectVictoryTitle.transform;
			transformVictoryTitle.parent = _arenaBattleHistoryBasic.WinTeam == 1 ? _transformBlueIcon : _transformRedIcon;
			transformVictoryTitle.localScale = Vector3.one;
			transformVictoryTitle.localPosition = _victoryTitlePos;					
			_objectInfoButton.SendMessage( "SetWidgetColor", false );
		}
		else
		{
			_objectVictoryTitle.SetActive( false );
			_objectInfoButton.SendMessage( "SetWidgetColor", true );
		}
	}

#endregion
}
