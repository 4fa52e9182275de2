/*
 * Shows one equipment slot in the growth inventory grid: an icon created in Awake, a grade icon, a
 * grade background and a +N level label. The target equipment must be set before the inventory
 * entry, because SetEquipInvenBasic compares the two to mark the icon usable or disabled. Clicking
 * the slot passes the entry's index to the event trigger as OnSelectTrigger.
 */
using UnityEngine;

public class EquipmentGrowGridItem : MonoBehaviour
{
	public Vector3 _itemIconPos;
	public Vector3 _itemIconScale;
	public GameObject _objectEquipLevel;
    public GameObject _objectMainGradeIcon;
    public GameObject _objectMainGradeBackground;

    private GameObject _objectItemIcon = null;
	
	private GameObject _objectEventTrigger = null;
    private EquipmentBasic _targetEquipBasic = null;
    private EquipInvenBasic _equipInvenBasic = null;

    void Awake()
	{
		// The icon starts hidden and is shown only once an inventory entry is assigned.
		_objectItemIcon = Instantiate( Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity );
		Transform _transform = _objectItemIcon.transform;
		_transform.parent = transform;
		_transform.localPosition = _itemIconPos;
		_transform.localScale = _itemIconScale;
		_objectItemIcon.SetActive( false );
	}

	private void SetEventTrigger( GameObject _object )
	{
		_objectEventTrigger = _object;
	}
	
	private void SetTargetEquipBasic( EquipmentBasic _basic )
	{
		_targetEquipBasic = _basic;
	}
	
	private void SetEquipInvenBasic( EquipInvenBasic _basic )
	{
		_equipInvenBasic = _basic;
		
		if( _equipInvenBasic != null )
		{
			_objectItemIcon.SetActive( true );
            _objectItemIcon.SendMessage("SetUniqueIndex", _equipInvenBasic.GetIndex());
			_objectItemIcon.SendMessage( "SetEventTrigger", _objectEventTrigger );
			_objectItemIcon.SendMessage( "SetEquipmentBasic", _equipInvenBasic.GetBasic() );
			_objectItemIcon.SendMessage( "DisableEquipmentGrade" );

            _objectMainGradeIcon.SetActive(true);
            _objectMainGradeIcon.SendMessage("SetIconGrade", _equipInvenBasic.GetBasic()._mainBasic._basicGrade);
            _objectMainGradeBackground.SetActive(true);
            _objectMainGradeBackground.SendMessage("SetBackgroundGrade", _equipInvenBasic.GetBasic()._mainBasic._basicGrade);

			// The level label appears only for a power grade above zero; for example, a power
			// grade of 2 shows +2.
			if( 0 < _equipInvenBasic.GetBasic()._subBasic._powerGrade )
			{
				_objectEquipLevel.SetActive( true );
				_objectEquipLevel.SendMessage( "SetText", string.Format( "+{0}", _equipInvenBasic.GetBasic()._subBasic._powerGrade ) );
			}
			else
			{
				_objectEquipLevel.SetActive( false );
			}

			// An entry is usable only when a target is set and the entry matches the target in
			// star count, in grade, and in whether _mainType2 is zero. Any mismatch greys the icon
			// out through SetDisable.
			bool	_usable = true;

			if( _targetEquipBasic == null )
			{
				_usable = false;
			}
			else
			{
				EquipmentBasic	_equipBasic = _equipInvenBasic.GetBasic();

				if( _equipBasic == null )
				{
					_usable = false;
				}
				else 
				{
					if( ( _targetEquipBasic._mainType2 == 0 ) != ( _equipBasic._mainType2 == 0 ) )
					{
						_usable = false;
					}
					else
					if( _targetEquipBasic._mainBasic._star != _equipBasic._mainBasic._star )
					{
						_usable = false;
					}
					else
					if( _targetEquipBasic._mainBasic._basicGrade != _equipBasic._mainBasic._basicGrade )
					{
						_usable = false;
					}
				}
			}

			_objectItemIcon.SendMessage( "SetUsable", _usable );
			_objectItemIcon.SendMessage( "SetDisable", !_usable );
		}
		else
		{
			// A null entry clears the slot and hides all its parts.
			SetEmpty();
		}
	}
	
	private void SetEmpty()
	{
		_objectItemIcon.SetActive( false );
		_objectEquipLevel.SetActive( false );
        _objectMainGradeIcon.SetActive( false );
        _objectMainGradeBackground.SetActive( false );
	}
	
	
	/// <summary>
	/// Does nothing for an empty slot or before a trigger has been set.
	/// </summary>
	public void OnClickItemIcon()
	{
		if( _objectEventTrigger == null )
		{
			return;
		}
		
		if( _equipInvenBasic == null )
		{
			return;
		}
		
		_objectEventTrigger.SendMessage( "OnSelectTrigger", _equipInvenBasic.GetIndex() );
	}
}
