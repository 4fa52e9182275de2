using UnityEngine;

/// <summary>
/// 배틀레디 툴팁에 대한 처리를 하는 곳입니다.
/// </summary>
public class BattleReadySlotToolTip : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////////////////
	///외부 연결
	////////////////////////////////////////////////////////////////////////////////////
	public GameObject					_objectGameManager;							// 게임 매니저 GameObject
	public GameObject					_objectBattleReadyExtendWindow;				// 배틀레디확장창 GameObject
	public GameObject					_objectChannelChatItem;						// 채널채팅아이템
	public GameObject					_objectCharImage;							// 캐릭터그림 이미지
	public GameObject					_objectCharName;							// 캐릭터이름
	public GameObject					_objectCharHelp;							// 캐릭터도움말
	public UILabel						_labelSkillName;							// 캐릭터스킬이름
	public UILabel						_labelSkillTarget;							// 캐릭터스킬대상
	public UILabel						_labelSkillCoolTimeCount;					// 캐릭터스킬쿨타임
	public GameObject[]					_objectStatIcons;							// 스텟아이콘(1:공격or보조 2:HP 3:방어 4:치명 5:회피 6:치피(치명효과))
	public GameObject[]					_objectStatValues;							// 스텟값(1:공격or보조 2:HP 3:방어 4:치명 5:회피 6:치피(치명효과))
	public Transform					_transformCharIconParent;					// 캐릭터아이콘이 부모가 될 위치
	public GameObject					_objectIconDie;								// 사망을 표시해주는 아이콘
	public Transform					_transBuffIconParent;						// 버프아이콘이 부모가 될 위치
	////////////////////////////////////////////////////////////////////////////////////
	///내부 생성
	////////////////////////////////////////////////////////////////////////////////////
	private GameObject[]				_objectSkillBuffIcon = new GameObject[5];	// 스킬


	////////////////////////////////////////////////////////////////////////////////////
	///내부 정의
	////////////////////////////////////////////////////////////////////////////////////
	public Vector3[] _iconPos = new Vector3[5]; // 5개 아이콘의 위치값
	public Vector3 _iconRangeScale = new Vector3(0.5f,0.5f,1);	// 스킬범위에 대한 아이콘 스케일 크기
	public Vector3 _iconScale = new Vector3(0.8f,0.8f,1);		// 버프에 대한 아이콘 스케일 크기

	////////////////////////////////////////////////////////////////////////////////////
	///내부 변수
	////////////////////////////////////////////////////////////////////////////////////
	private BattleCharData				_battleCharData = null;
	private BattleReadyHPDisplayType	_hpDisplayType = BattleReadyHPDisplayType.BRHDT_NORMAL;		// HP가 표시되는 형식을 정의
	
	//글로벌 터치블럭 관련
	private bool						_globalTouchBlock = false;					// 툴팁창이 닫힐때 다른 터치 입력을 막기 위한 코드
	private long						_globalTouchBlockTicks = 0;					// 글로벌 이벤트를 블럭하기 위한 타이밍을 체크하기 위한 변수(빠른 연속 터치를 ..막기위해서)
	private CharSkillBuffExtendBasicList _extendBasicList = null;
	private GameObject					_objectCharIcon = null;				// 캐릭터 아이콘 클래스

	/// <summary>
	/// 레이아웃 초기화를 합니다.
	/// </summary>
	private void Awake()
	{
		// Without a parent transform no portrait icon is created, and SetCharBasic then leaves the
		// portrait untouched.
		if(null != _transformCharIconParent)
		{
			// 캐릭터 아이콘을 생성한다
			_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon")) as GameObject;
			Transform		transPlay = _objectCharIcon.transform;
			transPlay.parent = _transformCharIconParent;
			transPlay.localPosition = Vector3.zero;
			transPlay.localScale = Vector3.one;
			transPlay.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// 활성화
	/// </summary>
	private void OnEnable()
	{
		// 채널채팅아이템이 있다면
		if(_objectChannelChatItem != null && _objectChannelChatItem.activeInHierarchy == true)
			// 채널채팅아이템 끈다
			_objectChannelChatItem.SetActive(false);
	}
	
	/// <summary>
	/// 아이콘을 생성합니다.
	/// </summary>
	private void CreateIcon()
	{
		// Icons are built once and reused; later calls only repaint them, so re-opening the
		// tooltip never stacks duplicates.
		if(_objectSkillBuffIcon[0] == null)
		{
			Transform			iconTrans;
			
			// 스킬범위 아이콘
			_objectSkillBuffIcon[0] = GameObject.Instantiate(Resources.Load("Prefabs/Icon/CharSkillRangeIcon",typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			_objectSkillBuffIcon[0].SendMessage("SetTouchControllerIgnore", gameObject);
			iconTrans = _objectSkillBuffIcon[0].transform;
			iconTrans.parent = transform;
			iconTrans.localScale = _iconRangeScale;
			iconTrans.localPosition = _iconPos[0];
			_objectSkillBuffIcon[0].SetActive(false);

			// 버프 아이콘
			int			iTempLoop;
			// Slot 0 is the skill range icon, and slots 1 to 4 are buff icons whose unique index
			// matches the array index that OnSelectTrigger receives.
			for (iTempLoop = 1; iTempLoop < 5; ++iTempLoop)
			{
				_objectSkillBuffIcon[iTempLoop] = GameObject.Instantiate (Resources.Load ("Prefabs/Icon/BuffIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
				_objectSkillBuffIcon[iTempLoop].SendMessage ("SetEventTrigger", gameObject);
				// This index comes back through OnSelectTrigger and is used directly as an index
				// into _itemList.
				_objectSkillBuffIcon[iTempLoop].SendMessage ("SetUniqueIndex", (uint)iTempLoop);
				_objectSkillBuffIcon[iTempLoop].SendMessage ("SetTouchControllerIgnore", gameObject);
				iconTrans = _objectSkillBuffIcon[iTempLoop].transform;
				iconTrans.parent = _transBuffIconParent;
				iconTrans.localScale = _iconScale;
				iconTrans.localPosition = _iconPos[iTempLoop];

				_objectSkillBuffIcon[iTempLoop].SetActive (false);
			}
		}
	}

	/// <summary>
	/// 버튼 할당 SetGlobalTouchBlock
	/// </summary>
	private void SetGlobalTouchBlock( bool _block)
	{
		_globalTouchBlock = _block;
	}
	
	/// <summary>
	/// 친구팀 버튼을 클릭하였을때..
	/// </summary>
	private void SetFriendCharItemData( FriendCharItemData _friendCharItemData)
	{
		SetBattleCharData( new BattleCharData(_friendCharItemData.GetLeaderChar()) );
	}
	
	/// <summary>
	/// 캐릭터기본내용을 설정합니다.
	/// </summary>
	private void SetCharBasic()
	{
		// 캐릭터 아이콘이 설정되어 있다면..
		if(null != _objectCharIcon)
		{
			CharBasic		charBasic = _battleCharData.GetChar();
			// A missing character leaves the previous portrait, name and help text on screen.
			if(null == charBasic)	return;

			_objectCharImage.SetActive(false);
			_objectCharIcon.SetActive(true);
			_objectCharIcon.SendMessage("SetStar",									charBasic);
			_objectCharIcon.SendMessage("SetCharPath",								_battleCharData.GetCharDesignBasic()._uiIconImageName);
			_objectCharIcon.SendMessage("SetCharType",								charBasic._type);
			_objectCharIcon.SendMessage("SetLevelByData",							new IconLevelData(_battleCharData.GetLevel(), charBasic._growthInfo._maxLevel));
			_objectCharIcon.SendMessage("SetSkillLevel",							_battleCharData.GetTotalSkillLevel());
			_objectCharIcon.SendMessage("SetBattleCharRune",						_battleCharData);		//캐릭터 룬기능 

			_objectCharName.SendMessage("SetText",									charBasic._name);
			// Data text stores line breaks as a literal backslash-n pair, flattened here to spaces
			// so the help fits on one line.
			_objectCharHelp.SendMessage("SetText",									charBasic._help.Replace("\\n"," "));
		}
	}

	/// <summary>
	/// 배틀캐릭터유닛을 설정합니다.
	/// </summary>
	private void SetBattleCharData(BattleCharData	_charData)
	{
		// Resetting to NORMAL stops a raid-boss display mode from an earlier tooltip carrying over
		// to an ordinary unit.
		_hpDisplayType = BattleReadyHPDisplayType.BRHDT_NORMAL;
		
		// 아이콘 생성
		CreateIcon();
		
		// 멤버 설정
		_battleCharData = _charData;

		// 글로벌 터치 타이밍 체크
		_globalTouchBlockTicks = System.DateTime.Now.Ticks;

		// The ticks stamp above makes OnGlobalTouchClose ignore input for 0.1 s, so the same touch
		// that opened the tooltip cannot close it.
		_objectIconDie.SetActive(_battleCharData.IsDie());
		// 캐릭터 설정
		SetCharBasic();
		
		// 스텟 설정
		SetStatus();
		
		// 스킬 설정
		SetSkillBasic(_battleCharData.GetSkill());

		// 버프아이콘 설정
		SetSkillBuffIcon();
	}
	
	/// <summary>
	/// 월드보스 배틀 캐릭터를 설정한다.
	/// </summary>
	private void SetWorldBossBattleCharData(BattleCharData	_charData)
	{
		WorldBossBasic		worldBossBasic = BattlePlayManager.GetWorldBossBasic();
		// With no boss data the whole tooltip keeps showing whatever it last displayed.
		if(null == worldBossBasic)	return;
		
		// 보스 타입에 따라서 한계치에 대한 표시를 다르게 해준다
		WorldBossType			bossType = (WorldBossType)worldBossBasic._bossType;
		// The HP display type must be set before SetStatus runs, because SetStatus chooses its HP
		// text from it.
		switch(bossType)
		{
			// 보스가 공격일 경우
		case WorldBossType.WBT_ATTACK:
			_hpDisplayType = BattleReadyHPDisplayType.BRHDT_BIG_BOSS;
			break;
			// 보스가 힐 혹은 장벽인 경우
		case WorldBossType.WBT_DEFENCE:
			_hpDisplayType = BattleReadyHPDisplayType.BRHDT_NONE;
			break;
		default:
			_hpDisplayType = BattleReadyHPDisplayType.BRHDT_NORMAL;
			break;
		}
		
		// 아이콘 생성
		CreateIcon();
		
		// 멤버 설정
		_battleCharData = _charData;

		// 글로벌 터치 타이밍 체크
		_globalTouchBlockTicks = System.DateTime.Now.Ticks;

		// The boss is never shown as dead here, whatever its battle data says.
		_objectIconDie.SetActive(false);
		// 캐릭터 설정
		CharBasic		charBasic = CharInfoData.GetCharBasicByCode(worldBossBasic._bossCharCode);
		if(null != charBasic)
		{
			// The boss uses the plain portrait image instead of the card icon, so the two objects
			// are toggled the opposite way to SetCharBasic.
			if(null != _objectCharIcon)
				_objectCharIcon.SetActive(false);
			_objectCharImage.SetActive(true);
			_objectCharImage.SendMessage("ChangeSpriteByPath",						charBasic.GetCharDesignBasic(0)._uiIconImageName);
			_objectCharName.SendMessage("SetText",									charBasic._name);
			_objectCharHelp.SendMessage("SetText",									charBasic._help.Replace("\\n"," "));
		}
				
		// 스텟 설정
		SetStatus();
		
		// 스킬 설정
		SetSkillBasic(_battleCharData.GetSkill());

		// 버프아이콘 설정
		SetSkillBuffIcon();
	}

	/// <summary>
	/// 스텟을 설정합니다.
	/// </summary>
	private void SetStatus()
	{
		// 캐릭터타입을 구한다
		int				charType = _battleCharData.GetChar()._type;
		// Types not listed leave stat slot 0 showing the previous unit's value.
		switch((CharType)charType)
		{
			// 공격캐릭터
		case CharType.CT_ATTACK:
		case CharType.CT_DEFENSE:
		case CharType.CT_MAGIC:
			_objectStatIcons[0].SendMessage("ChangeSpriteByName",									"card_icon_attack");
			// The cast truncates the damage value toward zero, for example 123.9 becomes 123.
			_objectStatValues[0].SendMessage("SetText",												((int)_battleCharData.GetDamageValueByNotUnion()).ToString("0"));
			break;
			// 보조캐릭터
		case CharType.CT_RECOVERY:
			_objectStatIcons[0].SendMessage("ChangeSpriteByName",									"card_icon_support");
			// The support value is a fraction, so 0.125 displays as 12.5% and 0.3 as 30%.
			_objectStatValues[0].SendMessage("SetText",												string.Format("{0}{1}",(_battleCharData.GetSupportValueByNotUnion()*100).ToString("0.##"),"%"));
			break;
		}

		// 월드보스이면
		// HP 표시를 월드보스에 맞게 설정해준다
		switch(_hpDisplayType)
		{
			// 일반 말풍선 처리
		case BattleReadyHPDisplayType.BRHDT_NORMAL:
			_objectStatValues[1].SendMessage("SetText",												((int)_battleCharData.GetCurrentHealth()).ToString());
			break;
			// 표시형식 없는 버전
		case BattleReadyHPDisplayType.BRHDT_NONE:
			// Defence bosses show fixed local text instead of a number.
			_objectStatValues[1].SendMessage("SetText",												LocalTextData.GetLocalText(2809));
			break;
			// 월드보스 공격용 버전
		case BattleReadyHPDisplayType.BRHDT_BIG_BOSS:
			// 배틀 시작 이전 상태라면..
			if(BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_READY)
				// 총HP를 보스의 총HP를 보여준다
				_objectStatValues[1].SendMessage("SetText",															GameUtil.GetBigNumberString(WorldBossManager.BossInfo.CurrentHealth));
			else
				// 현재 체력이 몇인지를 보여준다
				_objectStatValues[1].SendMessage("SetText",															GameUtil.GetBigNumberString((int)_battleCharData.GetCurrentHealth()));
			break;
		}
		// Each rate is stored as a fraction, so 0.05 shows as 5% with at most two decimals.
		_objectStatValues[2].SendMessage("SetText",														string.Format("{0}{1}",(_battleCharData.GetDamageReduce()*100).ToString("0.##"),"%"));
		_objectStatValues[3].SendMessage("SetText",														string.Format("{0}{1}",(_battleCharData.GetCriticalRate()*100).ToString("0.##"),"%"));
		_objectStatValues[4].SendMessage("SetText",														string.Format("{0}{1}",(_battleCharData.GetCriticalEffectRate()*100).ToString("0.##"),"%"));
		_objectStatValues[5].SendMessage("SetText",														string.Format("{0}{1}",(_battleCharData.GetDodgeRate()*100).ToString("0.##"),"%"));
	}
	
	/// <summary>
	/// 스텟 데이터가 갱신될때
	/// </summary>
	private void StatDataUpdate()
	{
		// A stat update can arrive before any unit has been set, so it is ignored until then.
		if(_battleCharData == null)
			return;
		
		_objectIconDie.SetActive(_battleCharData.IsDie());
		SetStatus();
	}
	
	/// <summary>
	/// 스킬 기본정보
	/// </summary>
	private void SetSkillBasic( SkillBasic _skillBasic)
	{
		if(_skillBasic == null)
		{
			GameUtil.Log ("BattleReadySlotToolTip _skillBasic = null Setting Miss");
			
			_labelSkillName.text = string.Empty;
			_labelSkillTarget.text = string.Empty;
			_labelSkillCoolTimeCount.text = string.Empty;
			
		}
		else
		{
			_labelSkillName.text = _skillBasic._name;
			_labelSkillTarget.text = SkillInfoData.GetSkillTargetSearchTypeLocalText(_skillBasic._searchType);
			// The stored cooldown count is one less than the turns shown, so a value of 0 displays
			// as 1 turn.
			_labelSkillCoolTimeCount.text = (_skillBasic._coolTimeCount+1).ToString() + LocalTextData.GetLocalText(317);		// 턴
		}

		// 그레이드 출력을 다시 해준다
		gameObject.SendMessage( "Sort");
	}
	
	/// <summary>
	/// 스킬 버프아이콘을 초기화한다
	/// </summary>
	private void SetSkillBuffIcon()
	{
		// 캐릭터에 대한 스킬 버프 아이콘이 있는지를 확인한다
		CharSkillBuffInfoBasic		skillBuffInfoBasic = SkillInfoData.GetCharSkillBuffInfoBasic(_battleCharData.GetChar());
		// With no buff data the icons keep the previous unit's state, since nothing is hidden
		// here.
		if(null == skillBuffInfoBasic)	return;
		
		// 캐릭터의 스킬레벨을 구한다
		int 			skillLevel = _battleCharData.GetTotalSkillLevel();
		
		// 스킬레벨에 대한 스킬버프정보가 있는지를 확인한다
		_extendBasicList = skillBuffInfoBasic.GetSkillLevelInfo(skillLevel);
		if(null == _extendBasicList)	return;

		// This loop assumes _itemList holds at least five entries, because indices 1 to 4 are read
		// without a bounds check.
		for(int i = 0; i < 5; ++i)
		{
			// 처음은 무조건 스킬에 대한 정보를 출력해준다
			if(i == 0)
			{
				_objectSkillBuffIcon[i].SetActive(true);
				_objectSkillBuffIcon[i].SendMessage( "SetSkillBasic", _extendBasicList._skillBasic);
				_objectSkillBuffIcon[i].SendMessage( "SetSkillPositionType", SkillTooltipShowPositionType.STSPT_CHAR_CARD_ABILLTY);
			}
			else
			{
				_objectSkillBuffIcon[i].SetActive(true);
				if(_extendBasicList._itemList[i]._buffBasic != null)
				{
					_objectSkillBuffIcon[i].SetActive(true);
					_objectSkillBuffIcon[i].SendMessage( "SetBuffBasic", _extendBasicList._itemList[i]._buffBasic);
					_objectSkillBuffIcon[i].SendMessage( "SetBanBuffSprite");
					_objectSkillBuffIcon[i].SendMessage( "OnColliderEnabled", true);
					// 버프기본이 있으면서 잠금이 되어있으면
					switch((CharSkillBuffUpgradeDataType)_extendBasicList._itemList[i]._charSkillBuffUpgradeDataType)
					{
					case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
						// Slot 4 shows a lock label unless the unit's _growType is 3.
						if(i == 4
						   && _battleCharData.GetChar()._growType != 3)
						{
							_objectSkillBuffIcon[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
						}
						break;
					case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
					case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
					case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
						break;
					case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:
						if (i == 4)
						{
							_objectSkillBuffIcon[i].SendMessage ("SetLockText", LocalTextData.GetLocalText(2223));
						}
						else
						{
							_objectSkillBuffIcon[i].SendMessage ("SetLockText", string.Format("+{0} {1}",_extendBasicList._itemList[i]._unLockLevel, LocalTextData.GetLocalText(1750)));
						}
						break;
					}
				}
				else
				{
					// An empty slot 4 is hidden entirely, while empty slots 1 to 3 stay visible as
					// blanks with touch turned off.
					if(i == 4)
						_objectSkillBuffIcon[i].SetActive(false);
					else
					{
						_objectSkillBuffIcon[i].SendMessage("SetEmptySkillBuffIcon");
						_objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", false);
					}
				}
			}
		}
	}


	/// <summary>
	/// 마우스 홈버튼 및 뒤로가기 버튼을 누른 상태에서 글로벌 이벤트 체크 ( 윈도우용 클릭시 )
	/// </summary>
	private void OnGlobalTouchClose()
	{
		// 터치 블럭이 설정되어 있는지 체크
		if(_globalTouchBlock == true)		return;
		
		// 방금 전까지 Close 작업이 실행되었는지를 체크한다
		if((System.DateTime.Now.Ticks - _globalTouchBlockTicks) / 10000000f < 0.1f)
			return;
		
		// 두개의 툴팁 중에 하나가 활성화되어 있으면 닫아주기
		if(_objectBattleReadyExtendWindow.activeInHierarchy)
		{
			_objectBattleReadyExtendWindow.SendMessage("OnCloseProcess");
		}
		else if(_objectGameManager.activeInHierarchy)
		{
			_objectGameManager.SendMessage("OnCloseBattleStartCharDataTooltip");
		}
	}
	
	/// <summary>
	/// 스킬버프 툴팁을 보여준다
	/// </summary>
	private void OnSelectTrigger( uint			_index)
	{
		if(null == _extendBasicList)	return;
		// Index 0 is the skill range icon, which has no buff tooltip.
		if(_index == 0)				return;
		
		// Indices at or past the list size are ignored.
		if(_extendBasicList._itemList.Count > _index)
		{
			// 버프기본이 없으면 툴팁을 보여주지 않는다
			if(null == _extendBasicList._itemList[(int)_index]._buffBasic)
			{
				return;
			}
						
			if(null != FindObjectManager.instance)
				FindObjectManager.instance.SetBuffTooltip( new SkillBuffTooltipData(_extendBasicList._itemList[(int)_index]._buffBasic) );
		}
	}

}
