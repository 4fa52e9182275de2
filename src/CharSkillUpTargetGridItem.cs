/*
 * Displays one skill-up request: the target character's icon, a row of material slots and a skill
 * info panel, and forwards clicks to an item list object and an inventory object. SetData stores a
 * CharGrowthUpRequestData and redraws everything from its TargetIndex and _stuffList.
 * SetGrowInventory and SetItemList supply the two peer objects that the click and deselect
 * handlers send messages to, so they must run before any of those handlers. These private setters
 * and handlers are never called inside the class, so from outside they can only be reached by
 * name-based dispatch such as SendMessage. Materials fill the slots in list order, and the focus
 * marker sits on the first free slot.
 */
using UnityEngine;

public class CharSkillUpTargetGridItem : MonoBehaviour
{
	/// <summary>
	/// Its active state is read as "this target is selected": OnClickAutoSelect and OnUnSelectStuff
	/// first select the target through OnSelectItem when it is inactive.
	/// </summary>
	public 	GameObject		_objectSelectIcon;

	public  Transform		_transformTargetCharIcon;
	public  GameObject[]	_objectStuffIconArray;
	public 	GameObject		_objectSkillUpInfomation;

	/// <summary>
	/// Slot i is placed at _stuffIconStartPos.x + i * _stuffIconDistanceX; with a start x of -100
	/// and the default distance of 50, slot 3 lands at x = 50.
	/// </summary>
	public  Vector3			_stuffIconStartPos		= Vector3.zero;
	public  float			_stuffIconDistanceX		= 50.0f;
	public	float			_colorFadeSec			= 1.0f;
	public 	float			_colorFadeAlpha			= 0.3f;

	/// <summary>
	/// Bounds the slots OnDisable clears and the highest slot SetFocus may mark; indexes past the
	/// end of _objectStuffIconArray are skipped in OnDisable.
	/// </summary>
	private	int				_maxStuffCount			= 9;

	private	GameObject		_objectItemList			= null;
	private	GameObject		_objectInventory		= null;
	private GameObject		_objectTargetCharIcon	= null;
	private	CharBasic		_targetCharBasic		= null;
	private	CharInvenBasic	_targetCharInvenBasic	= null;
	private CharGrowthUpRequestData	_growthUpData			= null;
	private ColorFadeData	_colorFadeData			= null;


	private void Awake()
	{
		// The fade data is built once from the inspector values, so changing _colorFadeAlpha or
		// _colorFadeSec after Awake does not affect it.
		_colorFadeData	= new ColorFadeData( new Color( 1.0f, 1.0f, 1.0f, _colorFadeAlpha ), _colorFadeSec, Color.white, _colorFadeSec );

		//캐릭터 아이콘 설정
		Object objPrefab			= Resources.Load( "Prefabs/Icon/CharIcon", typeof(GameObject) ) as GameObject;
		// The icon is created once per item and reused for every SetData; scale and local position
		// are reset after parenting so it sits at the anchor's origin.
		_objectTargetCharIcon		= Instantiate( objPrefab, Vector3.zero, Quaternion.identity ) as GameObject;

		Transform trTargetCharIcon	= _objectTargetCharIcon.transform;

		trTargetCharIcon.parent			= _transformTargetCharIcon;
		trTargetCharIcon.localScale		= Vector3.one;
		trTargetCharIcon.localPosition	= Vector3.zero;

		_objectTargetCharIcon.SendMessage( "OnColliderEnabled", false );

		// The icon stays hidden until SetTargetChar finds a valid character.
		_objectTargetCharIcon.SetActive( false );

		// Slot positions are set only here, so later data changes never move the slots.
		InitStuffCharPos();
	}


	private void OnDisable()
	{
		// Sends inventory index 0 to each active slot so the slots are reset while this item is
		// hidden.
		for( int i = 0; i < _maxStuffCount; ++i )
		{
			if( i >= _objectStuffIconArray.Length )
				continue;

			if( _objectStuffIconArray[i].activeInHierarchy == false )
				continue;

			_objectStuffIconArray[i].SendMessage( "SetInvenIndex", GameUtil.ParseUInt(0u) );
		}
	}


