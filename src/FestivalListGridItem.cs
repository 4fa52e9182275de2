/*
 * Shows one festival entry in a list. It stores a FestivalDataBasic, loads that entry's lobby
 * banner onto the sprite object, and brightens or dims the sprite depending on whether the entry's
 * index matches the selected index. It also tells its own GameObject which issue type to check.
 * Setup and selection arrive by message name, and a click forwards the stored data to the owner
 * object set through SetOwner unless a roulette event is running.
 */
using UnityEngine;

public class FestivalListGridItem : MonoBehaviour
{
	public GameObject _objectOwner;
	public GameObject _objectSprite;

	/// <summary>
	/// Last selected index received. It starts at 0, so an item filled before any selection message
	/// is highlighted only when its _index is 0.
	/// </summary>
	int _selectIndex = 0;

	FestivalDataBasic _basic = null;


	void CreateFestivalDataBasic( FestivalDataBasic _dataBasic )
	{
		_basic = _dataBasic;
		if( _basic == null )
		{
			GameUtil.Log( "FestivalListGridItem.SetData() - FestivalDataBasic is null" );
			return;
		}

		if( _objectSprite != null ) _objectSprite.SendMessage( "ChangeSpriteByPath", _basic._lobbyBannerImagePath );
		
		// Reapplies the stored selection, so an item filled after a selection message still gets
		// the right brightness.
		OnSelectItem( _selectIndex );

		SetIssueButton();
	}


	public void SetOwner( GameObject _owner )
	{
		_objectOwner = _owner;
	}


	public void OnClickButton()
	{
        if (FestivalManager.Instance.IsRouletteEvent) return;
		// The whole data object, not an index, goes to the owner's OnSelectItem handler. SetOwner
		// must have run before a click.
		_objectOwner.SendMessage( "OnSelectItem", _basic );
	}


	void SetIssueButton()
	{
		if( _basic == null )
		{
			return;
		}
		
		// Maps the package type, stored as an int, to an issue type, and any unlisted type gets
		// IT_MAX. IssueCheckOnce is sent only after the type is set.
		switch( _basic._popupType )
		{
		case (int)FestivalPackageType.FPT_ROULETTE:
			gameObject.SendMessage( "SetIssueType", IssueType.IT_TIME_RETENTION );
			break;
		case (int)FestivalPackageType.FPT_LEVELUP1:
			gameObject.SendMessage( "SetIssueType", IssueType.IT_LEVELUP_PACKAGE_REWARD1 );
			break;
		case (int)FestivalPackageType.FPT_LEVELUP2:
			gameObject.SendMessage( "SetIssueType", IssueType.IT_LEVELUP_PACKAGE_REWARD2 );
			break;
		case (int)FestivalPackageType.FPT_DAY_MEMORY:
			gameObject.SendMessage( "SetIssueType", IssueType.IT_DAY_MEMORY_PACKAGE_FREE_REWARD );
			break;
		case (int)FestivalPackageType.FPT_UPDATE_NOTICE:
			gameObject.SendMessage( "SetIssueType", IssueType.IT_UPDATE_EVENT_NOTICE );
			break;
		case (int)FestivalPackageType.FPT_CHAR_EVENT_MISSION:
			gameObject.SendMessage( "SetIssueType", IssueType.IT_CHAR_EVENT_MISSION_REWARD );
			break;
		case (int)FestivalPackageType.FPT_MISSION_CLEAR_EVENT:
			gameObject.SendMessage( "SetIssueType", IssueType.IT_SPECIAL_MISSION_CLEAR );
			break;
		default:
			gameObject.SendMessage( "SetIssueType", IssueType.IT_MAX );
			break;
		}

		gameObject.SendMessage( "IssueCheckOnce" );
	}

	void OnSelectItem( int _index )
	{
		_selectIndex = _index;

		if( _basic == null )
		{
			return;
		}

		// Full white marks the selected entry and half-brightness grey marks the others. Alpha
		// stays 1 either way.
		if( _basic._index == _selectIndex )
		{
			_objectSprite.SendMessage( "SetSpriteColor", new Color( 1f, 1f, 1f, 1f ) );
		}
		else
		{
			_objectSprite.SendMessage( "SetSpriteColor", new Color( 0.5f, 0.5f, 0.5f, 1f ) );
		}
	}
}
