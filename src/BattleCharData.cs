using UnityEngine;
using System.Collections.Generic;

///<summary>
///	전투 중에 사용되는 캐릭터 정보
///</summary>
public class BattleCharData : BattleBasic {
	///<summary>개별 식별자</summary>
	private uint _invenIndex;
	///<summary>캐릭터 코드</summary>
	private int _charCode;
	///<summary>레벨</summary>
	private short _charLevel;
	///<summary>캐릭터 스킬 레벨</summary>
	private int _charSkillLevel;
	///<summary>장비코드1</summary>
	private int _charSlot1;
	///<summary>장비코드2</summary>
	private int _charSlot2;
	///<summary>팀일때 순서(0~8)</summary>
	private byte _charSequence;
	///<summary>팀</summary>
	private TeamType _teamType;
	///<summary>캐릭터 테이블 정보</summary>
	private CharBasic _charBasic;
	///<summary>배치 위치 : 세트 ex) 맨앞 : 0 , 중간 : 1, 맨뒤 : 2</summary>
	private int _gridIndex;
	///<summary>페이즈 카운트(0~2)</summary>
	private int _phaseCount;
	///<summary>선메이져 후마이너</summary>
	private bool _actionComplete;
	///<summary>월드보스용 캐릭터 순서</summary>
	private byte _charWorldSequence;
	///<summary>쿨타임 진행턴 카운트</summary>
	private int _coolTimeCount;
	///<summary>쿨타임 사용 가능 여부</summary>
	private bool _currentTurnPossibleCoolTime;
	///<summary>턴 시작에 부활 여부</summary>
	private BattleCharDataRevivalState _currentTurnRevivalState;
	///<summary>월드보스 파티용 호위대상 체력</summary>
	private float _escortTargetCurrentHealth;
	///<summary>캐릭터 오브젝트</summary>
	private GameObject _objectChar;
	///<summary>캐릭터 아이콘 오브젝트</summary>
	private GameObject _objectCharIcon;
	///<summary>공격체 오브젝트</summary>
	private GameObject _objectProjectiles;
	///<summary>이벤트트리거 오브젝트</summary>
	private GameObject _objectEventTrigger;
	private Transform _transformChar;
	private Transform _transformCharIcon;
	///<summary>다음 턴 캐릭터</summary>
	private BattleCharData _nextTurnChar;
	///<summary>합공 배율</summary>
	private float _unionAttackRate;
	///<summary>합공 버블</summary>
	private int _unionAttackBubble;
	///<summary>합공 진행중인 순위</summary>
	private int _currentUnionSequence;
	///<summary>전턴 캐릭터</summary>
	private BattleCharData _unionCharPrev;
	///<summary>캐릭터 타입</summary>
	private BattleCharDataType _battleCharDataType;
	///<summary>원본의상코드</summary>
	private int _originCostumeCode;
	///<summary>의상 테이블 정보</summary>
	private CostumeBasic _costumeBasic;
	///<summary>월드보스 이벤트 몬스터 우선순위</summary>
	private int _globalSortValue;
	///<summary>보호막 무시</summary>
    private bool _protectIgnore;
    ///<summary>감소율 관통에 의한 무시 여부</summary>
	private bool _damageReduceIgnore;
	///<summary>사망시 버프 스킬 중복 방지</summary>
	private bool _isProcessDiedAdd;
	///<summary>아레나 비동기 덱</summary>
	private bool _arenaAnsyncDeck;
	///<summary>소울 아이템 목록</summary>
	private List<SoulItemExtendsData> _soulItemList = new List<SoulItemExtendsData>();
    ///<summary>가면저장용</summary>
	private int _prevCostumeCode = -1;
	///<summary>보유버프</summary>
	private List<BuffParent> _buffList = new List<BuffParent>();
	///<summary>피격 시 워드 발동</summary>
	private List<BuffParent> _normalAttackAddBuffList = new List<BuffParent>();
	///<summary>타격 시 워드 발동</summary>
	private List<BuffParent> _woundedAddBuffList = new List<BuffParent>();
	///<summary>사망 시 워드 발동</summary>
	private List<BuffParent> _diedAddBuffList = new List<BuffParent>();
	///<summary>부활 시 제거할 버프들</summary>
	private List<BuffParent> _revivalRemoveBuffList = new List<BuffParent>();
	///<summary>부활 시 제거할 버프들</summary>
	private List<CreateBuffStruct> _revivalRemoveCreateBuffStructList = new List<CreateBuffStruct>();
    ///<summary>보호버프</summary>
	private List<EnergyGuard> _energyGuardBuffList = new List<EnergyGuard>();
	///<summary>합류캐릭터정보</summary>
	private List<BattleCharData> _unionCharList = new List<BattleCharData>();
	///<summary>합류캐릭터정보 테이블</summary>
	private List<CharDeckSetBasic> _unionSetDataList = new List<CharDeckSetBasic>();
    ///<summary>합류없는 테이블</summary>
	private List<CharDeckSetBasic> _normalSetDataList = new List<CharDeckSetBasic>();
    ///<summary>임시 버프리스트</summary>
	private List<BuffParent> _dummyBuffList = new List<BuffParent>();

	///<summary>불변 생성자</summary>
	public BattleCharData() {
		SetBattleChar(GameUtil.EmptySimpeCharData());
		Initialize();
	}

	///<summary>생성자</summary>
	public BattleCharData(SimpleBattleData _sim) {
		SetBattleChar(_sim._code, _sim._level, _sim._skillLevel, _sim._slot1, _sim._slot2, _sim._sequence, _sim._costumeCode, _sim._charSoulItem1, _sim._charSoulItem2, _sim._charSoulItem3, _sim.GetInvenIndex());
		_gridIndex = _sim._position;
		Initialize();
	}

	///<summary>캐릭터 트랜스폼</summary>
	public Transform CharTransform {
		get {
			return _transformChar;
		}
	}

	///<summary>캐릭터 아이콘 트랜스폼</summary>
	public Transform CharIconTransform {
		get {
			return _transformCharIcon;
		}
		set {
			_transformCharIcon = value;
		}
	}

	///<summary>보호막 무시 여부</summary>
	public bool ProtectIgnore {
		get {
			return _protectIgnore;
		}
		set {
			_protectIgnore = value;
		}
	}

	///<summary>감소율 관통에 의한 무시 여부</summary>
	public bool DamageReduceIgnore {
		get {
			return _damageReduceIgnore;
		}
		set {
			_damageReduceIgnore = value;
		}
	}

	/// <summary>사망시 버프 스킬 중복 방지</summary>
	public bool IsProcessDiedAdd {
		get {
			return _isProcessDiedAdd;
		}
		set {
			_isProcessDiedAdd = value;
		}
	}

	///<summary>초기화</summary>
	private void Initialize() {
		_phaseCount				= 0;
		_coolTimeCount			= 0;
		_unionAttackRate		= 0f;
		_unionAttackBubble		= 0;
		_currentUnionSequence	= 0;
		_escortTargetCurrentHealth = 0f;
		_battleCharDataType		= BattleCharDataType.BCDT_NORMAL;
		_arenaAnsyncDeck		= false;
		_isProcessDiedAdd		= false;
	}

	///<summary>캐릭터 세팅</summary>
	public void SetBattleChar (SimpleBattleData _sim) {
		SetBattleChar(_sim._code, _sim._level, _sim._skillLevel, _sim._slot1, _sim._slot2, _sim._sequence, _sim._costumeCode, _sim._charSoulItem1, _sim._charSoulItem2, _sim._charSoulItem3, _sim.GetInvenIndex());
	}

	///<summary>캐릭터 세팅</summary>
	public void SetBattleChar(int _code, short _level, int _skillLevel, int _slot1, int _slot2, byte _sequence, int _costumeCode, int _soulItem1, int _soulItem2, int _soulItem3, uint _charInvenIndex) {
		_invenIndex = _charInvenIndex;
		_charCode	= _code;
		// Level is at least 1 so the balance tables never get level 0; for example an input of 0
		// becomes 1.
		_charLevel	= (short)Mathf.Max(1, _level);
		_charSkillLevel	= _skillLevel;
		_charSlot1	= _slot1;
		_charSlot2	= _slot2;
		_charSequence = _sequence;
		_soulItemList.Clear();
		_soulItemList.Add(new SoulItemExtendsData(_soulItem1));
		_soulItemList.Add(new SoulItemExtendsData(_soulItem2));
		_soulItemList.Add(new SoulItemExtendsData(_soulItem3));
		_charWorldSequence = 0;
		_unionAttackBubble = 0;

		_charBasic = CharInfoData.GetCharBasicByCode(_charCode);
		_costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_costumeCode);
		// The original costume code keeps its previous value when the costume code has no table
		// row.
		if (_costumeBasic != null) {
			_originCostumeCode = _costumeBasic._costumeCode;
		}

		int _charType = 0;
		// 장비 정보가 합쳐진 스텟 초기화
		_slotStatPlus.Initialize();
		_slotStatMultiply.Initialize();
		EquipmentInfoData.SetEquipmentByCode(ref _slotStatPlus, ref _slotStatMultiply, _charSlot1);
		EquipmentInfoData.SetEquipmentByCode(ref _slotStatPlus, ref _slotStatMultiply, _charSlot2);
		for (int i = 0, max = _soulItemList.Count; i < max; i++) {
			SoulItemInfoData.SetSoulItemStatByExtendData(ref _slotStatPlus, ref _slotStatMultiply, _soulItemList[i]);
		}