	/// <summary>
	/// Selects this target first, then either shows message 2067 when the skill is already at its
	/// maximum, or asks the growth data how many materials are still needed and passes that count
	/// to the inventory.
	/// </summary>
	public void OnClickAutoSelect()
	{
        if ( _objectSelectIcon.activeInHierarchy == false )
			OnSelectItem();

        if ( _growthUpData.IsMaxSkillLevel() == true )
        {
            // STEP 1 : 이미 최대 스킬 레벨에 도달했을때 메세지
            if ( FindObjectManager.instance != null )
            {
                FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 2067 ),
                                                                          null,
                                                                          MsgBoxType.MSG_TIMECLOSE,
                                                                          1.0f,
                                                                          MsgCommandType.MCT_NONE,
                                                                          string.Empty,
                                                                          string.Empty,
                                                                          "GUI1*textbar_char1" ) );
            }
        }
        else
        {
            int autoSelectCount = _growthUpData.GetRequireSkillUpAutoSelectCount();

            // A count of zero or less means there is nothing to request, so the mode flag is
            // cleared and no message is sent.
            if ( autoSelectCount <= 0 )
            {
                _growthUpData.AutoSelectMode = false;
                return;
            }

            // SendMessage runs the receiver synchronously, so AutoSelectMode is true only while
            // the inventory handles OnSkillupStuffAutoSelect.
            _growthUpData.AutoSelectMode = true;

            _objectInventory.SendMessage( "OnSkillupStuffAutoSelect", autoSelectCount );

            _growthUpData.AutoSelectMode = false;
        }
        
	}


	public void OnClickTargetCharInfo()
	{
		if( _targetCharInvenBasic == null )
			return;
		
		_objectItemList.SendMessage( "OnSelectStuffCharInfoByInvenIndex", _targetCharInvenBasic.GetIndex() );
	}


	public void OnSelectItem()
	{
		// Does nothing while the item list is unset or inactive.
		if( _objectItemList != null && _objectItemList.activeInHierarchy == true )
			_objectItemList.SendMessage( "OnSelectItem", _targetCharInvenBasic.GetIndex() );
	}


	/// <summary>
	/// Shows the highlight only when the given index is this target's index and hides it for any
	/// other index; focus follows the same test.
	/// </summary>
	private void SelectItem( uint _invenIndex )
	{
		if( _targetCharInvenBasic == null )
			return;

		//같은 아이템을 선택한다면
		if( _invenIndex == _targetCharInvenBasic.GetIndex() )
		{
			//선택 표시
			SetSelectIcon(true);
		}
		else
		{
			//그렇지 않다면 선택 해제.
			UnSelectItem();
		}

		SetFocus( _invenIndex == _targetCharInvenBasic.GetIndex() );
	}


	private void SetSelectIcon( bool _isSet )
	{
		_objectSelectIcon.SetActive( _isSet );

		if( _isSet == true )
			_objectSelectIcon.SendMessage( "StartFadeAlpha", _colorFadeData );

	}


	/// <summary>
	/// Clears focus on every active slot, then, if selected and a slot is still free, focuses the
	/// slot at index _stuffList.Count; with 3 materials slot 3 is focused, and with 9 none is.
	/// </summary>
	private void SetFocus( bool _isSelect )
	{
		//모든 재료 아이템의 포커싱을 비활성화
		for( int i = 0, maxCount = _objectStuffIconArray.Length; i < maxCount; ++i )
		{
			if( i >= _objectStuffIconArray.Length )
				continue;

			if( _objectStuffIconArray[i].activeInHierarchy == false )
				continue;

			_objectStuffIconArray[i].SendMessage( "SetFocus", false );
		}

		//다음에 들어갈 타겟의 인덱스 위치를 잡아주고 포커싱을 켜준다.
		if( _isSelect == true &&
			_maxStuffCount > _growthUpData._stuffList.Count )
		{
			_objectStuffIconArray[_growthUpData._stuffList.Count].SendMessage( "SetFocus", true );
		}
	}
	
	
	/// <summary>
	/// When the target can't be found the method returns before redrawing, so the icon and slots
	/// keep what they showed before.
	/// </summary>
	private void SetData( CharGrowthUpRequestData _data )
	{
		_growthUpData = _data;

        _targetCharInvenBasic	= CharInvenManager.GetCharInvenByIndex( _data.TargetIndex );

		if( _targetCharInvenBasic == null )
		{
            GameUtil.Log("CharUpgradeTargetGridItem CharInvenBasic is null InvenIndex : " + _data.TargetIndex );
			return;
		}

		//캐릭터 설정, 재료가 몇개고 보유재화가 몇원이썼나 등 포인트 보여주는 부분.
		SetTargetChar();
		SetStuffChar();
		SetSkillInfo();

		SetSelectIcon( false );
	}


	/// <summary>
	/// When CharBasic is missing, both references are cleared so the click handlers return early
	/// and SetSkillInfo hides the panel; the icon's active state is left as it was.
	/// </summary>
	private void SetTargetChar()
	{
		_targetCharBasic = _targetCharInvenBasic.GetCharBasic();
		
		if( _targetCharBasic == null )
		{
			_targetCharBasic	= null;
			_targetCharInvenBasic	= null;
			
			GameUtil.Log( "CharLevelupTargetGridItem CharBasic is null" );
			return;
		}

		//캐릭터 정보를 설정
		_objectTargetCharIcon.SetActive( true );
		_objectTargetCharIcon.SendMessage( "SetUniqueIndex", _targetCharInvenBasic.GetIndex() );
		_objectTargetCharIcon.SendMessage( "SetStar", _targetCharBasic );
		_objectTargetCharIcon.SendMessage( "SetCharPath", _targetCharInvenBasic.GetCharDesignBasic()._uiIconImageName );
		_objectTargetCharIcon.SendMessage( "SetCharType", _targetCharBasic._type );
		_objectTargetCharIcon.SendMessage( "SetLevelByData", new IconLevelData( _targetCharInvenBasic.GetLevel(), _targetCharBasic._growthInfo._maxLevel ) );
		_objectTargetCharIcon.SendMessage( "SetSkillLevel", _targetCharInvenBasic.GetTotalSkillLevel() );
		_objectTargetCharIcon.SendMessage( "SetRune", _targetCharInvenBasic );
	}


	private void InitStuffCharPos()
	{
		float xPos = 0.0f;

		//재료 아이템들의 위치를 조정.
		for( int i = 0, maxCount = _objectStuffIconArray.Length; i < maxCount; ++i )
		{
			xPos = _stuffIconStartPos.x + ( i * _stuffIconDistanceX );
			_objectStuffIconArray[i].transform.localPosition = new Vector3( xPos, _stuffIconStartPos.y, 0.0f  );
		}
	}


	private void SetStuffChar()
	{
		//재료 아이템들의 대한 정보를 갱신.
		for( int i = 0, maxCount = _objectStuffIconArray.Length; i < maxCount; ++i )
		{
			// Slots past the end of the list get 0; with _stuffList [12, 40] and four slots the
			// slots receive 12, 40, 0, 0.
			uint _uniqueIndex = (uint)( i < _growthUpData._stuffList.Count ? _growthUpData._stuffList[i] : 0 );
			
			_objectStuffIconArray[i].SendMessage( "SetInvenIndex", _uniqueIndex );
			// Every slot gets this object as its event trigger, so slot messages come back to this
			// item.
			_objectStuffIconArray[i].SendMessage( "SetEventTrigger", gameObject );

			if( _uniqueIndex != 0 )
			{
				// The warning flag is only set on filled slots; it is never set back to false
				// here.
				_objectStuffIconArray[i].SendMessage( "SetIncludeWarning", true );
			}
		}

		//아이템을 다 설정했으면 재료 아이템에 포커싱.
		SetFocus(true);
	}


	private void SetSkillInfo()
	{
		if( _targetCharInvenBasic != null )
		{
			//옆에 캐릭터 정보 뿌려줌.
			_objectSkillUpInfomation.SetActive( true );
			_objectSkillUpInfomation.SendMessage( "SetSkill", _growthUpData );
		}
		else
		{
			_objectSkillUpInfomation.SetActive( false );
		}
	}


	private void UnSelectItem()
	{
		SetSelectIcon(false);
	}


	/// <summary>
	/// The inventory is told to unselect the material and refresh this target only when the index
	/// is in _stuffList, but removal from the growth data and the redraw happen in every case.
	/// </summary>
	private void OnUnSelectStuff( uint _uniqueIndex )
	{
		if( _objectSelectIcon.activeInHierarchy == false )
			OnSelectItem();

		for( int i = 0; i < _growthUpData._stuffList.Count; ++i )
		{
			if( _growthUpData._stuffList[i] == _uniqueIndex )
			{
				_objectInventory.SendMessage( "OnUnSelect", _growthUpData._stuffList[i] );
				_objectInventory.SendMessage( "UpdateSkillGridItem", _targetCharInvenBasic.GetIndex() );
				break;
			}
		}

		_growthUpData.RemoveSkillupStuff( _uniqueIndex );

		SetSkillInfo();
		// Redrawing after removal shifts the remaining materials left and moves the focus to the
		// new first free slot.
		SetStuffChar();

		_objectItemList.SendMessage( "SetCurrencyButton" );
	}


	private void OnSelectStuffCharInfoByInvenIndex( uint _uIndex )
	{
		_objectItemList.SendMessage( "OnSelectStuffCharInfoByInvenIndex", _uIndex );
	}


	private void SetGrowInventory( GameObject _objectInventory )
	{
		this._objectInventory = _objectInventory;
	}


	private void SetItemList( GameObject _objectItemList	)
	{
		this._objectItemList = _objectItemList;
	}

   
    /// <summary>
    /// Opens the preview with the target's current total skill level; does nothing if there is no
    /// target or no FindObjectManager instance.
    /// </summary>
    public void OnClickSkillPreview()
    {
        if ( _targetCharInvenBasic == null )
            return;

        if ( FindObjectManager.instance )
        {
            FindObjectManager.instance.SetSkillPreviewWindow( 
                                        new SkillPreviewData( 
                                                    _targetCharInvenBasic.GetCharBasic(), 
                                                    _targetCharInvenBasic.GetTotalSkillLevel()
                                                            ) );
        }
    }
	
	
	/// <summary>
	/// Acts only when the index matches this target, so a caller can send the same index to several
	/// of these items and only the matching one runs the auto select.
	/// </summary>
	private void SetAllAutoSelect( uint _curSelectInvenIndex )
	{
		if( _targetCharInvenBasic == null )
			return;

		if( _curSelectInvenIndex != _targetCharInvenBasic.GetIndex() )
			return;
		
		OnSelectItem();
		OnClickAutoSelect();
	}
}
