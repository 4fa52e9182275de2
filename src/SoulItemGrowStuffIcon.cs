/*
 * Displays one growth material slot: an empty marker when no item is set, otherwise a child soul
 * item icon filled from the inventory. Awake creates that icon and makes this object its event
 * trigger. Icon taps therefore arrive here as OnSelectTrigger and go on to the trigger set by
 * SetEventTrigger, under the name in _stringEventMsg. The exp bonus badge uses the code from
 * SetMainTargetBasicCharUniqueCode, so that must come before SetInvenIndex.
 */
using UnityEngine;

public class SoulItemGrowStuffIcon : MonoBehaviour
{
	public GameObject	_objectNull;										// 대상이 없을 시 나타나는 오브젝트
	public GameObject	_objectFocus;										// 포커스 될 시 나타나는 오브젝트
	public GameObject	_objectExpBonus;									// ExpBonus 표시
	public GameObject	_objectCaution;										// 주의 표시
	public GameObject	_objectInfo;										// Info 표시
	public Vector3 		_soulItemIconScale = Vector3.one;					// Icon Grid 편차값
	public Vector3 		_soulItemBackgroundScale = Vector3.one;				// Icon Background 편차값
	public Color		_expColorTop;
	public Color		_expColorBot;
	public string		_stringEventMsg = "OnUnSelectStuff";				// SelectTrigger 에서 발동 할 Message. 기본은 재료->취소로 되어 있고. ReInject의 경우는 OnUnSelectReInject로 받아온다.

	private GameObject			_objectSoulItemIcon;
	private GameObject			_objectEventTrigger;
	private SoulItemInvenBasic	_soulItemInvenBasic        = null;				// 유효 Data
	private SoulItemBasic		_soulItemBasic             = null;			// 유효 Data
	/// <summary>
	/// Compared with the item's character code in CreateButton to show the exp bonus badge.
	/// </summary>
	private int					_charUniqueCode;					// 대상 ClassType

	void Awake()
	{
		// Grid 중심에 SoulItemIcon을 표시될 수 있도록 Instantiate 한다.
		_objectSoulItemIcon = (GameObject)Instantiate((Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity);
		Transform transformSoulItemIcon = _objectSoulItemIcon.transform;
		transformSoulItemIcon.parent = transform;
		transformSoulItemIcon.localScale = _soulItemIconScale;
		transformSoulItemIcon.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		_objectSoulItemIcon.SendMessage( "SetEventTrigger", gameObject);
		_objectSoulItemIcon.SendMessage("SetBackGoundSacle", _soulItemBackgroundScale);
		// The icon stays hidden until SetInvenIndex gets a nonzero index.
		_objectSoulItemIcon.SetActive(false);
		_objectFocus.SetActive(false);
	}
	
	void OnDestroy()
	{
		StopAllCoroutines();
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	void OnEnable()
	{
		StopAllCoroutines();
	}

	// 이벤트 트리거 설정
	void SetEventTrigger ( GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void SetMainTargetBasicCharUniqueCode ( int _code )
	{
		_charUniqueCode = _code;
	}

	void SetFocus ( bool _active )
	{
		_objectFocus.SetActive ( _active );
	}

	// 장착창에 장비 표시
	void SetInvenIndex( uint _index )
	{
		// Index 0 empties the slot. Any other index hides focus and caution before the lookup, so
		// the caution shows again only if SetIncludeWarning runs afterwards.
		if( _index == 0)
		{
			_soulItemInvenBasic = null;
			_soulItemBasic = null;
			_objectExpBonus.SetActive(false);
			_objectNull.SetActive(true);
			SetCautionActive(false);
			SetInfoActive(false);
			
			if(_objectSoulItemIcon){
				_objectSoulItemIcon.SetActive(false);
			}
		}
		else
		{
			_objectExpBonus.SetActive(false);
			_objectNull.SetActive(false);
			_objectFocus.SetActive(false);
			SetCautionActive(false);

			if(_objectSoulItemIcon){
				_objectSoulItemIcon.SetActive(true);
			}
		
			_soulItemInvenBasic = SoulItemInvenManager.GetSoulItemInvenByIndex (_index); 

			if(_soulItemInvenBasic == null)
			{
				GameUtil.Log ("SoulItemGrowSutffIcon - SetInvenIndex Inven = null");
			}
			else
			{
				CreateButton ();	
			}
		}
	}

	void CreateButton()
	{
		if(_soulItemInvenBasic != null)
		{
			_soulItemBasic = _soulItemInvenBasic.GetBasic ();

			// An item without basic data counts as no item. Both references are cleared, so
			// OnClickInfo and SetIncludeWarning see an empty slot.
			if(_soulItemBasic == null)
			{
				_soulItemInvenBasic = null;
				_soulItemBasic = null;
				GameUtil.Log ("SoulItemGrowSutffIcon - CreateButton SoulItemBasic = null");
			}
			else
			{
				if(_objectSoulItemIcon)
				{
					SetInfoActive(true);
					
					_objectSoulItemIcon.SendMessage( "SetUniqueIndex", _soulItemInvenBasic.GetIndex());
					_objectSoulItemIcon.SendMessage("SetSoulItemExtendsData",new SoulItemExtendsData ( _soulItemInvenBasic.GetFullCode()));
					// Worked out only here, so a new target code takes effect on the next
					// SetInvenIndex.
					_objectExpBonus.SetActive(_charUniqueCode == _soulItemBasic._charUniqueCode);
				}
			}
		}	
	}	
	
	// 재료 해제 목적
	void OnSelectTrigger( uint _uniqueIndex )
	{
		// _objectEventTrigger must be set first; the index goes out under whatever name
		// _stringEventMsg holds.
		_objectEventTrigger.SendMessage( _stringEventMsg , _uniqueIndex);
	}
	
	// 정보 확장
	public void OnClickInfo()
	{
		// Does nothing while the slot is empty.
		if(_soulItemInvenBasic != null)
		{
			_objectEventTrigger.SendMessage("OnSelectStuffSoulItemInfoByInvenIndex", _soulItemInvenBasic.GetIndex());
		}
	}


	// 강화 예외 장비 타입 확인
	void SetIncludeWarning ()
	{
		if(_soulItemInvenBasic == null) {
			SetCautionActive(false);
			return;
		}

		SetCautionActive(_soulItemInvenBasic.IsIncludeWarningList ());
	}

	// 강화 예외 장비 타입 설정
	void SetCautionActive ( bool _isActive )
	{
		if (_objectCaution != null)
			_objectCaution.SetActive (_isActive);
	}

	// 정보 여부 설정
	void SetInfoActive ( bool _isActive)
	{
		if (_objectInfo != null)
			_objectInfo.SetActive (_isActive);
	}
}
