/*
 * Drives one cell of a grid that lists soul items as material for growing a target item. Awake
 * places the icon under the cell, and SetSoulItemInvenBasic fills the cell with the level, the
 * experience the item gives, a same-character bonus mark and the lock state, or clears it.
 * SetEventTrigger and SetTargetSoulItemBasic only store their values, so they must be sent before
 * the fill. A click forwards the entry's index to the trigger as OnSelectTrigger.
 */
using UnityEngine;

public class SoulItemGrowGridItem : MonoBehaviour
{
	public GameObject _objectLock;
	public GameObject _objectBonus;
	public Vector3 _itemIconPos;
	public Vector3 _itemIconScale;
	public Vector3 _itemIconBackgroundScale;
	public GameObject _objectCharIcon;
	public UILabel _labelLevel;
	public UILabel _labelStuffExp;
	
	GameObject _objectItemIcon;
	GameObject _objectEventTrigger;
	/// <summary>
	/// Item being grown. It is cleared whenever the cell is disabled.
	/// </summary>
	SoulItemBasic _targetItemBasic;
	SoulItemInvenBasic _soulItemInvenBasic;
	
	void Awake()
	{
		_objectItemIcon = Instantiate(Resources.Load( "Prefabs/Icon/SoulItemIcon" , typeof( GameObject ) ) as GameObject ,
		                              Vector3.zero , Quaternion.identity ) as GameObject ;
		
		Transform t = _objectItemIcon.transform;
		t.parent         = transform;
		t.localPosition  = _itemIconPos;
		t.localScale     = _itemIconScale;
		
		// Background scale is sent once here, unlike the inventory cell, which sends it on every
		// fill.
		_objectItemIcon.SendMessage( "SetBackGoundSacle" , _itemIconBackgroundScale );
		_objectItemIcon.SetActive( false );
	}
	
	void OnDisable()
	{
		_targetItemBasic = null;
	}
	
	void SetEventTrigger( GameObject _object )
	{
		_objectEventTrigger = _object;
	}

	void SetTargetSoulItemBasic( SoulItemBasic _basic )
	{
		_targetItemBasic = _basic;
	}

	void SetSoulItemInvenBasic( SoulItemInvenBasic _basic )
	{
		_soulItemInvenBasic = _basic;
		
		if ( _soulItemInvenBasic != null )
		{
			_objectItemIcon.SetActive( true );
			
			_objectItemIcon.SendMessage( "SetEventTrigger" , _objectEventTrigger );
			_objectItemIcon.SendMessage( "SetUniqueIndex" , _soulItemInvenBasic.GetIndex() );

			SoulItemBasic itemBasic = _soulItemInvenBasic.GetBasic();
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

			// Level text is a local text prefix followed by the level number.
			_labelLevel.text = string.Format( "{0}{1}" , LocalTextData.GetLocalText( 1121 ) , _soulItemInvenBasic.GetLevel() );
			// The experience shown depends on the target's character code and this material's
			// level.
			_labelStuffExp.text = _soulItemInvenBasic.GetBasic().GetStuffExpValue( _targetItemBasic._charUniqueCode , _soulItemInvenBasic.GetLevel() ).ToString();

			// The bonus mark appears when the material belongs to the same character as the
			// target, for example when both carry unique code 105.
			if ( _targetItemBasic != null ) _objectBonus.SetActive( _targetItemBasic._charUniqueCode == itemBasic._charUniqueCode );
			else _objectBonus.SetActive( false );

			// Locked materials are shown unusable and disabled.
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
			
			SetInvenState();
		}
		else
		{
			SetEmpty();
		}
	}
	
	/// <summary>
	/// Clears the texts and marks but keeps the trigger and the target.
	/// </summary>
	void SetEmpty()
	{
		_soulItemInvenBasic = null;
		_objectItemIcon.SetActive( false );
		
		_objectBonus.SetActive(false);
		_objectCharIcon.SetActive( false );
		_objectLock.SetActive( false );
		_labelLevel.text = string.Empty;
		_labelStuffExp.text = string.Empty;
	}
	//-----------> Event
	
	public void OnClickSoulItemIcon()
	{
		// Unlike the inventory cell, a click here leaves the new state untouched and only reports
		// the index.
		if ( _objectEventTrigger == null ) return;
		if ( _soulItemInvenBasic == null ) return;

		_objectEventTrigger.SendMessage( "OnSelectTrigger" , _soulItemInvenBasic.GetIndex() );
	}
	
	/// <summary>
	/// Only a lock badge exists here, so NORMAL and NEW look the same, and both lock states show
	/// the badge.
	/// </summary>
	public void SetInvenState()
	{
		_objectLock.SetActive( false);
		
		if ( _soulItemInvenBasic == null) return;
		
		switch( ( SoulItemInvenState ) _soulItemInvenBasic.GetState()) 
		{
		case SoulItemInvenState.SIIS_NORMAL:
		case SoulItemInvenState.SIIS_NEW:
			break;
		case SoulItemInvenState.SIIS_LOCK:
		case SoulItemInvenState.SIIS_NEW_LOCK:
			_objectLock.SetActive( true);
			break;
		}
		
	}

}