		// 캐릭터 기본 정보
		if (_charBasic == null) {
			if (_code > 0) {
				GameUtil.Log("BattleCharData - None Char : " + _code);
			}
			// A missing character or skill row gives all-zero stats, so the character starts dead
			// by IsDie.
			_charStat = new BattleCharStat(0f
										 , 0f
										 , 0f
										 , 0f
										 , 0f
										 , 0f
										 , 0f);
		} else {
			_charType = _charBasic._type;
			// The skill comes from the total skill level, so three soul items all at max level can
			// select a higher skill code.
			_skillBasic	= SkillInfoData.GetSkillBasicByCode(_charBasic.GetSkillCode(GetTotalSkillLevel()));
			if (_skillBasic == null) {
				GameUtil.Log("BattleCharData - None Skill : " + _charBasic.GetSkillCode(GetTotalSkillLevel()));
				_charStat = new BattleCharStat(0f
											 , 0f
											 , 0f
											 , 0f
											 , 0f
											 , 0f
											 , 0f);
			} else {
				// Each stat is the table value plus a level bonus from the balance table for the
				// character type.
				_charStat = new BattleCharStat(_charBasic._damageValue		+ CharBalanceData.GetDamageValue(_charBasic._damageValue, _charBasic._type, _charLevel)
											 , _charBasic._supportValue		+ CharBalanceData.GetSupportValue(_charBasic._supportValue, _charBasic._type, _charLevel)
											 , _charBasic._health			+ CharBalanceData.GetHealth(_charBasic._health, _charBasic._type, _charLevel)
											 , _charBasic._dodgeRate		+ CharBalanceData.GetDodgeRate(_charBasic._dodgeRate, _charBasic._type, _charLevel)
											 , _charBasic._criticalRate		+ CharBalanceData.GetCriticalRate(_charBasic._criticalRate, _charBasic._type, _charLevel)
											 , _charBasic._criticalEffectRate + CharBalanceData.GetCriticalEffectRate(_charBasic._criticalEffectRate, _charBasic._type, _charLevel)
											 , _charBasic._damageReduce		+ CharBalanceData.GetDamageReduce(_charBasic._damageReduce, _charBasic._type, _charLevel));
			}
		}

		// 합체 스텟관련
		_setStat		= new BattleCharStat(0f
											 , 0f
											 , 0f
											 , 0f
											 , 0f
											 , 0f
											 , 0f);
		// 버프 스텟관련
		_buffStatPlus		= new BattleCharStat(0f, 0f, 0f, 0f, 0f, 0f, 0f);
		_buffStatMultiply	= new BattleCharStat(0f, 0f, 0f, 0f, 0f, 0f, 0f);

		// 총스텟
		CreateTotalStat();

		ClearCreateBuffStructBuffList();
		CreateBuffList(_charType, false);

