/*
 * Shows one reward row in the repeat result list. The grid calls SetRepeatRewardItem by
 * SendMessage; it first resets the icon, overlay icons and name position. A switch on the reward's
 * element type then builds the icon path, overlay paths, name and count text. After that, the
 * non-empty values are applied to the sprites and labels, and a "Sort" message goes to this
 * object.
 */
using UnityEngine;

public class BattleRepeatGridItem : MonoBehaviour
{
	#region EDITOR_VARIABLE
	public GameObject	_objectIcon;
	public GameObject	_objectIconUpper;
	public GameObject	_objectIconUnder;

	public UILabel		_labelItemName;
	public UILabel		_labelItemCount;

	/// <summary>
	/// Name label positions: _defaultPos normally, and _extendPos when the row has no icon.
	/// </summary>
	public Vector3		_defaultPos;
	public Vector3		_extendPos;

	public GameObject	_objectSubInfoLabel;
	#endregion

	#region VARIABLE
	private BattleRewardBasic	_repeatBasic	= null;
	#endregion

	#region UNITY_DEFAULT_FUNCTION
	private void OnDisable()
	{
		// Drops the reward reference when the pooled row is hidden.
		_repeatBasic	= null;
	}
	private void SetRepeatRewardItem( BattleRewardBasic _basic )
	{
		_repeatBasic = _basic;

		_objectIcon.SetActive( true );
		_objectIconUpper.SetActive( false );
		_objectIconUnder.SetActive( false );
		_labelItemName.transform.localPosition = _defaultPos;

		string			_icon		= string.Empty;
		string			_iconUpper	= string.Empty;
		string			_iconUnder	= string.Empty;
		string			_name		= string.Empty;				
		string			_count		= string.Empty;

		_objectSubInfoLabel.SetActive( false );

		// Element types with no case here leave the icon, name and count empty, so the labels are
		// cleared and no sprite is changed.
		switch( ( ElementType )_repeatBasic._eType )
		{
		case ElementType.ET_CHAR:
			{
				CharBasic		_charBasic	= CharInfoData.GetCharBasicByCode( _repeatBasic._code );
				if( _charBasic	!= null )
				{
					_icon					= _charBasic.GetCharDesignBasic( 0 )._uiIconImageName;
					_name					= _charBasic._name;
				}
				// "n0" adds group separators with no decimals, e.g. 12345 shows as "×12,345" with
				// the current culture's separator.
				_count						= string.Format( "×{0:n0}" , _repeatBasic._count );
			}
			break;
		case ElementType.ET_EQUIP:
			{
				if( _repeatBasic._equipBasic == null )
				{
					// Returns before any sprite or label text is written for this row.
					return;
				}

				_icon							= _repeatBasic._equipBasic._mainBasic._imageName;
				_name							= _repeatBasic._equipBasic._mainBasic.GetStarName();
				if( _repeatBasic._equipBasic._mainBasic.IsDuelImg() == true )
				{
					// Duel-style equipment also gets a second image as the under-layer icon.
					_iconUnder					= _repeatBasic._equipBasic._mainBasic._imageName2;
				}

				_count							= string.Format( "×{0:n0}" , _repeatBasic._count );
			}
			break;
		case ElementType.ET_RESOURCES:
			{
				ResourcesBasic		_tempBasic		= ResourcesData.GetResourcesBasicByCode( _repeatBasic._code );
				if( _tempBasic != null )
				{
					_icon						= _tempBasic._imageBigIcon;
					_name						= _tempBasic._nameNoneBB;

					if( ( string.IsNullOrEmpty( _tempBasic._imageBigIconUnder ) == false ) || _tempBasic._imageBigIconUnder != "none" )
					{
						_iconUnder	= _tempBasic._imageBigIconUnder;
					}
					if( ( string.IsNullOrEmpty( _tempBasic._imageBigIconUpper ) == false ) || _tempBasic._imageBigIconUpper != "none" )
					{
						_iconUpper	= _tempBasic._imageBigIconUpper;
					}
				}
				_count							= string.Format( "×{0:n0}" , _repeatBasic._count );
			}
			break;
		case ElementType.ET_RANDOM_BOX:
			{
				RandomBoxBasic		_tempBasic		= RandomBoxData.GetRandomBoxBasic( _repeatBasic._code );
				if( _tempBasic != null )
				{
					_icon						= _tempBasic._imageObjectExtend;
					_name						= _tempBasic._nameNoneBB;
				}
				_count							= string.Format( "×{0:n0}" , _repeatBasic._count );
			}
			break;
		case ElementType.ET_EX_DUEL_TIER:
			{
				DuelBattleTierBasic		_tempBasic		= DuelModeManager.GetCurrentDuelTierBasic();
				if( _tempBasic != null )
				{
					_icon						= _tempBasic._tierIconPath;
				}
				_name							= LocalTextData.GetLocalText( 1406 );
				// Tier rows show the two tier values in a sub-label, and the count as a signed
				// change instead of "×n".
				_objectSubInfoLabel.SetActive( true );
				_objectSubInfoLabel.SendMessage( "SetText" , string.Format( "({0}{1}/{2}{3})" , _repeatBasic._magicValue1 , LocalTextData.GetLocalText( 14 ) ,
																																  _repeatBasic._magicValue2 , LocalTextData.GetLocalText( 15 ) ) );
				_count							= GetStringIncreaceValue( _repeatBasic._count );
			}
			break;
		case ElementType.ET_EX_NEW_STAR_DUEL_TIER:
			{
				NewStarDuelTierBasic		_tempBasic		= NewStarDuelManager.GetCurrentDuelTierBasic();
				if( _tempBasic != null )
				{
					_icon						= _tempBasic._tierIconPath;
				}
				_name							= LocalTextData.GetLocalText( 1406 );
				_objectSubInfoLabel.SetActive( true );
				_objectSubInfoLabel.SendMessage( "SetText" , string.Format( "({0}{1}/{2}{3})" , _repeatBasic._magicValue1 , LocalTextData.GetLocalText( 14 ) ,
																																  _repeatBasic._magicValue2 , LocalTextData.GetLocalText( 15 ) ) );
				_count							= GetStringIncreaceValue( _repeatBasic._count );
			}
			break;
		case ElementType.ET_EX_REFUND_MOMENT:
			{
				// The fixed element id 11 is passed to pick the image for this refund row.
				_icon							= ElementResourceData.GetElementResourceUiImagePath( 11 , 0 , 1 );
				_name							= LocalTextData.GetLocalText( 1791 );
				_count							= string.Format( "×{0:n0}" , _repeatBasic._count );
			}
			break;
		case ElementType.ET_EX_REFUND_GROWTH_DAILYWIN:
			{
				// This row has no icon, so the name moves to _extendPos to fill the space.
				_objectIcon.SetActive( false );
				_labelItemName.transform.localPosition	= _extendPos;
				_name							= LocalTextData.GetLocalText( 1792 );
				_count							= string.Format( "×{0:n0}" , _repeatBasic._count );
			}
			break;

		case ElementType.ET_DUELSWORD:
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:		
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:	
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:		
		case ElementType.ET_ARENASWORD:	
		case ElementType.ET_EXP:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
			{
				// Each of these currencies looks up its icon and name by its own element type
				// value.
				_icon							= ElementResourceData.GetElementResourceUiImagePath( _repeatBasic._eType , 0 , 1 );
				_name							= LocalTextData.GetCurrencyNameNoneBB( _repeatBasic._eType );
				_count							= string.Format( "×{0:n0}" , _repeatBasic._count );
			}
			break;
		}

		if( string.IsNullOrEmpty( _icon ) == false )
		{
			_objectIcon.SendMessage( "ChangeSpriteByPath" , _icon );
		}
		// An empty path and the text "none" both mean no overlay, so the overlay stays hidden as
		// reset at the top.
		if( ( string.IsNullOrEmpty( _iconUpper ) == false ) && ( _iconUpper != "none" ) )
		{
			_objectIconUpper.SetActive( true );
			_objectIconUpper.SendMessage( "ChangeSpriteByPath" , _iconUpper );
		}
		if( ( string.IsNullOrEmpty( _iconUnder ) == false ) && ( _iconUnder != "none" ) )
		{
			_objectIconUnder.SetActive( true );
			_objectIconUnder.SendMessage( "ChangeSpriteByPath" , _iconUnder );
		}

		_labelItemName.text					= _name;
		_labelItemCount.text 				= _count;

		// UI on/off 처리
		gameObject.SendMessage( "Sort" );
	}
	/// <summary>
	/// Formats a tier change: 0 gives "-", 3 gives "+3", and -2 gives "-2", because a negative
	/// number already carries its sign.
	/// </summary>
	private string GetStringIncreaceValue( int _increaceRating )
	{
		// -
		if( _increaceRating == 0 )
		{
			return "-";
		}
		// +
		if( _increaceRating > 0 )
		{
			return string.Concat( "+" , _increaceRating.ToString() );
		}
		// -
		return _increaceRating.ToString();
	}
	#endregion
}
