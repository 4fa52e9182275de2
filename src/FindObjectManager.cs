/*
 * Keeps one scene-wide registry of named UI objects and opens, fills or closes them by name for
 * the rest of the game. Every lookup goes through GetObject, which scans _objectFindList, and the
 * lazy static instance gives callers a way in. The list starts with whatever is assigned in the
 * inspector and grows when ObjectResourcesLoad or SetWeekObjectPopup create an object at run time.
 * Most Set and Open methods follow the same pattern: find the object, activate it, then pass the
 * data with SendMessage. The Close methods only touch an object that is currently active in the
 * hierarchy.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class FindObjectManager : MonoBehaviour
{
	/// <summary>
	/// The registry searched by GetObject; entries are matched by GameObject.name, so each object
	/// needs the exact name callers use, spaces and case included.
	/// </summary>
	public GameObject[] _objectFindList;
	/// <summary>
	/// Cached singleton, filled on first access to instance and cleared in OnDestroy and
	/// OnApplicationQuit.
	/// </summary>
	private	static	FindObjectManager	s_instance;

	/// <summary>
	/// The first access searches the scene with FindObjectOfType; later accesses reuse the cache
	/// until it is cleared. When no manager exists, this logs and returns null, so callers must
	/// handle null.
	/// </summary>
	public static FindObjectManager instance
	{
		get
		{
			if ( null == s_instance )
			{
				s_instance = FindObjectOfType(typeof(FindObjectManager)) as FindObjectManager;

				if ( null == s_instance )
				{
					GameUtil.Log("FindObjectManager Fail to Get");
				}
			}
			
			return s_instance;
		}
	}

	private void OnDestroy()
	{
		// Clearing the cache makes the next access search the scene again instead of returning a
		// destroyed object.
		s_instance = null;
	}

	private void OnApplicationQuit()
	{
		s_instance = null;
	}


	/// <summary>
	/// Returns the registered object named after the last path segment; only when none exists does
	/// it load the prefab from Resources, instantiate it under _objectParent and register it.
	/// Repeated calls with one path therefore give one shared instance, and two paths ending in the
	/// same name share it too.
	/// </summary>
	public GameObject ObjectResourcesLoad( string _objectPath , GameObject _objectParent )
	{
		string[] _path = _objectPath.Split( '/' );

		if( _path.Length <= 0 )
		{
			GameUtil.Log( "_objectPath is Split Length Zero Error " );
			return null;
		}

		// For example, "UI/Popup/MessageBox" yields "MessageBox", the name looked up and later
		// given to the instance.
		string _objectName = _path[ _path.Length - 1 ];

		GameObject _object = GetObject( _objectName );
		if( _object != null )
		{
			return _object;
		}

		_object = Instantiate( Resources.Load( _objectPath , typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity ) as GameObject;		
		Transform _transform = _object.transform;
		_transform.parent = _objectParent.transform;
		_transform.localScale = new Vector3( 1.0f , 1.0f , 1.0f );
		// Instantiate adds "(Clone)" to the name, so renaming is what lets GetObject find this
		// instance later.
		_object.name = _objectName;

		// Array.Resize copies the list into a new array one slot longer, so each new object costs
		// a copy of the whole list.
		Array.Resize( ref _objectFindList , _objectFindList.Length + 1 );
		_objectFindList[_objectFindList.Length - 1] = _object;

		return _object;
	}


	public bool IsActiveMessageBox()
	{
		GameObject _messageBox = GetObject( "MessageBox" );
		if( _messageBox == null )
		{
			return false;
		}

		// activeInHierarchy is false when any parent is inactive, even if the box itself is set
		// active.
		return _messageBox.activeInHierarchy;
	}


	public void SetMessageBox( MessageBoxData _data )
	{
		GameObject _messageBox = GetObject( "MessageBox" );
		if( _messageBox == null )
		{
			return;
		}

		// Activation comes first because Unity does not deliver SendMessage to inactive objects,
		// and it lets the box's OnEnable run before the data arrives.
		_messageBox.SetActive( true );
		_messageBox.SendMessage( "SetMessageBox" , _data );
	}


	/// <summary>
	/// Unlike the other openers, this creates the popup on first use: it loads the prefab from the
	/// asset bundle, parents it under the registered "Modals" object, resets its local scale and
	/// position, and registers it. Later calls find it by name.
	/// </summary>
	public void SetWeekObjectPopup(WeekBoostDataBasic _weekBoostDataBasic)
	{
		GameObject _weekMissionPopup = GetObject("WeekMissionPopup");
		if (_weekMissionPopup == null)
		{
			_weekMissionPopup = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, "WeekMissionPopup");

			GameObject _modals = GetObject("Modals");
			// The popup is set up and shown only when both the loaded prefab and the "Modals"
			// parent exist.
			if (_modals == null || _weekMissionPopup == null)
			{
				return;
			}

			Transform _transform = _weekMissionPopup.transform;
			_transform.parent = _modals.transform;
			_transform.localScale = Vector3.one;
			_transform.localPosition = Vector3.zero;
			_weekMissionPopup.name = "WeekMissionPopup";

			Array.Resize(ref _objectFindList, _objectFindList.Length + 1);
			_objectFindList[_objectFindList.Length - 1] = _weekMissionPopup;
		}

		_weekMissionPopup.SetActive(true);
		_weekMissionPopup.SendMessage("SetPopupData", _weekBoostDataBasic);
	}


	/// <summary>
	/// Hides each of the three secondary message boxes that is active; a box that is missing or
	/// already hidden is skipped.
	/// </summary>
	public void OnCloseOtherMessageBox()
	{
		GameObject _object = GetObject( "ShopMoveMessageBox" );
		if( _object != null && _object.activeInHierarchy )
		{
			_object.SetActive( false );
		}

		_object = GetObject( "CurrencyUseMessageBox" );
		if( _object != null && _object.activeInHierarchy )
		{
			_object.SetActive( false );
		}

		_object = GetObject("AwakenMessageBox");
		if (_object != null && _object.activeInHierarchy)
		{
			_object.SetActive(false);
		}
	}


	public void SetShopMoveMessageBox( ShopMoveMessageBoxData _data )
	{
		GameObject _shopMoveMessageBox = GetObject( "ShopMoveMessageBox" );
		if( _shopMoveMessageBox == null )
		{
			return;
		}

		_shopMoveMessageBox.SetActive( true );
		_shopMoveMessageBox.SendMessage( "SetMessageBox" , _data );
	}


	public void SetCurrencyMessageBox( CurrencyUseMessageBoxData _data )
	{
		GameObject _currencyUseMessageBox = GetObject( "CurrencyUseMessageBox" );
		if( _currencyUseMessageBox == null )
		{
			return;
		}

		_currencyUseMessageBox.SetActive( true );
		_currencyUseMessageBox.SendMessage( "SetMessageBox" , _data );
	}


	public void SetLoadingActive( bool _active )
	{
		GameObject _loadingObject = GetObject( "LoadingCircle" );
		if( _loadingObject == null )
		{
			return;
		}

		_loadingObject.SetActive( _active );
	}


	/// <summary>
	/// A linear scan that returns the first entry whose name matches. When nothing matches it logs
	/// and returns null, which every caller here checks before use.
	/// </summary>
	public GameObject GetObject( string _name )
	{
		for( int i = 0; i < _objectFindList.Length; i++ )
		{
			if( _objectFindList[i].name == _name )
			{
				return _objectFindList[i];
			}
		}
		GameUtil.Log( "GetObject Fail : " + _name );
		return null;
	}


	public void SetPartyInfoWindow( uint _partyIndex , int _windowType = 0 )
	{
		GameObject _partyInfoWindow = GetObject( "PartyRaidPartyInfoWindow" );
		if( _partyInfoWindow )
		{
			_partyInfoWindow.SetActive( true );
			// The window type reaches the window before the party index.
			_partyInfoWindow.SendMessage( "SetWindowType" , _windowType );
			_partyInfoWindow.SendMessage( "SetData" , _partyIndex );
		}
	}
	
	
	public void SetPartyInviteWindow( uint _targetIndex )
	{
		GameObject _partyInviteWindow = GetObject( "PartyRaidInviteWindow" );
		if( _partyInviteWindow )
		{
			_partyInviteWindow.SetActive( true );
			_partyInviteWindow.SendMessage( "SetTargetIndex" , _targetIndex );
		}
	}
	
	
	public void SetViewer( ViewerCardInfo _info )
	{
		GameObject _viewerCardWindow = GetObject( "ViewerCardWindow" );
		if( _viewerCardWindow )
		{
			_viewerCardWindow.SetActive( true );
			_viewerCardWindow.SendMessage( "SetCardModalViewerInfo" , _info );
		}
	}
	
	
	/// <summary>
	/// The end callback owner is sent only when one is given, and it is sent before the goods are
	/// added.
	/// </summary>
	public void SetRewardPopup( RandomGoodsBasic _randomGoodsBasic , GameObject _ownerWindow = null )
	{
		GameObject _popup = GetObject( "GetRewardNoticePopup" );
		if( _popup )
		{
			_popup.SetActive( true );
			
			if( _ownerWindow != null )
			{
				_popup.SendMessage( "SetEndCallback" , _ownerWindow );
			}
			
			_popup.SendMessage( "AddResultGoods" , _randomGoodsBasic );
		}
	}
	
	
	public void SetDefaultCharScoutEffect( DefaultCharScoutEffectData _data , GameObject _objectTrigger = null )
	{
		GameObject _effect = GetObject( "DefaultCharscout_eff" );
		if( _effect )
		{
			_effect.SetActive( true );

			_effect.SendMessage( "SetDefaultCharScoutEffect" , _data );
			
			// The trigger message is sent only when a trigger is supplied.
			if( _objectTrigger != null )
			{
				_effect.SendMessage( "SetEventTrigger" , _objectTrigger );
			}
		}
	}
	
	
	public void CloseViewer()
	{
		GameObject _viewerCardWindow = GetObject( "ViewerCardWindow" );
		if( _viewerCardWindow && _viewerCardWindow.activeInHierarchy )
		{
			// The viewer closes through its own OnClose handler instead of being deactivated here.
			_viewerCardWindow.SendMessage( "OnClose" );
		}
	}
	
	
	public void CloseBuffTooltip()
	{
		GameObject _skillBuffTooltip = GetObject( "SkillBuffTooltip" );
		if( _skillBuffTooltip && _skillBuffTooltip.activeInHierarchy )
		{
			_skillBuffTooltip.SetActive( false );
		}
	}
	
	
	public void SetBuffTooltip( SkillBuffTooltipData _basic )
	{
		GameObject _skillBuffTooltip = GetObject( "SkillBuffTooltip" );
		if( _skillBuffTooltip )
		{
			_skillBuffTooltip.SetActive( true );
			
			_skillBuffTooltip.SendMessage( "SetBuffTooltip" , _basic );
		}
	}

	public void CloseEquipTooltip()
	{
		GameObject _equiTooltip = GetObject("EquipmentTooltip");
		if( _equiTooltip && _equiTooltip.activeInHierarchy )
		{
			_equiTooltip.SetActive( false );
		}
	}


	public void SetEquipTooltip( EquipmentTooltipData _data )
	{
		GameObject _equipTooltip = GetObject("EquipmentTooltip");
		if (_equipTooltip)
		{
			_equipTooltip.SetActive(true);

			_equipTooltip.SendMessage("SetEquipTooltip", _data);
		}
	}

	public void SetSoulItemTooltip( SoulItemExtendsData _data )
	{
		GameObject _soulTooltip = GetObject("SoulItemTooltip");
		if( _soulTooltip )
		{
			_soulTooltip.SetActive( true );

			_soulTooltip.SendMessage( "SetSoulItemTooltip" , _data );
		}
	}
	
	
	public void CloseRangeTooltip()
	{
		GameObject _skillRangeTooltip = GetObject( "SkillRangeTooltip" );
		if( _skillRangeTooltip && _skillRangeTooltip.activeInHierarchy )
		{
			_skillRangeTooltip.SetActive( false );
		}
	}
	
	
	public void SetRangeTooltip( SkillRangeTooltipData _basic )
	{
		GameObject _skillRangeTooltip = GetObject( "SkillRangeTooltip" );
		if( _skillRangeTooltip )
		{
			_skillRangeTooltip.SetActive( true );
			
			_skillRangeTooltip.SendMessage( "SetRangeTooltip" , _basic );
		}
	}
	
	
	/// <summary>
	/// An enchant shows the buff tooltip of the buff it gives.
	/// </summary>
	public void SetEnchantTooltip( EnchantBasic _basic )
	{
		BuffBasic _buffBasic = BuffInfoData.GetBuffBasicByCode( _basic._buffCode );
		if( _buffBasic != null )
		{
			SetBuffTooltip( new SkillBuffTooltipData( _buffBasic ) );
		}
	}
	
	
	/// <summary>
	/// Enchant tooltips reuse the SkillBuffTooltip object, so this hides the same object as
	/// CloseBuffTooltip.
	/// </summary>
	public void CloseEnchantTooltip()
	{
		GameObject _skillBuffTooltip = GetObject( "SkillBuffTooltip" );
		if( _skillBuffTooltip && _skillBuffTooltip.activeInHierarchy )
		{
			_skillBuffTooltip.SetActive( false );
		}
	}
	
	
	public void CloseResourceTooltip()
	{
		GameObject _resourceTooltip = GetObject( "ResourceTooltip" );
		if( _resourceTooltip && _resourceTooltip.activeInHierarchy )
		{
			_resourceTooltip.SetActive( false );
		}
	}
	
	
	public void SetResourceTooltip( ResourcesBasic _basic )
	{
		GameObject _resourceTooltip = GetObject( "ResourceTooltip" );
		if( _resourceTooltip )
		{
			_resourceTooltip.SetActive( true );
			
			_resourceTooltip.SendMessage( "SetResourceTooltip" , _basic );
		}
	}
	
	
	public void SetSkillPreviewWindow( SkillPreviewData _data )
	{
		// This name contains spaces and must match the registered object exactly.
		GameObject _skillPreviewWindow = GetObject( "SkillPreviewWindow - modal" );
		if ( _skillPreviewWindow )
		{
			_skillPreviewWindow.SetActive( true );
			_skillPreviewWindow.SendMessage( "SetCharSkillPreviewWindow" , _data );
		}
	}
	
	
	public void SetSimpleCharWindow( CharInvenBasic _charInvenBasic )
	{
		GameObject _charCardSimpleWindow = GetObject( "CharCardSimpleWindow" );
		// Nothing happens when either the window or the inventory data is missing; the inventory
		// entry is turned into a BattleCharData before it is sent.
		if( _charCardSimpleWindow && _charInvenBasic != null )
		{
			BattleCharData _charData = new BattleCharData( GameUtil.ConvertSimpleByCharInven( _charInvenBasic , 0 ) );
			_charCardSimpleWindow.SetActive( true );
			_charCardSimpleWindow.SendMessage( "SetCharacterSimpleData" , _charData );
		}
	}
	
	
	public void SetSimpleCharWindowByCharData( BattleCharData _charData )
	{
		GameObject _charCardSimpleWindow = GetObject( "CharCardSimpleWindow" );
		if( _charCardSimpleWindow && _charData != null )
		{
			_charCardSimpleWindow.SetActive( true );
			_charCardSimpleWindow.SendMessage( "SetCharacterSimpleData" , _charData );
		}
	}
	
	
	public void OpenBackgroundBattleWindowByBasic( SpecialModeBattleBasic _basic , GameObject _objectEventTrigger )
	{
		GameObject _backgroundBattleWindow = GetObject( "BackgroundBattleWindow" );
		if( _backgroundBattleWindow && _basic != null )
		{
			_backgroundBattleWindow.SetActive( true );
			_backgroundBattleWindow.SendMessage( "SetBackgroundBattleWindowByBasic" , _basic );
			// Unlike the other methods that take a trigger, this one sends it even when it is
			// null.
			_backgroundBattleWindow.SendMessage( "SetEventTrigger" , _objectEventTrigger );
		}
	}

	
	
	public void OpenBackgroundBattleWindowByData( BackgroundBattleRepeatData _data )
	{
		GameObject _backgroundBattleWindow = GetObject( "BackgroundBattleWindow" );
		if ( _backgroundBattleWindow )
		{
			_backgroundBattleWindow.SetActive( true );
			_backgroundBattleWindow.SendMessage( "SetBackgroundBattleWindowByData" , _data );
		}
	}
	
	
	public void OpenLargeTalkWindowByLargeTalkValue( LargeTalkValue _value )
	{
		GameObject _largeTalkWindow = GetObject( "LargeTalkWindow - Modal" );
		if( _largeTalkWindow )
		{
			_largeTalkWindow.SetActive( true );
			_largeTalkWindow.SendMessage( "SetTalkValue" , _value );
		}
	}
}
