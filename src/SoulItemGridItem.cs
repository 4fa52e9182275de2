/*
 * Drives one cell of the soul item inventory grid. Awake places a soul item icon prefab under the
 * cell, and SetSoulItemInvenBasic then either fills the cell from an inventory entry or clears it.
 * Three pieces of state shape the fill: the management type, the optional target character and the
 * list of selected indexes. SetValueType and SetSelectIndexList reapply their state at once, while
 * SetTargetCharBasic only takes effect on the next fill. SetEventTrigger must arrive before the
 * fill, because the trigger is handed to the icon only then. A click clears the entry's new flag
 * and reports its index to the trigger object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulItemGridItem : MonoBehaviour
{
	public GameObject _objectSelectCheck;
	public GameObject _objectLineEffect;
	public GameObject _objectResouceIcon;
	public GameObject _objectResouceValue;
	public UILabel _valueLabel;
	public GameObject _objectSort;
	public GameObject _objectNew;
	public GameObject _objectLock;

	public Color _greenTop;
	public Color _greenBot;
	public Color _redTop;
	public Color _redBot;
	public Color _whiteTop;
	public Color _whiteBot;

	/// <summary>
	/// Local placement of the spawned icon, plus the background scale sent to it on every fill.
	/// </summary>
	public Vector3 _itemIconPos;
	public Vector3 _itemIconScale;
	public Vector3 _itemIconBackgroundScale;

	public GameObject _objectSoulItemInfo;

	public GameObject _objectCharIcon;

	/// <summary>
	/// Icon instance created in Awake. Every fill and clear path toggles it, so Awake must run
	/// before any setter message arrives.
	/// </summary>
	GameObject _objectItemIcon;
	GameObject _objectEventTrigger;
	CharBasic _targetCharBasic;
	SoulItemInvenBasic _soulItemInvenBasic;

	/// <summary>
	/// Sprite path for the sell price icon, resolved once in Awake and reused on every sell-mode
	/// fill.
	/// </summary>
	string _goldIcon = string.Empty;

	/// <summary>
	/// Indexes of the selected entries, kept so that each refill reapplies the highlight. It may be
	/// null.
	/// </summary>
	List<uint> _selectIndexList;
	InvenManagementType _managementType;
	void Awake()
	{
		_goldIcon = ElementResourceData.GetElementResourceIconPath( 7 , 0 );

		_objectItemIcon = Instantiate(Resources.Load( "Prefabs/Icon/SoulItemIcon" , typeof( GameObject ) ) as GameObject ,
		                             Vector3.zero , Quaternion.identity ) as GameObject ;

		Transform t = _objectItemIcon.transform;
		t.parent         = transform;
		t.localPosition  = _itemIconPos;
		t.localScale     = _itemIconScale;
		
		_objectItemIcon.SendMessage( "OnColliderEnabled" , false );
		_objectItemIcon.SetActive( false );
	}

	void OnDisable()
	{
		// With the target dropped, a re-enabled cell treats every item as usable until a new
		// target is set and the cell is refilled.
		_targetCharBasic = null;
	}

	 void SetEventTrigger( GameObject _object )
	{
		_objectEventTrigger = _object;
	}

	 void SetTargetCharBasic( CharBasic _basic )
	{
		_targetCharBasic = _basic;
	}
	 void SetSoulItemInvenBasic( SoulItemInvenBasic _basic )
	{
		_soulItemInvenBasic = _basic;

		// A null entry goes to SetEmpty, which hides every indicator of the cell.
		if ( _soulItemInvenBasic != null )
		{
			_objectItemIcon.SetActive( true );


			// The index is sent before the data lookups, so the icon already has it even when a
			// lookup below fails and returns early.
			_objectItemIcon.SendMessage( "SetUniqueIndex" , _soulItemInvenBasic.GetIndex() );
			_objectItemIcon.SendMessage( "SetEventTrigger" , _objectEventTrigger );

			_objectItemIcon.SendMessage( "SetBackGoundSacle" , _itemIconBackgroundScale );


			SoulItemBasic itemBasic = _soulItemInvenBasic.GetBasic();
			// On a missing record, a message box is raised if the manager exists, and the rest of
			// the fill is skipped, including state badges and selection.
			if ( itemBasic == null )
			{
				if ( FindObjectManager.instance ) FindObjectManager.instance.SetMessageBox( new MessageBoxData( "NotFound Xml SoulItemBasic : index = " + _soulItemInvenBasic.GetIndex() ) );
				return;
			}
			_objectItemIcon.SendMessage( "SetSoulItemExtendsData" , new SoulItemExtendsData( _soulItemInvenBasic.GetBasic() , _soulItemInvenBasic.GetLevel() ) );

			CharBasic charBasic = CharInfoData.GetCharBasicByUniqueCode( itemBasic._charUniqueCode);
			if ( charBasic == null )
			{
				if ( FindObjectManager.instance ) FindObjectManager.instance.SetMessageBox( new MessageBoxData( "NotFound Xml CharBasic : unicode = " + itemBasic._charUniqueCode ) );
				return;
			}

			_objectCharIcon.SetActive(true);
			_objectCharIcon.SendMessage( "ChangeSpriteByPath" , charBasic.GetCharDesignBasic(0)._uiIconImageName );

			// Normal mode shows the info panel and hides the price. Every other mode hides the
			// info panel and shows the resource icon and value instead.
			if ( _managementType == InvenManagementType.IMT_NORMAL )
			{
				_objectSelectCheck.SetActive( false );
				_objectItemIcon.SendMessage( "SetDisable" , false );
				_objectLineEffect.SetActive(false);
				_objectResouceIcon.SetActive( false );
				_objectResouceValue.SetActive( false );


				// With a target, usability comes from whether the item is usable by that
				// character's unique code. With no target, every item counts as usable.
				if ( _targetCharBasic != null )
				{
					_objectItemIcon.SendMessage( "SetUsable" , _soulItemInvenBasic.GetBasic().IsUseAbleByUnicode( _targetCharBasic.GetUniqueCode())  );
				}
				else
				{
					_objectItemIcon.SendMessage( "SetUsable" , true  );
				}


				_objectSoulItemInfo.SetActive( true );
				_objectSoulItemInfo.SendMessage( "SetSoulItemInfoByInven" , _soulItemInvenBasic );
			}
			else
			{
				_objectSoulItemInfo.SetActive( false );
				_objectResouceIcon.SetActive( true );
				_objectResouceValue.SetActive( true );

				_valueLabel.gradientTop = _whiteTop;
				_valueLabel.gradientBottom = _whiteBot;

				// Only sell mode sets the gold icon and the sale price, which is computed from the
				// entry's level. Other non-normal modes leave the label text as it was.
				if ( _managementType == InvenManagementType.IMT_SELL)
				{
					_objectResouceIcon.SendMessage( "ChangeSpriteByPath" , _goldIcon );
					_objectResouceIcon.SendMessage( "MakePixelPerfect" );
					_valueLabel.text = _soulItemInvenBasic.GetBasic().GetSaleValue(_soulItemInvenBasic.GetLevel() ).ToString();
				}
				_objectSort.SendMessage("Sort");
				// In the non-normal modes, a locked entry is shown both unusable and disabled.
				if ( _soulItemInvenBasic.IsLock() == true )
				{
					_objectItemIcon.SendMessage( "SetUsable" , false );
					_objectItemIcon.SendMessage( "SetDisable" , true );
				}
				else
				{
					_objectItemIcon.SendMessage( "SetUsable" , true );
					_objectItemIcon.SendMessage( "SetDisable" , false );
				}
			}

			// State badges and the selection pass run last. The selection pass can override the
			// disable flag set above.
			SetInvenState();
			SetSelectIndexList( _selectIndexList );
		}
		else
		{
			SetEmpty();
		}
	}

	 /// <summary>
	 /// Clears the entry and hides every indicator. The trigger, target and selection list are kept
	 /// for the next fill.
	 /// </summary>
	 void SetEmpty()
	{
		_soulItemInvenBasic = null;
		_objectItemIcon.SetActive( false );

		_objectSoulItemInfo.SetActive( false );
	
		_objectCharIcon.SetActive(false);
		_objectResouceIcon.SetActive( false );
		_objectSelectCheck.SetActive( false );
		_objectResouceValue.SetActive( false );
		_objectNew.SetActive( false );
		_objectLock.SetActive( false );
		_objectLineEffect.SetActive(false);
	}

	 /// <summary>
	 /// Changing the mode refills the cell with its current entry, or clears it when there is none.
	 /// </summary>
	 void SetValueType( InvenManagementType _type )
	{
		_managementType = _type;

		SetSoulItemInvenBasic( _soulItemInvenBasic );
	}

	void SetSelectIndexList( List<uint> _list )
	{
		_selectIndexList = _list;

		// Linear search for this entry's index, where the first match decides the look and
		// returns. For example, in sell mode with the list {12, 40} and entry 40, the icon is
		// disabled and both the check mark and the line effect appear.
		if ( _selectIndexList != null && _soulItemInvenBasic != null)
		{
			for ( int i = 0 ; i < _selectIndexList.Count ; ++i )
			{
				if ( _selectIndexList[i] == _soulItemInvenBasic.GetIndex() )
				{
					// Sell and disassemble selections disable the icon and show the check mark.
					// Any other mode only draws the line effect and keeps the icon enabled.
					if ( _managementType == InvenManagementType.IMT_SELL || _managementType == InvenManagementType.IMT_DISASSEMBLE )
					{
						_objectItemIcon.SendMessage( "SetDisable" , true );
						_objectLineEffect.SetActive(true);
						_objectSelectCheck.SetActive( true );
					}
					else
					{
						_objectItemIcon.SendMessage( "SetDisable" , false );
						_objectLineEffect.SetActive(true);
						_objectSelectCheck.SetActive( false );
					}
					return;
				}
			}
		}		
		// No match or no list: the check and line are cleared, and the disable flag is reset only
		// while an entry is shown.
		if ( _soulItemInvenBasic != null && _objectItemIcon.activeSelf )
		{
			_objectItemIcon.SendMessage( "SetDisable" , false );
		}
		_objectSelectCheck.SetActive( false );
		_objectLineEffect.SetActive(false);
	}

	//-----------> Event

	public void OnClickSoulItemIcon()
	{
		// Clicks are ignored until both a trigger and an entry exist. Before the trigger is told,
		// NEW becomes NORMAL and NEW_LOCK becomes LOCK in the inventory manager, so the lock
		// survives the first click.
		if ( _objectEventTrigger == null ) return;
		if ( _soulItemInvenBasic == null ) return;

		if ( _soulItemInvenBasic.GetState() == (int)SoulItemInvenState.SIIS_NEW)
		{
			SoulItemInvenManager.SetInvenState( _soulItemInvenBasic.GetIndex() , (int)SoulItemInvenState.SIIS_NORMAL );
			SetInvenState();
		}
		else if ( _soulItemInvenBasic.GetState() == (int)SoulItemInvenState.SIIS_NEW_LOCK )
		{
			SoulItemInvenManager.SetInvenState( _soulItemInvenBasic.GetIndex() , (int)SoulItemInvenState.SIIS_LOCK );
			SetInvenState();
		}

		_objectEventTrigger.SendMessage( "SelectSoulItemInvenItem" , _soulItemInvenBasic.GetIndex() );
	}

	public void SetInvenState()
	{
		// Both badges are cleared first, so an empty cell, or a state the switch does not list,
		// shows neither badge.
		_objectNew.SetActive( false);
		_objectLock.SetActive(false);

		if ( _soulItemInvenBasic == null) return;

		switch( ( SoulItemInvenState ) _soulItemInvenBasic.GetState()) 
		{
		case SoulItemInvenState.SIIS_NORMAL:

			break;
		case SoulItemInvenState.SIIS_NEW:

			_objectNew.SetActive( true);

			break;
		case SoulItemInvenState.SIIS_LOCK:

			_objectLock.SetActive( true);

			break;
		case SoulItemInvenState.SIIS_NEW_LOCK:

			_objectNew.SetActive( true);
			_objectLock.SetActive( true);
			break;
		}

	}
}