		_nextTurnChar = null;
		_unionCharPrev = null;
		_unionCharList.Clear();
		_unionSetDataList.Clear();
		_normalSetDataList.Clear();
		_arenaAnsyncDeck = false;
		_isProcessDiedAdd = false;
	}

	// 총스텟 생성
	private void CreateTotalStat() {
		// 총 데미지 값 = (개인 데미지값 + 장비 데미지 합계) * ( 1 + 장비 데미지 배율 합계)
		// 총 지원 값 = 개인 지원값  +  장비 지원값 합계
		// 총 체력 = (개인 체력 + 장비 체력 합계) * ( 1 + 장비 체력 배율 합계)
		// 총 회피율 = 개인 회피율 + 장비 회피율 합계
		// 총 치명타율 = 개인 치명타율 + 장비 치명타율 합계
		// 총 치명타데미지배율 = 개인 치명타데미지배율 + 장비 치명타데미지배율 합계
		// 총 피해감소율 = 개인 피해감소율 + 장비 피해감소율 합계
		_totalStat = new BattleCharStat((_charStat.GetDamageValue()				+ _slotStatPlus.GetDamageValue()			) * (1f + _slotStatMultiply.GetDamageValue())
									  , _charStat.GetSupportValue()				+ _slotStatPlus.GetSupportValue()
									  , (_charStat.GetMaxHealth()				+ _slotStatPlus.GetMaxHealth()				) * (1f + _slotStatMultiply.GetMaxHealth())
									  , _charStat.GetDodgeRate()				+ _slotStatPlus.GetDodgeRate()
									  , _charStat.GetCriticalRate()				+ _slotStatPlus.GetCriticalRate()
									  , _charStat.GetCriticalEffectRate()		+ _slotStatPlus.GetCriticalEffectRate()
									  , _charStat.GetDamageReduce()				+ _slotStatPlus.GetDamageReduce());
	}

	// 합체스텟 넣기
	public void CopySetStat(BattleCharStat _stat) {
		// Adds to the existing set stats, so calling twice stacks; health is then reset to full or
		// to the escort value.
		_setStat.AddDamageValue(_stat.GetDamageValue());
		_setStat.AddSupportValue(_stat.GetSupportValue());
		_setStat.AddMaxHealth(_stat.GetMaxHealth());
		_setStat.AddDodgeRate(_stat.GetDodgeRate());
		_setStat.AddCriticalRate(_stat.GetCriticalRate());
		_setStat.AddCriticalEffectRate(_stat.GetCriticalEffectRate());
		_setStat.AddDamageReduce(_stat.GetDamageReduce());
		InitHealth();
	}

    // 특성스텟 넣기
    public void CopyBuffStat (BattleCharStat _statPlus, BattleCharStat _statMultiply) {
		// Plus and multiply values accumulate; health is reset afterwards.
		_buffStatPlus.AddDamageValue(_statPlus.GetDamageValue());
		_buffStatPlus.AddSupportValue(_statPlus.GetSupportValue());
		_buffStatPlus.AddMaxHealth(_statPlus.GetMaxHealth());
		_buffStatPlus.AddDodgeRate(_statPlus.GetDodgeRate());
		_buffStatPlus.AddCriticalRate(_statPlus.GetCriticalRate());
		_buffStatPlus.AddCriticalEffectRate(_statPlus.GetCriticalEffectRate());
		_buffStatPlus.AddDamageReduce(_statPlus.GetDamageReduce());

		_buffStatMultiply.AddDamageValue(_statMultiply.GetDamageValue());
		_buffStatMultiply.AddSupportValue(_statMultiply.GetSupportValue());
		_buffStatMultiply.AddMaxHealth(_statMultiply.GetMaxHealth());
		_buffStatMultiply.AddDodgeRate(_statMultiply.GetDodgeRate());
		_buffStatMultiply.AddCriticalRate(_statMultiply.GetCriticalRate());
		_buffStatMultiply.AddCriticalEffectRate(_statMultiply.GetCriticalEffectRate());
		_buffStatMultiply.AddDamageReduce(_statMultiply.GetDamageReduce());
		InitHealth();
	}

    public void CopyBuffList (List<BuffParent> _copyBuffList) {
		_buffList.Clear();
		for (int i = 0, max = _copyBuffList.Count; i < max; i++) {
			_buffList.Add(_copyBuffList[i]);
		}
	}

	///<summary>캐릭터 클리어</summary>
	public void Clear() {
		// Nothing is cleared when no character data is set.
		if (_charBasic == null) return;
		// 오브젝트
		_objectChar = null;
		_objectCharIcon = null;
		_objectProjectiles = null;
		_objectEventTrigger = null;
		// 트랜스폼
		_transformChar = null;
		_transformCharIcon = null;
		// 데이터
		_invenIndex			= 0;
		_charCode			= 0;
		_charLevel			= 0;
		_charSlot1			= 0;
		_charSlot2			= 0;
		_charBasic			= null;
		_phaseCount			= 0;
		_actionComplete		= false;
		_coolTimeCount		= 0;
		_unionAttackBubble	= 0;
		_arenaAnsyncDeck	= false;
		_escortTargetCurrentHealth = 0f;
		_battleCharDataType = BattleCharDataType.BCDT_NORMAL;
		_slotStatPlus.Initialize();
		_slotStatMultiply.Initialize();
		_charStat.Initialize();
		_totalStat.Initialize();
		_setStat.Initialize();
		_buffStatPlus.Initialize();
		_buffStatMultiply.Initialize();
		_attackCreateBuffList.Clear();
		_beforeWoundedCreateBuffList.Clear();
		_afterWoundedCreateBuffList.Clear();
		_beforeAttackCreateBuffList.Clear();
		_buffList.Clear();
		_woundedAddBuffList.Clear();
		_diedAddBuffList.Clear();
		_nextTurnChar = null;
		_unionCharPrev = null;
		_unionCharList.Clear();
		_unionSetDataList.Clear();
		_normalSetDataList.Clear();
		_soulItemList.Clear();
	}

	public void DeckOut() {
		// 데이터클리어
		_invenIndex		= 0;
		_charCode		= 0;
		_charLevel		= 1;
		_charSkillLevel = 0;
		_charSlot1		= 0;
		_charSlot2		= 0;
		_charSequence	= 0;
		_charWorldSequence = 0;
		_coolTimeCount	= 0;
		_battleCharDataType = BattleCharDataType.BCDT_NORMAL;
		_charBasic		= null;
		_arenaAnsyncDeck = false;
		_attackCreateBuffList.Clear();
		_beforeWoundedCreateBuffList.Clear();
		_afterWoundedCreateBuffList.Clear();
		_beforeAttackCreateBuffList.Clear();
		RemoveAllBuff();
		_woundedAddBuffList.Clear();
		_diedAddBuffList.Clear();
		_unionAttackBubble = 0;
		_unionCharPrev	= null;
		_unionCharPrev	= null;
		_unionCharList.Clear();
		_unionSetDataList.Clear();
		_normalSetDataList.Clear();
		// 스텟클리어
		_slotStatPlus.Initialize();
		_slotStatMultiply.Initialize();
		_charStat.Initialize();
		_totalStat.Initialize();
		_setStat.Initialize();
		_buffStatPlus.Initialize();
		_buffStatMultiply.Initialize();
		_soulItemList.Clear();
		// 메세지
		_objectChar.SendMessage("SetDeckOut");
	}

	///<summary>모드별 사용불능 여부</summary>
	public bool IsModeDisabled() {
		// No character data means not disabled; enemies are never disabled by mode rules.
		if (GetChar() == null) return false;
		if (BattlePlayManager.GetOwnerTeam() != GetTeam()) return false;
		if (BattlePlayManager.IsTerritorialDefenceAllocate()) {
			if (GetBattleInvenIndex() == 0) return false;
			// 영역점령시 배치된 캐릭터가 영역캐릭터이면 불가능 처리해준다.
			CharInvenBasic _invenBasic = CharInvenManager.GetCharInvenByIndex(GetBattleInvenIndex());
			// In territory defence allocation, a character already placed on a territory cannot be
			// used.
			if (_invenBasic != null && _invenBasic.IsTerritory()) return true;
		} else if (BattlePlayManager.IsWorldBossOrTraing()) {
			if (!WorldBossData.IsRequireStar(GetChar()._star)) return true;
		} else if (BattlePlayManager.IsNewStarDuelSettingMode() || BattlePlayManager.IsNewStarDuelMainMode()) {
			return NewStarDuelManager.CheckBanChar(GetChar().GetUniqueCode());
		}
		return !BattlePlayManager.IsUsableCharType(GetChar()._type);
	}

	///<summary>일정한 시퀀스 중 사용 불가능 여부</summary>
	public bool IsModeSequenceDisabled() {
		if (GetChar() == null) return true;
		if (BattlePlayManager.IsPartyRaidMode() && IsDie()) return true;
		return false;
	}

	public bool IsModeSequenceQuestionMark() {
		if (GetChar() == null) return true;
		if (BattlePlayManager.IsGuildWar() && BattlePlayManager.GetOwnerTeam() != GetTeam()) return true;
		return false;
	}

	///<summary>합공 딜레이 여부</summary>
	public bool IsUnionAttackDelay() {
		if (_unionCharList.Count == 0) return false;		// 합류가 없는 애들은 제외.
		if (IsDie()) return false;							// 사망인 경우 패스
		if (GetPrevUnionChar() == null) return false;		// 자신이 앞줄인 경우 패스
		if (GetPrevUnionChar().IsDie()) return false;		// 앞줄이 사망한경우 딜레이 없음.
		// A joint attacker waits only while the member in front is alive and has not finished
		// acting.
		return !GetPrevUnionChar().IsActionComplete();
	}

	///<summary>합공 성공 여부</summary>
	public bool IsUnionBubbleSuccess() {
		// 나나 합류자들이나 합류가 없는 경우.
		if (_unionSetDataList.Count == 0) return false;
		// The bubble requirement is read from the first union set only; with no union set there is
		// no joint attack.
		return GetUnionBubbleCount() >= _unionSetDataList[0]._unionAttackBubble;
	}

	///<summary>합류자 버블 초기화</summary>
	public void InitUnionCharsBubble () {
		SetUnionAttackBubble(0);
		for (int i = 0, max = _unionCharList.Count; i < max; i++) {
			if (_unionCharList[i] == null) continue;
			_unionCharList[i].SetUnionAttackBubble(0);
		}
	}
	
	///<summary>합류자버블 카운트</summary>
	public int GetUnionBubbleCount () {
		// 나나 합류자들이나 합류가 없는 경우.
		if (_unionSetDataList.Count == 0) return 0;
		int _retValue = GetUnionAttackBubble();
		for (int i = 0, max = _unionCharList.Count; i < max; i++) {
			if (_unionCharList[i] == null) continue;
			_retValue += _unionCharList[i].GetUnionAttackBubble();
		}
		return _retValue;
	}

	///<summary>합공 발동자</summary>
	public bool IsMeUnionSuccess(int _currentPhase) {
		if (!IsUnionBubbleSuccess()) return false;
		// 스킬사용
		BattleCharData _actionChar = null;
		// 합공 스킬은 늦게 사용하다보니까 sequence가 낮은 놈들이 쿨타임에 걸릴수 있는 경우가 생김(이 경우 현재 스킬을 사용하지못함) 그래서 자기자신의 페이즈 카운트를 우선 체크, 이럴경우에는 자기 스킬을 사용한다
		if (_phaseCount != _currentPhase) _actionChar = this;
		// 페이지 합류자들 체크
		int _deadCount = 0;
		for (int i = 0, max = _unionCharList.Count; i < max; i++) {
			if (_unionCharList[i] == null) continue;
			if (_unionCharList[i].IsDie()) continue;
			// Despite its name this counts living members; with none alive there is no joint
			// attack.
			_deadCount++;
			if (_unionCharList[i].GetPhaseCount() == _currentPhase) continue;
			// The living member with the lowest sequence that has not acted this phase becomes the
			// actor; this character fires only when it is that actor.
			if (_actionChar == null || _unionCharList[i].GetSequence() < _actionChar.GetSequence()) _actionChar = _unionCharList[i];
		}
		if (_deadCount < 1) return false;		// 살아있는 캐릭터가 없으면 패스
		return _actionChar == this;
	}

	///<summary> 월드보스 파티용 캐릭터 특정 값에 의한 체력셋팅 </summary>
	public void InitHealth () {
		// An escort character starts at the stored escort health instead of full health.
		if (IsBattleCharByEscort()) _totalStat.SetCurrentHealth(_escortTargetCurrentHealth);
		else _totalStat.SetCurrentHealth(GetMaxHealth());
	}

	///<summary>개별 식별자 반환</summary>
	public uint GetBattleInvenIndex () {
		return _invenIndex;
	}

	///<summary>개별 식별자 설정</summary>
	public void SetBattleInvenIndex (uint _index) {
		_invenIndex = _index;
	}

	///<summary>팀 설정</summary>
	public void SetTeam(TeamType _team) {
		_teamType = _team;
	}

	///<summary>팀반환</summary>
	public TeamType GetTeam() {
		return _teamType;
	}

	///<summary> 월드보스 이벤트 몬스터 우선순위 셋팅 </summary>
	public void SetGlobalSortValue (int _value) {
		_globalSortValue = _value;
	}

	///<summary> 월드보스 이벤트 몬스터 우선순위 </summary>
	public int GetGlobalSortValue () {
		return _globalSortValue;
	}

	///<summary> 아레나 비동기 덱 여부 </summary>
	public bool IsArenaAnsyncDeck () {
		return _arenaAnsyncDeck;
	}

	///<summary> 아레나 비동기 덱 여부 설정 </summary>
	public void SetArenaAnsyncDeck (bool _ansync) {
		_arenaAnsyncDeck = _ansync;
	}

	///<summary>현재 턴 부활 여부</summary>
	public bool IsCurrentTurnRevival () {
		return _currentTurnRevivalState != BattleCharDataRevivalState.BCDTRS_NONE;
	}

	///<summary>현재 턴 부활 여부 설정</summary>
	public void SetCurrentTurnRevival (BattleCharDataRevivalState _revivalState) {
		_currentTurnRevivalState = _revivalState;
	}

	///<summary>쿨타임 초기화</summary>
	public void InitCoolTime() {
		_coolTimeCount = 0;
	}
	
	///<summary>쿨타임 증가</summary>
	public void PlusCoolTimeCount() {
		_coolTimeCount++;
	}
	
	///<summary>쿨타임 반환</summary>
	public int GetCoolTimeCount() {
		return _coolTimeCount;
	}

	///<summary>현재 턴에 스킬 사용 가능여부</summary>
	public bool IsTurnSkillUse() {
		if (_skillBasic == null) return true;
		// A skill cool time of 0 is always usable; otherwise usable once the turn count reaches
		// it.
		if (_skillBasic._coolTimeCount == 0) return true;				// 수치가 0 인경우는 쿨타임 확인 없이 사용 가능
		return _coolTimeCount >= _skillBasic._coolTimeCount;
	}

	///<summary>현재 턴에 쿨타임 초기화 가능 여부 설정</summary>
	public void SetCurrentTurnPossibleCoolTime(bool _possible) {
		_currentTurnPossibleCoolTime = _possible;
	}

	///<summary> 턴 종료에 있어 다음 순서의 캐릭터가 적인지 여부 </summary>
	public bool IsTurnEndNextTurnEnemy() {
		if (GetChar() == null) return true;
		// Characters of the WING type never hand the next turn to the enemy.
		if (GetChar()._type == (int)CommonCharType.WING) return false;
		return _currentTurnPossibleCoolTime;
	}

	///<summary> 페이즈 진행에 있어 다음 순서의 캐릭터가 적인지 여부 </summary>
	public bool IsPhaseStartNextTurnEnemy() {
		if (GetChar() == null) return true;
		if (GetChar()._type == (int)CommonCharType.WING) return false;
		if (_skillBasic == null) return true;			// 스킬정보가 없으면 ture 처리
		if (_skillBasic._coolTimeCount == 0) return true;				// 수치가 0 인경우는 쿨타임 확인 없이 사용 가능
		if (_coolTimeCount < _skillBasic._coolTimeCount) return false;
		return true;
	}

	///<summary>월드보스파티용 : 호위대상 캐릭터 체력 설정</summary>
	public void SetEscortTargetCurrentHealth(float _currentHealth) {
		_escortTargetCurrentHealth = _currentHealth;
	}

	///<summary>캐릭터타입</summary>
	public BattleCharDataType GetBattleCharDataType() {
		return _battleCharDataType;
	}

	///<summary>캐릭터타입</summary>
	public void SetBattleCharDataType(BattleCharDataType _type) {
		_battleCharDataType = _type;
	}

	///<summary>아군 여부</summary>
	public bool IsBattleCharByFriend() {
		return _battleCharDataType == BattleCharDataType.BCDT_FRIEND;
	}

	///<summary>월드보스파티용 호위대상 여부</summary>
	public bool IsBattleCharByEscort() {
		return _battleCharDataType == BattleCharDataType.BCDT_ESCORT;
	}

	///<summary>데미지 스텟 반환</summary>
	public override float GetDamageValue() {
		// Outside a joint attack the rate is 1; during one, damage and support are scaled by the
		// union rate. Example: 200 at rate 1.5 gives 300.
		return base.GetDamageValue() * GetCurrentUnionAttackRate();
	}

	///<summary>합공 적용하지않은 데미지 스텟 반환</summary>
	public float GetDamageValueByNotUnion () {
		return base.GetDamageValue();
	}

	///<summary>지원 스텟 반환</summary>
	public override float GetSupportValue() {
		return base.GetSupportValue() * GetCurrentUnionAttackRate();
	}
	
	///<summary>합공 적용하지않은 지원 스텟 반환</summary>
	public float GetSupportValueByNotUnion () {
		return base.GetSupportValue();
	}

	///<summary>캐릭 테이블 정보 반환</summary>
	public CharBasic GetChar() {
		return _charBasic;
	}

	///<summary>캐릭터 오브젝트 반환</summary>
	public GameObject GetCharObject() {
		return _objectChar;
	}

	///<summary>캐릭터 아이콘 오브젝트 반환</summary>
	public GameObject GetCharIconObject() {
		return _objectCharIcon;
	}

	///<summary>공격체 오브젝트 반환</summary>
	public GameObject GetProjectilesObject() {
		return _objectProjectiles;
	}

	///<summary>이벤트 트리거 오브젝트 반환</summary>
	public GameObject GetEventTriggerObject () {
		return _objectEventTrigger;
	}

	///<summary>의상코드 반환</summary>
	public int GetCostumeCode() {
		if (_costumeBasic != null) return _costumeBasic._costumeCode;
		return 0;
	}

	///<summary>원본의상코드 반환</summary>
	public int GetOriginCostumeCode() {
		return _originCostumeCode;
	}

	///<summary>레벨 반환</summary>
	public short GetLevel() {
		return _charLevel;
	}
	
	///<summary>캐릭터 스킬 레벨 반환</summary>
	public int GetSkillLevel() {
		return _charSkillLevel;
	}

	///<summary>소울 아이템이 적용된 스킬 레벨 반환</summary>
	public int GetTotalSkillLevel() {
		return _charSkillLevel + GetAddSoulItemSkillLevel();
	}

	///<summary>장비1 반환</summary>
	public int GetSlot1() {
		return _charSlot1;
	}

	///<summary>장비2 반환</summary>
	public int GetSlot2() {
		return _charSlot2;
	}

	///<summary> 소울 아이템 반환 </summary>
	public SoulItemExtendsData GetSoulItem1 () {
		return _soulItemList[0];
	}

	///<summary> 소울 아이템 반환 </summary>
	public SoulItemExtendsData GetSoulItem2 () {
		return _soulItemList[1];
	}

	///<summary> 소울 아이템 반환 </summary>
	public SoulItemExtendsData GetSoulItem3 () {
		return _soulItemList[2];
	}

	///<summary> 소울 아이템 셋팅 완료 여부 </summary>
	public bool IsMaxSoulItem () {
		// All three soul items must be set and at max level; any empty slot gives no skill level
		// bonus.
		if (GetSoulItem1().GetCode() != 0 && GetSoulItem1().GetBasic().IsMaxLevel(GetSoulItem1().GetLevel())) {
			if (GetSoulItem2().GetCode() != 0 && GetSoulItem2().GetBasic().IsMaxLevel(GetSoulItem2().GetLevel())) {
				if (GetSoulItem3().GetCode() != 0 && GetSoulItem3().GetBasic().IsMaxLevel(GetSoulItem3().GetLevel())) {
					return true;
				}
			}
		}
		return false;
	}

	///<summary> 소울 아이템 추가 스킬 레벨 반환 </summary>
	public int GetAddSoulItemSkillLevel() {
		if (IsMaxSoulItem()) return SoulItemInfoData.GetAllMaxAddSkillLevel();
		return 0;
	}

	///<summary>시퀀스 반환</summary>
	public byte GetSequence() {
		return _charSequence;
	}

	///<summary>월드보스 파티용 캐릭터 시퀀스 반환</summary>
	public byte GetWorldSequence() {
		return _charWorldSequence;
	}

	///<summary>그리드인덱스 반환</summary>
	public int GetGridIndex() {
		return _gridIndex;
	}

	///<summary>페이즈 카운트 반환</summary>
	public int GetPhaseCount() {
		return _phaseCount;
	}
	
	/// <summary>가면 저장 가드</summary>
	public int GetPrevCostumeCode() {
		return _prevCostumeCode;
	}

	///<summary>선메이져 후마이너</summary>
	public bool IsActionComplete() {
		return _actionComplete;
	}
	
	///<summary>합공 버블</summary>
	public int GetUnionAttackBubble() {
		return _unionAttackBubble;
	}

	///<summary>다음 턴 캐릭터 반환</summary>
	public BattleCharData GetNextTurnChar() {
		return _nextTurnChar;
	}
	
	///<summary>전턴 캐릭터</summary>
	public BattleCharData GetPrevUnionChar() {
		return _unionCharPrev;
	}
	
	///<summary>합류캐릭터리스트</summary>
	public List<BattleCharData> GetUnionCharList() {
		return _unionCharList;
	}
	
	///<summary>합류캐릭터정보</summary>
	public List<CharDeckSetBasic> GetUnionSetList() {
		return _unionSetDataList;
	}
	
	///<summary>합류없는 캐릭터정보</summary>
	public List<CharDeckSetBasic> GetNormalSetList() {
		return _normalSetDataList;
	}

	///<summary>코스튬,기본 디자인 반환</summary>
	public CharDesignBasic GetCharDesignBasic() {
		if (_costumeBasic == null) {
			return GetChar().GetCharDesignBasic(0);
		}
		return _costumeBasic.GetCharDesignBasic();
	}

	///<summary>코스튬,기본 디자인 반환</summary>
	public SkillDesignBasic GetSkillDesignBasic() {
		if (_costumeBasic == null) {
			return GetSkill().GetSkillDesignBasic(0);
		}
		return _costumeBasic.GetSkillDesignBasic();
	}

	///<summary>시퀀스 ( 정렬을 위해 )</summary>
	public byte GetSequenceSortValue(byte _maxList) {
		// Characters without table data sort after all real ones by adding _maxList; the byte add
		// can wrap if the sum passes 255.
		if (GetChar() == null) return (byte)(GetSequence() + _maxList);
		return GetSequence();
	}

	///<summary>합공 적용 데미지 반환</summary>
	public float GetCurrentUnionAttackRate () {
		if (_currentUnionSequence == 0) return 1f;
		return _unionAttackRate;
	}

	/// <summary>캐릭터 가치</summary>
	public int GetCharacterValue (bool _onlyChar) {
		if (_charBasic == null) return 0;
		int _value	= CharValueData.GetCharacterValue(_charBasic, GetLevel(), GetTotalSkillLevel());
		int _sum	= _value;
		if (_onlyChar) return _sum;
		// Each union and normal set adds value times its multiplier, each part truncated. Example:
		// value 1000, multipliers 0.1 and 0.25 give 1000 + 100 + 250 = 1350.
		for (int i = 0; i < _unionSetDataList.Count; i++) { _sum += (int)(_value * _unionSetDataList[i]._battleValueMultiply); }
		for (int i = 0; i < _normalSetDataList.Count; i++) { _sum += (int)(_value * _normalSetDataList[i]._battleValueMultiply); }
		return _sum;
	}

	/// <summary>캐릭터 비용</summary>
	public int GetCharacterCost () {
		if (_charBasic == null) return 0;
		return _charBasic._cost;
	}

	// 현재 합공 세팅파워를 반영한 수치인지 체크
	public override bool IsCurrentUnionAttack() {
		if (_currentUnionSequence == 0) return false;
		return true;
	}

	///<summary>사망 여부</summary>
	public bool IsDie() {
		if (GetChar() == null) return true;
		return GetCurrentHealth() <= 0f;
	}

	///<summary>버프 리스트</summary>
	public List<BuffParent> GetBuffList() {
		return _buffList;
	}

	///<summary>서브타입 버프가 있는가?</summary>
	public bool IsBuffSubType (int _subType) {
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			BuffParent _buff = _buffList[i];
			BuffBasic _basic = _buff.GetBuffBasic();
			if (_basic._subType == _subType) return true;
		}
		return false;
	}

	///<summary>서브타입 버프를 가져온다.</summary>
	public BuffParent GetBuffParentBySubType (int _subType) {
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			BuffParent _buff = _buffList[i];
			BuffBasic _basic = _buff.GetBuffBasic();
			if (_basic._subType == _subType) return _buff;
		}
		return null;
	}

	///<summary>오브젝트생성 후 세팅</summary>
	public void CreateObjectAfterSet () {
		if (_objectChar) {
			if (BattlePlayManager.IsDuelBattleMainMode() || BattlePlayManager.IsNewStarDuelMainMode()) {
				_objectChar.SendMessage("SetSequenceShow");
				_objectChar.SendMessage("SetSequenceScale", 1f);
				_objectChar.SendMessage("SetHealthHide");
			} else {
				_objectChar.SendMessage("SetCurrentHealth", GetCurrentHealth());
			}
			for (int i = 0; i < _buffList.Count; i++) {
				BuffParent _buff = _buffList[i];
				BuffBasic _basic = _buff.GetBuffBasic();
				_objectChar.SendMessage("StartBuffDirect", _buff);
				_objectChar.SendMessage("CreateBuffEffect", _basic);
			}
		}
	}

	/// <summary> 월드보스에 의한 추가 일괄 생성 버프 적용 </summary>
	public void CreateBatchBuffSet () {
		for (int i = 0, max = _batchCreateBuffList.Count; i < max; i++) {
			CreateBuffStruct _structInfo = _batchCreateBuffList[i];
			if (_structInfo.GetBuffBasic() == null) continue;
			BattlePlayLibrary.CreateBuffProcess(this
											  , this
											  , _batchCreateBuffList[i].GetBuffBasic()
											  , _batchCreateBuffList[i].GetBuffSubBasic()
											  , 0f
											  , false
											  , false
											  , true
											  , false);
		}
		// Batch buffs apply once and the list is cleared.
		_batchCreateBuffList.Clear();
	}

	// 재탐험 타입에 적의 잔존 체력 조사시 사망상태로 전환한다.
	public void SetGameEndRecovryCharEscape () {
		if (GetChar() == null) return;
		// Only WING type characters escape; their health drops to 0 and all buffs end.
		if (GetChar()._type != (int)CommonCharType.WING) return;
		_totalStat.SetCurrentHealth(0f);
		RemoveAllBuff();
		_objectChar.SendMessage("SetEscapeDie");
		if (_objectEventTrigger != null) _objectEventTrigger.SendMessage("SetDieCharEvent", this);
	}

	///<summary>전투</summary>
	public override void SetDamage(BattleCharData _attacker, bool _critical, bool _dodge, float _damage, float _mainDamage) {
		if (IsDie()) return;		// 사망시 딜 처리 무시
		if (_attacker == null) return;
		SkillBasic _attackerSkill = _attacker.GetSkill();
		if (_attackerSkill == null) {
			GameUtil.Log("BattleCharData : SetDamage SkillBasic null");
			return;
		}
		// Count guard is checked before any reduction so a guarded hit becomes zero; passing true
		// also consumes a charge and ends exhausted guard buffs. Buff damage passes false, so it
		// is zeroed without using a charge.
		if (ProcessCountGuard(true)) {			// 카운트 가드 발동시
			_damage = 0;						// 0처리하고 카운트가드의 데미지 무시효과 넘김
		}
		// Rounding comes before the energy guard so the shield and the health bar see the same
		// value.
		_damage = GameUtil.FloatIssueProcess(_damage);	// 소숫점 5째 이하자리 처리
		// Energy guards absorb first in list order; only what is left reaches health. The text,
		// effects and summary still show the full pre-shield _damage.
		float _dodgeDamage		= ProcessEnergyGuard(_damage);
		_totalStat.AddCurrentHealth(-_dodgeDamage);
		// Health is clamped to 0..max; negative damage (a heal sent through this path) cannot
		// overfill.
		if (_totalStat.GetCurrentHealth() < 0) {
			_totalStat.SetCurrentHealth(0);
		} else if (_totalStat.GetCurrentHealth() > GetMaxHealth()) { 
			_totalStat.SetCurrentHealth(GetMaxHealth());
		}
		if (_objectChar) {
			_objectChar.SendMessage("SetCurrentHealth", GetCurrentHealth());						// 체력 적용
			// 체력 표시 (추가스탯으로 데미지값이 늘어날 수 있으므로 체력표시에 함께 적용한다)
			BattleHudText.Instance.ShowDamageText((int)_damage);
			
			if (_dodge) _objectChar.SendMessage("SetDodge");										// 회피 애니메이션
			if (GameDamageManager.instance) GameDamageManager.instance.SetMainDamage(CharTransform.position, _damage, _critical);	// 메인 데미지 이펙트
			// In party raid mode, damage counts toward the party total only when an own-team
			// attacker hits an enemy-team target.
			if (BattlePlayManager.IsPartyRaidMode() && _attacker._teamType == BattlePlayManager.GetOwnerTeam() && _teamType == BattlePlayManager.GetEnemyTeam()) BattlePlayManager.GetPartyInvenBasic().TotalDamage += _damage;
			WorldBossManager.SetPlayPoint(Mathf.FloorToInt(_damage), _attacker, this);
			BattleModeEffectManager.instance.SetWoundedEffect(this);
			SkillDesignBasic _design = _attacker.GetSkillDesignBasic();
			_objectChar.SendMessage("SetWounded", _design._targetAnim1);							// 피격자 모션 적용
			_objectChar.SendMessage("CreateEffect", _design._targetEffect1);						// 피격자 타격 이펙트 적용
			_objectChar.SendMessage("PlaySoundEffect", _design._targetSound1);						// 피격자 사운드
			_objectChar.SendMessage("SetColor", new ColorData(_design._targetEffectColor1, _design._targetEffectColor1Sec, _design._targetEffectColor1InSec, _design._targetEffectColor1OutSec, false, false));		// 피격 색상(임시)
			if (GetCurrentHealth() <= 0) {
				// Died buffs run before revive is tried, so NORMAL_END buffs are gone while revive
				// buffs get their Died call and then their Revive chance.
				DiedAllBuff();						// 죽음전처리하는 버프를 처리한다.
				if (!ProcessRevive(_damage)) {
					_objectChar.SendMessage("SetDie");
					if (_objectEventTrigger != null) _objectEventTrigger.SendMessage("SetDieCharEvent", this);
					// 유혹 제거
					BattlePlayLibrary.RemoveInducingChaosChar(this);
				}
				// On-death buffs fire whether or not the revive succeeded.
				ProcessDiedAddBuff();
			} else {
				if (_objectEventTrigger != null) _objectEventTrigger.SendMessage("BattleModeGameEndCheck");
			}
		}
		// ==============================================================================
		// 배틀 서머리
		// ==============================================================================
		BattleSummaryManager.SetDamage(_attacker, _damage);
		BattleSummaryManager.SetDamageReceived(this, _mainDamage);
		// IsDie is read again after the revive attempt, so a revived character is not counted as
		// died or as a kill.
		if (IsDie()) {
			BattleSummaryManager.SetDied(this);
			BattleSummaryManager.SetKiller(_attacker, 1);
		}
		if (_critical) {
			BattleSummaryManager.SetCritical(_attacker, 1);
		}
		if (_dodge) {
			BattleSummaryManager.SetDodge(this, 1);
		}
	}

	///<summary>버프에 의한 데미지</summary>
	public override BuffUpdateResult SetDamageBuff(BattleCharData _attacker, int _skillType, bool _critical, bool _dodge, float _damage, float _mainDamage) {
		BuffUpdateResult _result = BuffUpdateResult.BUR_NORMAL;
		if (IsDie()) return _result;		// 사망시 딜 처리 무시
		if (_attacker == null) return _result;
		if (ProcessCountGuard(false)) {			// 카운트 가드 발동시
			_damage = 0;						// 0처리하고 카운트가드의 데미지 무시효과 넘김
		}
		_damage = GameUtil.FloatIssueProcess(_damage);	// 소숫점 5째 이하자리 처리
		float _dodgeDamage		= ProcessEnergyGuard(_damage);
		_totalStat.AddCurrentHealth(-_dodgeDamage);
		if (_totalStat.GetCurrentHealth() < 0) {
			_totalStat.SetCurrentHealth(0);
		} else if (_totalStat.GetCurrentHealth() > GetMaxHealth()) { 
			_totalStat.SetCurrentHealth(GetMaxHealth());
		}
		if (_objectChar) {
			_objectChar.SendMessage("SetCurrentHealth", GetCurrentHealth());								// 체력 적용
			// 체력 표시 (fix 버프에 의해 피가 많이 닳았을테니 체력표시에도 함께 적용한다)
			BattleHudText.Instance.ShowDamageText((int)_damage);
			if (_dodge) _objectChar.SendMessage("SetDodge");												// 회피 애니메이션
			if (GameDamageManager.instance) GameDamageManager.instance.SetSubDamage(CharTransform.position, _damage, _critical);	// 서브 데미지 이펙트
			WorldBossManager.SetPlayPoint(Mathf.FloorToInt(_damage), _attacker, this);
			if (BattlePlayManager.IsPartyRaidMode() && _attacker._teamType == BattlePlayManager.GetOwnerTeam() && _teamType == BattlePlayManager.GetEnemyTeam()) BattlePlayManager.GetPartyInvenBasic().TotalDamage += _damage;
			if (GetCurrentHealth() <= 0) {
				DiedAllBuff();						// 죽음전처리하는 버프를 처리한다.
				if (!ProcessRevive(_damage)) {
					_objectChar.SendMessage("SetDie");
					if (_objectEventTrigger != null) _objectEventTrigger.SendMessage("SetDieCharEvent", this);
					// 유혹 제거
					BattlePlayLibrary.RemoveInducingChaosChar(this);
				} else {
					// Callers of buff damage learn of a revive through the result so they can stop
					// updating this character's buffs.
					_result = BuffUpdateResult.BUR_REVIVE;
				}
				ProcessDiedAddBuff();
			} else {
				if (_objectEventTrigger != null) _objectEventTrigger.SendMessage("BattleModeGameEndCheck");
			}
		}
		// ==============================================================================
		// 배틀 서머리
		// ==============================================================================
		BattleSummaryManager.SetDamage(_attacker, _damage);
		BattleSummaryManager.SetDamageReceived(this, _mainDamage);
		if (IsDie()) {
			BattleSummaryManager.SetDied(this);
			BattleSummaryManager.SetKiller(_attacker, 1);
		}
		if (_critical) {
			BattleSummaryManager.SetCritical(_attacker, 1);
		}
		if (_dodge) {
			BattleSummaryManager.SetDodge(this, 1);
		}
		return _result;
	}

	///<summary>힐</summary>
	public override void SetHeal(BattleCharData _healer, bool _critical, float _heal) {
		if (IsDie()) return;		// 사망시 회복 무시
		// A zero heal is dropped early so no heal effect, motion or summary entry is made.
		if (_heal == 0) return;
		if (_healer == null) return;
		SkillBasic _healerSkill = _healer.GetSkill();
		if (_healerSkill == null) {
			GameUtil.Log("BattleCharData : SetHeal SkillBasic null");
			return;
		}
		_heal = GameUtil.FloatIssueProcess(_heal);	// 소숫점 5째 이하자리 처리
		_totalStat.AddCurrentHealth(_heal);
		if (_totalStat.GetCurrentHealth() < 0) {
			_totalStat.SetCurrentHealth(0);
		} else if (_totalStat.GetCurrentHealth() > GetMaxHealth()) { 
			_totalStat.SetCurrentHealth(GetMaxHealth());
		}
		if (_objectChar) {
			_objectChar.SendMessage("SetCurrentHealth", GetCurrentHealth());	// 체력 적용
			if (GameDamageManager.instance) GameDamageManager.instance.SetMainHeal(CharTransform.position, _heal, _critical);			// 메인 데미지 이펙트
			WorldBossManager.SetPlayPoint(0, _healer, this);
			SkillDesignBasic _design = _healer.GetSkillDesignBasic();
			_objectChar.SendMessage("SetWounded", _design._targetAnim1);										// 피격자 모션 적용
			_objectChar.SendMessage("CreateEffect", _design._targetEffect1);									// 피격자 타격 이펙트 적용
			_objectChar.SendMessage("PlaySoundEffect", _design._targetSound1);									// 피격자 사운드
			_objectChar.SendMessage("SetColor", new ColorData(_design._targetEffectColor1, _design._targetEffectColor1Sec, _design._targetEffectColor1InSec, _design._targetEffectColor1OutSec, false, false));		// 피격 색상(임시)
		}
		// ==============================================================================
		// 배틀 서머리
		// ==============================================================================
		BattleSummaryManager.SetRecovery(_healer, _heal);
	}

	///<summary>버프에 의한 힐</summary>
	public override void SetHealBuff(BattleCharData _healer, bool _critical, float _heal) {
		if (IsDie()) return;		// 사망시 회복 무시
		if (_heal == 0) return;
		if (_healer == null) return;
		// Buff heals skip the skill check and the hit motion and color; they only show the number
		// and record recovery.
		_heal = GameUtil.FloatIssueProcess(_heal);	// 소숫점 5째 이하자리 처리
		_totalStat.AddCurrentHealth(_heal);
		if (_totalStat.GetCurrentHealth() < 0) {
			_totalStat.SetCurrentHealth(0);
		} else if (_totalStat.GetCurrentHealth() > GetMaxHealth()) { 
			_totalStat.SetCurrentHealth(GetMaxHealth());
		}
		if (_objectChar) {
			_objectChar.SendMessage("SetCurrentHealth", GetCurrentHealth());	// 체력 적용
			if (GameDamageManager.instance) GameDamageManager.instance.SetMainHeal(CharTransform.position, _heal, _critical);			// 메인 데미지 이펙트
			WorldBossManager.SetPlayPoint(0, _healer, this);
		}
		// ==============================================================================
		// 배틀 서머리
		// ==============================================================================
		BattleSummaryManager.SetRecovery(_healer, _heal);
	}

	///<summary> 출력이펙트 중복이 있는지 체크 </summary>
	public bool IsBuffEndEffectClear (BuffParent _endBuff) {
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			if (_endBuff == _buffList[i]) continue;						// 내꺼는 체크 스킵
			if (_endBuff.GetBuffBasic() == null) continue;
			if (_buffList[i].GetBuffBasic() == null) continue;
			if (_endBuff.GetBuffBasic()._buffEffect == _buffList[i].GetBuffBasic()._buffEffect) return false;	// 같은 이펙트가 있어서 출력 중지
		}
		return true;
	}

	/// <summary> 특정 이펙트 발동 체크 </summary>
	public bool IsBuffEffectByString (string _effectName) {
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			if (_buffList[i].GetBuffBasic() == null) continue;
			if (_effectName == _buffList[i].GetBuffBasic()._buffEffect) return true;					// 같은 이펙트가 있으면 true
		}
		return false;
	}

	///<summary>버프에 캐릭터 애니메이션을 살아있는 버프에 의해 정지되는 타입의 버프가 있는 경우</summary>
	public bool IsBuffBoneAnimPause (BuffParent _endBuff) {
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			if (_endBuff == _buffList[i]) continue;						// 내꺼는 체크 스킵
			BuffParent _buff = _buffList[i];
			BuffBasic _basic = _buff.GetBuffBasic();
			if (_basic._boneAnimType == (int)BuffCharBoneAnimType.PAUSE) return true;
		}
		return false;
	}

	///<summary>모든버프 턴 초기화( 강제적으로 턴을 늘리기 테스팅 )</summary>
	public void InitAllBuffTurn (int _buffType, bool _dodge) {
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			_buffList[i].InitTurnCount(_buffType, _dodge);
		}
	}

	// 사망시 처리하는 버프
	public void DiedAllBuff () {
		int _count = _buffList.Count;
		// The list shrinks while iterating, so the index only advances on buffs that stay.
		// NORMAL_END buffs end and leave the list; every other buff gets Died and stays so it can
		// act on death (for example a revive buff).
		for (int i = 0; i < _buffList.Count;) {
			if (_buffList[i].GetBuffBasic()._diedActionType == (int)BuffDiedActionType.NORMAL_END) {
				_buffList[i].End(true, false, true, false);
				_buffList.Remove(_buffList[i]);
			} else {
				_buffList[i].Died();
				i++;
			}
		}
	}

	///<summary>버프 제거</summary>
	public void RemoveAllBuff() {
		for (int i = 0; i < _buffList.Count; i++) {
			_buffList[i].End(true, false, true, false);
		}
		_buffList.Clear();
	}

	///<summary>이미 걸려있는 버프 제거</summary>
	public bool RemoveAlreadyBuff (BuffParent _buff) {
		// Buffs with REMOVE_OVERLAP never replace an existing copy; otherwise any buff with the
		// same creator and the same BuffBasic is ended and removed, so the new one replaces it
		// instead of stacking.
		if (_buff.GetBuffBasic()._overLap == (int)BuffOverLapType.REMOVE_OVERLAP) return false;
		bool _isRemoved = false;
		for (int i = 0; i < _buffList.Count;) {
			BuffParent _alreadyBuff = _buffList[i];
			// Matching is by reference for both creator and table row, so the same buff from two
			// different creators stacks.
			if (_alreadyBuff.GetBuffCreator() == _buff.GetBuffCreator() && _alreadyBuff.GetBuffBasic() == _buff.GetBuffBasic()) {
				_alreadyBuff.End(IsBuffEndEffectClear(_alreadyBuff), IsBuffBoneAnimPause(_alreadyBuff), false, true);
				// End can remove entries from the list, so the index is checked again before
				// Remove.
				if (i >= _buffList.Count) break;
				_isRemoved = true;
				_buffList.Remove(_alreadyBuff);
			} else {
				i++;
			}
		}
		return _isRemoved;
	}
	
	// 버프 리스트에 버프 추가
	public override void AddBuff(BuffParent _buff) {
		// 이미 걸려있는 버프 제거
		bool _removeAlready = RemoveAlreadyBuff(_buff);
		_buff.SetRemoveAlready(_removeAlready);
		_buffList.Add(_buff);
		// The buff is kept in the list even on a dead character, but no visuals are started for
		// it.
		if (IsDie()) return;
		if (_objectChar) {
			// Enemy world boss buffs are recorded but never shown.
			if (BattlePlayManager.IsWorldBossUIBan(_teamType)) return;	// 월드보스 적군일 경우 버프 표시 하지 않는다.
			_objectChar.SendMessage("StartBuff", _buff);
			_objectChar.SendMessage("CreateBuffEffect", _buff.GetBuffBasic());
			_objectChar.SendMessage("PlaySoundEffect", _buff.GetBuffBasic()._buffSound);
			// Passing null checks every buff, so idle bones pause if any active buff has the PAUSE
			// bone animation type.
			_objectChar.SendMessage("CheckIdleBonePause", IsBuffBoneAnimPause(null));
		}
	}

	///<summary>시퀀스 설정</summary>
	public void SetSequence(byte _seq) {
		_charSequence = _seq;
	}

	///<summary>월드보스파티용 캐릭터 시퀀스 설정</summary>
	public void SetWorldSequence(byte _seq) {
		_charWorldSequence = _seq;
	}

	///<summary>콜 그룹내 iD 설정</summary>
	public void SetGridIndex(int _grid) {
		_gridIndex = _grid;
	}

	///<summary>페이즈 카운트 설정</summary>
	public void SetPhaseCount(int _count) {
		_phaseCount = _count;
	}

	///<summary>선메이져 후마이너</summary>
	public void SetActionComplete(bool _complete) {
		_actionComplete = _complete;
	}

	///<summary>다음 턴 캐릭터 설정</summary>
	public void SetNextTurnChar(BattleCharData _next) {
		_nextTurnChar = _next;
	}
	
	///<summary>전턴 캐릭터</summary>
	public void SetPrevUnionChar(BattleCharData _prev) {
		_unionCharPrev = _prev;
	}
	
	///<summary>합공 배율</summary>
	public void SetUnionAttackRate(float _rate) {
		_unionAttackRate = _rate;
	}
	
	///<summary>합공 진행중인 순위/rmqnf 1이상일때 스킬 연출 발동 합류 0은 그냥 자신스킬 : 현재 합류 순위에 따라 합류 캐릭터 스텟 변경</summary>
	public void SetCurrentUnionSequence(int _seq) {
		_currentUnionSequence = _seq;
	}
	
	///<summary>합공 버블</summary>
	public void SetUnionAttackBubble(int _bubble) {
		_unionAttackBubble = _bubble;
	}

	///<summary>캐릭터 오브젝트 설정</summary>
	public void SetCharObject(GameObject _go) {
		_objectChar = _go;
		_transformChar = _go.transform;
	}
	
	///<summary>캐릭터 아이콘 오브젝트 설정</summary>
	public void SetCharIconObject(GameObject _go) {
		// The previous icon is hidden before switching, so only one icon per character stays
		// active.
		if (_objectCharIcon != null && _objectCharIcon.activeInHierarchy) _objectCharIcon.SetActive(false);
		_objectCharIcon = _go;
		_transformCharIcon = _go.transform;
		_objectCharIcon.SetActive(true);
		_objectCharIcon.SendMessage("SetBattleCharData", this);
	}
	
	///<summary>공격체 오브젝트</summary>
	public void SetProjectilesObject(GameObject _go) {
		_objectProjectiles = _go;
	}
	
	///<summary>이벤트트리거 오브젝트</summary>
	public void SetEventTriggerObject(GameObject _go) {
		_objectEventTrigger = _go;
	}

	///<summary>변경전의상코드 설정</summary>
	public void SetPrevCostumeCode(int _code) {
		_prevCostumeCode = _code;
		// 변경전 의상 코드 설정시에 쿨타임이라면 쿨타임 다시 출력
		if (_coolTimeCount > 0 && _objectChar) _objectChar.SendMessage("SetCoolTimeEffect", _prevCostumeCode == -1);
	}

	// 버프 업데이트
	public override void UpdateBuff(int _turnType) {
		if (IsDie()) return;
		int _listCount = _buffList.Count;
		for (int i = 0; i < _buffList.Count; i++) {
			BuffParent _buff = _buffList[i];
			BuffUpdateResult _result = _buff.Update(_turnType);
			// A revive result stops all further buff updates for this turn; the revive has already
			// changed health and the remaining buffs are left for the next update.
			if (_result == BuffUpdateResult.BUR_REVIVE) return;
			if (_buffList.Count != _listCount) {
				_listCount = _buffList.Count;
				// A buff's Update can end or remove buffs, including others in this list; when the
				// count changes the index is found again by reference so the loop resumes after
				// the buff just updated rather than skipping or repeating one.
				i = _buffList.FindIndex(delegate(BuffParent obj) { return obj == _buff; });
				if (i == -1) {
					GameUtil.LogWarning("BattleCharData UpdateBuff - Not Found Index BuffCode : " + _buff.GetBuffBasic()._code);
					break;
				}
			}
			// Death can come from a damage-over-time buff mid-loop; once dead the rest of the list
			// is not updated and no end processing runs.
			if (IsDie()) return;
		}
		// ============================================================================================
		// End처리
		// ============================================================================================
		for (int i = 0; i < _buffList.Count;) {
			if (_buffList[i].IsEndBuff()) {
				_buffList[i].End(IsBuffEndEffectClear(_buffList[i]), IsBuffBoneAnimPause(_buffList[i]), false, false);
				// End may itself remove entries from the list, so the index is rechecked before
				// Remove to avoid reading past the end.
				if (i >= _buffList.Count) break;
				_buffList.Remove(_buffList[i]);
				if (IsDie()) break;
			} else {
				i++;
			}
		}
	}

	// 조건 가시 ( 반사 )
	public override void ProcessThorns (BattleCharData _attacker, float _damage) {
		if (IsDie()) return;
		if (_attacker == null) return;
		BattleCharData _attackerData = _attacker;
		if (_attackerData.IsDie()) return;
		for (int i = 0; i < _buffList.Count; i++) {
			BuffBasic _buffBasic = _buffList[i].GetBuffBasic();
			if (_buffBasic._subType != (int)BuffSubType.THORNS) continue;
			Thorns _thorns = (Thorns)_buffList[i];
			_thorns.ProcessThorns(_attackerData, _damage);
		}
	}

	///<summary>버프 제거</summary>
	public override void BuffCancel(int _cancelType, int _cancelCode, List<BuffBasic> _returnList, int _copyActionType = 0) {
		if (IsDie()) return;
		// Cancelling works on a snapshot because ending a buff can alter _buffList while it is
		// being walked.
		CopyDummyBuffList();
		for (int i = 0, max = _dummyBuffList.Count; i < max; i++) {
			bool _cancel = false;
			BuffBasic _basic = _dummyBuffList[i].GetBuffBasic();
			bool _baseCheck = false;
			// Group code 0 or 1000, use type 1, and the buff and debuff copy buffs are never
			// cancelled here.
			if (_basic._groupCode == 0 || _basic._useType == 1 || _basic._groupCode == 1000 || _basic._subType == (int)BuffSubType.BUFF_COPY || _basic._subType == (int)BuffSubType.DEBUFF_COPY) {
				// 버프 그룹 코드가 0이거나 1000인 애는 대상에서 제외
				// 스킬제거로 재생성된 버프는 대상에서 제외
				// 버프/디버프 복제 버프는 대상에서 제외
				_baseCheck = true;
			}
			if (!_baseCheck) {
				if (_cancelType == (int)SkillSubCode.REMOVE_BUFF) {
					if (_basic._type == (int)BuffType.BUFF) {	// 버프
						// A cancel code of 1000 matches every group of the right type.
						if (_cancelCode == _basic._groupCode || _cancelCode == 1000) {
							_cancel = true;
						}
					}
				} else if (_cancelType == (int)SkillSubCode.REMOVE_DEBUFF) {
					if (_basic._type == (int)BuffType.DEBUFF) {	// 디버프
						if (_cancelCode == _basic._groupCode || _cancelCode == 1000) {
							_cancel = true;
						}
					}
				}
			}
			if (_cancel) {				// 버프 및 디버프를 제거한다.
				bool _ignore = _basic.IsCopyIgnore(_copyActionType);
				if (!_ignore && _returnList != null) _returnList.Add(_dummyBuffList[i].GetBuffBasic());	// 버프해제 갯수 반환
				// _copyIgnore가 true인 버프는 가면변경,스킬봉인에서 사용된다.
				if (_returnList == null || !_ignore) {
					_dummyBuffList[i].End(IsBuffEndEffectClear(_dummyBuffList[i]), IsBuffBoneAnimPause(_dummyBuffList[i]), false, true);
					_buffList.Remove(_dummyBuffList[i]);
				}
			}
		}
	}

    ///<summary>버프 복제</summary>
	public override void BuffCopy (int _buffType, List<BuffBasic> _returnList, int _copyActionType) {
		if (IsDie()) return;
		if (_returnList == null) return;
		for (int i = 0; i < _buffList.Count; i++) {
			BuffBasic _buffBasic = _buffList[i].GetBuffBasic();
			if (_buffBasic == null) continue;
			if (_buffBasic._useType == 1) continue;
			if (_buffBasic._subType == (int)BuffSubType.DEBUFF_COPY) continue;
			if (_buffBasic.IsCopyIgnore(_copyActionType)) continue;
			if (_buffBasic._type == _buffType) _returnList.Add(_buffList[i].GetBuffBasic());
		}
	}
	
	///<summary>시전자 버프 해제</summary>
	public override void CreatorUseTypeCancel (BattleCharData _creator, int _useType) {
		if (IsDie()) return;
		int _count = _buffList.Count;
		for (int i = 0; i < _buffList.Count;) {
			// Only buffs made by this creator with this use type end; the index advances only when
			// nothing was removed.
			if (_creator == _buffList[i].GetBuffCreator() && _buffList[i].GetBuffBasic() != null && _buffList[i].GetBuffBasic()._useType == _useType) {
				_buffList[i].End(IsBuffEndEffectClear(_buffList[i]), IsBuffBoneAnimPause(_buffList[i]), false, true);
				if (i >= _buffList.Count) break;
				_buffList.Remove(_buffList[i]);
			} else {
				i++;
			}
			_count--;
		}
	}

	/// <summary>폭발버프 갯수 체크</summary>
	public int GetExplosionBuffCount (int _buffType, int _explosionCode) {
		if (IsDie()) return 0;
		int _returnCount = 0;
		for (int i = 0; i < _buffList.Count; i++) {
			BuffBasic _buffBasic = _buffList[i].GetBuffBasic();
			if (_buffBasic == null) continue;
			if (_buffBasic._type != _buffType) continue;
			if (_buffBasic._explosionCode == 0) continue;
			// An explosion code of 1000 counts every buff of the type that has any explosion code;
			// buffs with explosion code 0 never count.
			if (_explosionCode == 1000 || _explosionCode == _buffBasic._explosionCode) _returnCount++;
		}
		return _returnCount;
	}

	///<summary>버프무시체크</summary>
	public override bool IsBuffIgnoreCheck (int _addSubType, int _checkSubType, int _groupCode) {
		if (IsDie()) return false;
		// 그룹코드가 0이면 패스
		if (_groupCode == 0) return false;
		// 스킬 제거에 의한 효과면 모든 버프 제거세는 패스 스킬제거로 제거된 타입이면 패스
		if (_addSubType == (int)BuffSubType.BUFF_COPY || _addSubType == (int)BuffSubType.DEBUFF_COPY) return false;
		// 버프를 제거할 대상의 subType의 버프가 있고 GroupCode가 일치하면 제거 세팅
		bool _isIgnore = false;
		for (int j = 0; j < _buffList.Count; j++) {
			BuffBasic _buffBasic = _buffList[j].GetBuffBasic();
			if (_buffBasic._subType == _checkSubType) {
				// A buff whose group code is 1000 blocks every group of the checked sub type.
				if (_groupCode == _buffBasic._groupCode || _buffBasic._groupCode == 1000) {
					return true;		// 특정 코드에대한 예외
				}
			}
		}
		return _isIgnore;
	}

	/// <summary> 해당 코드에 의한 버프 이팩트가 다수 발동인지 체크</summary>
	public bool IsLiveNormalBuffEffectByCode (int _code) {
		if (IsDie()) return false;
		for (int i = 0, max = _normalSetDataList.Count; i < max; i++) {
			if (_normalSetDataList[i]._code == _code) return true;
		}
		return false;
	}

	///<summary>코스튬 변경 효과</summary>
	public void SetCostume (int _costumeCode) {
		if (_objectChar != null && GetChar() != null) {
			// 메세지 발송하여 준비 처리
			_objectChar.SendMessage("OnChangeCostumePrepareProcess");
			// 바뀔 의상 정보 셋팅
			_costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_costumeCode);
			// 바뀐 의상으로 능력치 전체 갱신
			_objectChar.SendMessage("OnChangeCostume", this);
		}
	}

	/// <summary>버프의 의상코드 반환</summary>
	public int GetBuffCostumeCode(int _buffCode) {
		int _returnCode = -1;
		// Walking from the end means the buff nearest the start of the list decides the result.
		// The creator's costume code plus 10000 is used when that costume exists, else the buff's
		// own costume code; -1 means no costume buff other than _buffCode.
		for (int i = _buffList.Count - 1; i >= 0; i--) {
			if (_buffList[i].GetBuffBasic()._costumeCode == 0) continue;
			if (_buffList[i].GetBuffBasic()._code == _buffCode) continue;
			_returnCode = _buffList[i].GetBuffCreator().GetCostumeCode() + 10000;
			CostumeBasic _costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_returnCode);
			if (_costumeBasic == null) _returnCode = _buffList[i].GetBuffBasic()._costumeCode;
		}
		return _returnCode;
	}

	// 다른 캐릭터 사망시 처리하는 버프
	public void ProcessOtherDiedAddBuff (BattleCharData _dieCharData) {
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			_buffList[i].OtherDiedAddBuff(_dieCharData.GetTeam());
		}
	}

	///<summary>버프 부활</summary>
	public bool ProcessRevive (float _damage) {
		// After the revival clean-up has started for this turn, no second revive is allowed, so a
		// character revived this turn cannot revive again from a later hit.
		if (_currentTurnRevivalState == BattleCharDataRevivalState.BCDTRS_BUFF_REMOVE) return false;
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			// 버프 리스트 순서에 따라 가장 처음 부활 버프만 발동 된다.
			if (_buffList[i].Revive(_damage)) {
				if (_objectEventTrigger != null) _objectEventTrigger.SendMessage("AddRevivalChar", this);
				if (_objectChar) _objectChar.SendMessage("SetCurrentHealth", GetCurrentHealth());
				return true;
			}
		}
		return false;
	}

	///<summary>카운트 가드 체크</summary>
	public bool ProcessCountGuard (bool _isDecreaseCount) {
		bool _ret = false;
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			if (_buffList[i].ProcessCountGuard(_isDecreaseCount)) _ret = true;
		}
		if (_isDecreaseCount) {
			if (_ret) {
				for (int i = 0; i < _buffList.Count;) {
					if (_buffList[i].IsEndBuff()) {
						_buffList[i].End(IsBuffEndEffectClear(_buffList[i]), IsBuffBoneAnimPause(_buffList[i]), false, false);
						if (i >= _buffList.Count) break;
						_buffList.Remove(_buffList[i]);
						if (IsDie()) break;
					} else {
						i++;
					}
				}
				if (_objectChar) _objectChar.SendMessage("Set");
			}
		}
		return _ret;
	}

	///<summary>피격 시 버프 적용</summary>
	public void ProcessNormalAttackAddBuff () {
		int _listCount = _normalAttackAddBuffList.Count;
		// Same retry-on-change walk as the died list: an entry that removes itself leaves its
		// successor at index i.
		for (int i = 0; i < _normalAttackAddBuffList.Count;) {
			_normalAttackAddBuffList[i].NormalAttackAddBuff();
			if (_normalAttackAddBuffList.Count != _listCount) {
				_listCount = _normalAttackAddBuffList.Count;
				continue;
			} else {
				i++;
			}
		}
	}
	
	public void AddNormalAttackAddBuff (BuffParent _buffParent) {
		if (_normalAttackAddBuffList.Contains(_buffParent)) return;
		_normalAttackAddBuffList.Add(_buffParent);
	}
	
	public void RemoveNormalAttackAddBuff (BuffParent _buffParent) {
		if (_normalAttackAddBuffList.Contains(_buffParent)) {
			_normalAttackAddBuffList.Remove(_buffParent);
		}
	}
	
	///<summary>타격 시 버프 적용</summary>
	public void ProcessWoundedAddBuff () {
		int _listCount = _woundedAddBuffList.Count;
		// Same retry-on-change walk: an entry that removes itself leaves its successor at index i.
		for (int i = 0; i < _woundedAddBuffList.Count;) {
			_woundedAddBuffList[i].WoundedAddBuff();
			if (_woundedAddBuffList.Count != _listCount) {
				_listCount = _woundedAddBuffList.Count;
				continue;
			} else {
				i++;
			}
		}
	}
	
	public void AddWoundedAddBuff (BuffParent _buffParent) {
		if (_woundedAddBuffList.Contains(_buffParent)) return;
		_woundedAddBuffList.Add(_buffParent);
	}
	
	public void RemoveWoundedAddBuff (BuffParent _buffParent) {
		if (_woundedAddBuffList.Contains(_buffParent)) {
			_woundedAddBuffList.Remove(_buffParent);
		}
	}
	
	///<summary>사망 시 버프 적용</summary>
	public void ProcessDiedAddBuff () {
		// Guard flag so the on-death buffs fire once per death even if both a direct hit and a
		// buff damage path reach zero health; it is reset in Initialize and SetBattleChar.
		if (_isProcessDiedAdd) return;
		_isProcessDiedAdd = true;
		int _listCount = _diedAddBuffList.Count;
		// The list can change while a died buff runs; when the count changes the same index is
		// retried instead of advancing, because the next entry may have shifted into it.
		for (int i = 0; i < _diedAddBuffList.Count;) {
			_diedAddBuffList[i].DiedAddBuff();
			if (_diedAddBuffList.Count != _listCount) {
				_listCount = _diedAddBuffList.Count;
				continue;
			} else {
				i++;
			}
		}
	}
	
	public void AddDiedAddBuff (BuffParent _buffParent) {
		if (_diedAddBuffList.Contains(_buffParent)) return;
		_diedAddBuffList.Add(_buffParent);
	}
	
	public void RemoveDiedAddBuff (BuffParent _buffParent) {
		if (_diedAddBuffList.Contains(_buffParent)) {
			_diedAddBuffList.Remove(_buffParent);
		}
	}

	///<summary>부활시 제거할 버프들을 세팅한다. </summary>
	public void SetRevivalRemoveBuffList() {
		_revivalRemoveBuffList.Clear();
		_revivalRemoveCreateBuffStructList.Clear();
		// 버프 추가
		for (int i = 0, max = _buffList.Count; i < max; i++) {
			// Game over buffs are kept through a revival; every other buff present now is ended
			// when the revival finishes.
			if (CharBalanceData.IsGameOverBuff(_buffList[i].GetBuffBasic()._code)) continue;
			_revivalRemoveBuffList.Add(_buffList[i]);
		}
		// CreateBuff 추가
		for (int i = 0, max = _beforeAttackCreateBuffList.Count; i < max; i++) {
			_revivalRemoveCreateBuffStructList.Add(_beforeAttackCreateBuffList[i]);
		}
		for (int i = 0, max = _attackCreateBuffList.Count; i < max; i++) {
			_revivalRemoveCreateBuffStructList.Add(_attackCreateBuffList[i]);
		}
		for (int i = 0, max = _beforeWoundedCreateBuffList.Count; i < max; i++) {
			_revivalRemoveCreateBuffStructList.Add(_beforeWoundedCreateBuffList[i]);
		}
		for (int i = 0, max = _afterWoundedCreateBuffList.Count; i < max; i++) {
			_revivalRemoveCreateBuffStructList.Add(_afterWoundedCreateBuffList[i]);
		}
	}

	///<summary>부활 후처리</summary>
	public void PostProcessRevival () {
		// 부활 케이스가 아니면 패스 턴 종류시에 부활도 버프 제거가된다.
		if (_currentTurnRevivalState != BattleCharDataRevivalState.BCDTRS_REVIVAL) return;

		// 버프 제거가 끝나면(턴 teamDataSelf의 부활효과가 끝나면) 시작전에 추가된 버프들은 끝나고 제거된다.(버프 스킬로 부활했을 경우(?))
		_currentTurnRevivalState = BattleCharDataRevivalState.BCDTRS_BUFF_REMOVE;
		// Only buffs still held are ended, since some may already have expired; stopping if the
		// character dies during clean-up.
		for (int i = 0, max = _revivalRemoveBuffList.Count; i < max; i++) {
			if (_buffList.Contains(_revivalRemoveBuffList[i])) {
				_revivalRemoveBuffList[i].End(true, false, false, true);
				_buffList.Remove(_revivalRemoveBuffList[i]);
				if (IsDie()) return;
			}
		}

		// CreateBuff 처리
		for (int i = 0, max = _revivalRemoveCreateBuffStructList.Count; i < max; i++) {
			int _buffType = _revivalRemoveCreateBuffStructList[i]._type;
			int _buffBasicCode = _revivalRemoveCreateBuffStructList[i].GetBuffBasicCode();
			int _buffSubBasicCode = _revivalRemoveCreateBuffStructList[i].GetBuffSubBasicCode();
			// Each stored create-buff entry is removed from the first list that holds it, in the
			// order the lists were copied.
			if (RemoveBeforeAttackCreateBuffList(_buffType, _buffBasicCode, _buffSubBasicCode)) continue;
			if (RemoveAttackCreateBuffList(_buffType, _buffBasicCode, _buffSubBasicCode)) continue;
			if (RemoveBeforeWoundedCreateBuffList(_buffType, _buffBasicCode, _buffSubBasicCode)) continue;
			if (RemoveAfterWoundedCreateBuffList(_buffType, _buffBasicCode, _buffSubBasicCode)) continue;
		}

		// 보호막 부활 버프의 초기화
		if (_charBasic != null) CreateBuffList(_charBasic._type, true);
	}

	/// <summary>임시 버프 리스트 복사</summary>
	private void CopyDummyBuffList () {
		_dummyBuffList.Clear();
		for (int i = 0, max = _buffList.Count; i < max; i++) { _dummyBuffList.Add(_buffList[i]); }
	}

	/// <summary>에너지 가드 추가 검색</summary>
	public void AddEnergyGuard (EnergyGuard _buff) {
		if (_energyGuardBuffList.Contains(_buff)) return;
		_energyGuardBuffList.Add(_buff);
	}

	/// <summary>에너지 가드 제거</summary>
	public void RemoveEnergyGuard (EnergyGuard _buff) {
		if (_energyGuardBuffList.Contains(_buff)) _energyGuardBuffList.Remove(_buff);
	}

	/// <summary>에너지 가드 처리</summary>
	private float ProcessEnergyGuard (float _damage) {
		if (_energyGuardBuffList.Count == 0) return _damage;
		int i, max;
		for (i = 0, max = _energyGuardBuffList.Count; i < max; i++) {
			_damage = _energyGuardBuffList[i].ProcessEnergyGuard(_damage);
			// Once the damage is fully absorbed the remaining guards are left untouched.
			if (_damage <= 0f) break;
		}
		for (i = 0, max = _energyGuardBuffList.Count; i < max;) {
			// Exhausted guards leave both lists; the index does not advance after a removal
			// because the next guard shifts into slot i. It is removed from _buffList before End
			// is called.
			if (_energyGuardBuffList[i].IsEndBuff()) {
				_buffList.Remove(_energyGuardBuffList[i]);
				_energyGuardBuffList[i].End(IsBuffEndEffectClear(_energyGuardBuffList[i]), IsBuffBoneAnimPause(_energyGuardBuffList[i]), false, false);
				// End may change the guard list, so the index is checked against the current count
				// before the next pass.
				if (i >= _energyGuardBuffList.Count) break;
			} else {
				i++;
			}
		}
		if (_objectChar) _objectChar.SendMessage("Set");
		return _damage;
	}

	/// <summary>최대 에너지량 반환</summary>
	public float GetMaxEnergy () {
		if (_energyGuardBuffList.Count == 0) return 0f;
		// Only the first guard in the list is reported as the energy shown for the character.
		return _energyGuardBuffList[0].GetMaxEnergy();
	}

	/// <summary>현재 에너지량 반환</summary>
	public float GetCurrentEnergy () {
		if (_energyGuardBuffList.Count == 0) return 0f;
		return _energyGuardBuffList[0].GetCurrentEnergy();
	}
}
