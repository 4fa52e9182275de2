using UnityEngine;
using System.Collections.Generic;

public enum BuffValueStatType
{
	BVST_NONE								= 0,
	BVST_DAMAGE_VALUE						= 1,	// 상태이상공식
	BVST_SUPPORT_VALUE						= 2,	// 서포트공식
	BVST_CURRENT_HEALTH						= 3,	// 현재체력
	BVST_MAX_HEALTH							= 4,	// 최대체력
	BVST_DODGE_VALUE						= 5,	// 회피율
	BVST_HEALTH_REDUCTION					= 6,	// 감소된 체력(최대체력 - 현재채력)
	BVST_DAMAGE_DAMAGEREDUCE_RATE			= 7,	// 데미지 감뎀
	BVST_DAMAGE_CRITICAL_RATE				= 8,	// 데미지 크리
	BVST_HEALTH_REMAIN						= 9,	// 잔여체력 급감
	BVST_REMAIN_HELATH_RATE					= 10,	// 체력 비례
	BVST_DAMAGE_HELATH_RATE					= 11,	// 체력 반비례
	BVST_DEFENCE							= 12,	// 방어력
	BVST_DAMAGE_RECEIVED					= 13,	// 받은 데미지
	BVST_CRITICAL_RATE						= 14,	// 치명타 유발 율
	BVST_CRITICAL_DAMAGE					= 15,	// 치명타 효율
	BVST_MAX_HEALTH_SUPPORT_VALUE			= 16,	// 최대체력 * 서포트 수치
}

/// <summary>
/// Base for all status effects: duration counting, start and end hooks, flag upkeep, costume swaps
/// and magic value scaling.
/// </summary>
public class BuffParent
{
	protected BuffBasic _basic = null;					// 버프
	protected BattleCharData _owner = null;				// 소유자
	protected BattleCharData _creator = null;			// 시전자
	protected float _damageValue = 0f;					// 데미지 수치
	protected bool _dodgeValue = false;					// 회피여부
	protected bool _criticalValue = false;				// 치명타여부

	protected int _currentTurn = 0;						// 현재 턴횟수

	/// <summary>
	/// Set by SetRemoveAlready; AddedBuff passes it on as 0 or 1.
	/// </summary>
	protected bool _isRemoveAlready = false;			// 2번 디태치여부

	#region Constructor
	public BuffParent( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri )
	{
		_basic = _b;
		_owner = _o;
		_creator = _c;
		_damageValue = _dv;
		_dodgeValue = _dg;
		_criticalValue = _cri;

		// Only a debuff landing on a dodge starts part-way through its duration.
		if( _dodgeValue == false || _basic._type == (int)BuffType.BT_BUFF )
		{	// 회피중이 아니거나 아군 버프일 경우
			_currentTurn = 0;	// 지속시간 0
		}
		else
		{	// 회피중이고 적군 디버프일 경우
			// Start count is duration minus its truncated reduced share, e.g. 5 turns and 0.4
			// efficiency give 5 - 2 = 3, leaving 2 turns.
			_currentTurn = _basic._turn - (int)( _basic._turn * CharBalanceData.GetDodgeReduceEfficiency() );	// 지속턴 감소
		}
	}
	#endregion

	// 시작
	public virtual void Start()
	{
		if( _owner.IsDie() == true )
		{	// 죽었을 경우
			return;
		}

		// Instant effects run once here and are never added to the owner's list.
		if( _basic._turn == 0 )
		{	// 즉발일경우
			// 업데이트
			Update( _basic._turnType );

			// 이팩트 생성
			if( _owner.GetCharObject() != null )
			{
				_owner.GetCharObject().SendMessage( "CreateBuffEffect", _basic );
			}
		}
		else
		{	// 지속일 경우
			_owner.AddBuff( this );
			// These flags are set only for lasting effects; End clears them under the same rule.
			SetProtectIgnore( true );
			SetInducingChaos( true );
			SetDamageReduceIgnore( true );

			// 버프 생성수 처리
			if( _basic._type == (int)BuffType.BT_BUFF )
			{
				BattleSummaryManager.SetBuff( _creator, 1U );
			}
			else
			{
				BattleSummaryManager.SetDeBuff( _creator, 1U );
			}
		}

		// 코스튬 변경
		StartCostume();
	}

	// 업데이트
	public virtual BuffUpdateResult Update( int _turnType )
	{
		if( _turnType == _basic._turnType )
		{	// 같을 경우
			++_currentTurn;
			
			GameObject charObject = _owner.GetCharObject();
			if( charObject != null )
			{
				charObject.SendMessage( "Set" );
			}
		}

		return BuffUpdateResult.BUR_NORMAL;
	}

	// 종료
	public virtual void End( bool _effectClear, bool _boneAnimPause, bool _removeAll, bool _cancelBuff )
	{
		// Instant effects never registered anything, so there is nothing to undo.
		if( _basic._turn <= 0 )
		{	// 즉발인 경우 -> 무시
			return;
		}

		SetProtectIgnore( false );
		SetInducingChaos( false );
		SetDamageReduceIgnore( false );

		GameObject charObject = _owner.GetCharObject();
		if( charObject != null )
		{
			// UI messages are skipped while the team's UI is blocked, but the costume is still
			// restored.
			if( BattlePlayManager.IsWorldBossUIBan( _owner.GetTeam() ) == false )
			{
				charObject.SendMessage( "EndBuff", this );
				if( _effectClear == true )
				{	// 이팩트 제거
					charObject.SendMessage( "DestroyBuffEffect", _basic._buffEffect );
				}
				charObject.SendMessage( "CheckIdleBonePause", _boneAnimPause );
			}
			EndCostume();
		}

		// No cancel or end effect when everything is removed at once or the owner is dead.
		if( _removeAll == false && _owner.IsDie() == false )
		{	// removeAll 일 때는 캔슬시키지 않는다.
			// 종료 버프 생성(캔슬 버프)
			if( _cancelBuff == true )
			{
				if( _basic._cancelBuffCode1 > 0 )
				{	// 캔슬 버프 처리
					BattlePlayLibrary.CreateBuffProcess( _creator, _owner, BuffInfoData.GetBuffBasicByCode( _basic._cancelBuffCode1 ), null, 0f, false, false, true, false ); 
				}
			}
			else
			{
				if( _basic._endBuffCode1 > 0 )
				{	// 버프 처리
					BattlePlayLibrary.CreateBuffProcess( _creator, _owner, BuffInfoData.GetBuffBasicByCode( _basic._endBuffCode1 ), null, 0f, false, false, true, false );
				}
			}
		}
	}

	// 죽었을 경우
	public virtual void Died()
	{
		GameObject charObject = _owner.GetCharObject();
		if( charObject != null )
		{
			EndCostume( true );
		}
	}

	// 부활일 경우
	public virtual bool Revive( float _damage )
	{
		return false;
	}

	// 가드 카운트 처리
	public virtual bool ProcessCountGuard( bool _isDecreaseCount )
	{
		return false;
	}

	// 이 캐릭터가 죽었을 경우 추가 버프 처리
	public virtual void DiedAddBuff()
	{
	}

	// 이 캐릭터가 상처를 입을 경우 추가 버프 처리
	public virtual void WoundedAddBuff()
	{
	}

	// 이 캐릭터가 기본공격을 했을 경우 추가 버프 처리
	public virtual void NormalAttackAddBuff()
	{
	}

	// 다른캐릭터가 죽었을 경우 추가 버프 처리
	public virtual void OtherDiedAddBuff( TeamType _teamType )
	{
	}

	// 남은 마법진 스택 수
	public virtual int GetRemainMagicValue()
	{
		return 0;
	}

	#region Util Function
	// 종료 여부 확인
	public virtual bool IsEndBuff()
	{
		// Infinite effects never end by turn count.
		if( _basic.IsInfinityTurn() == true )
		{	// 무한 턴일 경우
			return false;
		}

		if( _currentTurn >= _basic._turn )
		{	// 현재 턴이 같거나 클 경우
			return true;
		}

		return false;
	}

	// 남은 턴 횟수 가져오기
	public int GetRemainTurnCount()
	{
		if( _basic.IsInfinityTurn() == true )
		{	// 무한 턴일 경우
			return 1000;
		}
		
		return Mathf.Max( 0, _basic._turn - _currentTurn );
	}

	/// <summary>
	/// Only effects of the given type reset, and those flagged to ignore resets keep their count.
	/// </summary>
	public void InitTurnCount(int _buffType, bool _dg )
	{
		if( _basic == null )
			return;
		if( _basic._type != _buffType )
			return;
		if( _basic.IsInitTurnIgnore() == true )
		{	// 무시
			return;
		}

		if( _basic._type == (int)BuffType.BT_DEBFF )
		{	// 디버프일 경우
			if( _dg == true )
			{	// 회피했을 경우
				_currentTurn = _basic._turn - (int)( _basic._turn * CharBalanceData.GetDodgeReduceEfficiency() );	// 지속턴 감소
			}
			else
			{	// 회피하지 않았을 경우
				_currentTurn = 0;	// 현재 턴 초기화
			}
		}
		else
		{	// 버프일 경우
			_currentTurn = 0;	// 현재 턴 초기화
		}
	}

	// 2번 디태치여부
	public void SetRemoveAlready( bool _isRemoveAlready )
	{
		this._isRemoveAlready = _isRemoveAlready;
	}

	// 보호 무시 처리
	private void SetProtectIgnore( bool _ignore )
	{
		if( _basic._subType != (int)BuffSubType.BST_PROTECT_IGNORE )
		{	// 보호무시가 아닐 경우
			return;
		}

		// Several effects can share this flag, so clearing it checks whether another one still
		// needs it.
		_owner.ProtectIgnore = _ignore;

		// 최상위 리롤
		if( _ignore == false )
		{	// 값이 false 일 경우
			List<BuffParent> buffList = _owner.GetBuffList();
			for( int i = 0; i < buffList.Count; ++i )
			{	// 버프 수 만큼 반복
				if( buffList[i] == this )
				{	// 자신일 경우
					continue;
				}

				if( buffList[i].GetBuffBasic()._subType == (int)BuffSubType.BST_PROTECT_IGNORE )
				{	
					// Restores the flag while any other protect-ignore effect remains.
					_owner.ProtectIgnore = true;
				}
			}
		}
	}

	// 방무 처리
	private void SetDamageReduceIgnore( bool _ignore )
	{
		if( _basic._subType != (int)BuffSubType.BST_DAMAGE_IGNORE_REDUCE )
		{	// 방무 처리가 아닐 경우
			return;
		}

		_owner.DamageReduceIgnore = _ignore;

		// 최상위 리롤
		if( _ignore == false )
		{	// 값이 false 일 경우
			List<BuffParent> buffList = _owner.GetBuffList();
			for( int i = 0; i < buffList.Count; ++i )
			{	// 버프 수 만큼 반복
				if( buffList[i] == this )
				{	// 자신일 경우
					continue;
				}

				if( buffList[i].GetBuffBasic()._subType == (int)BuffSubType.BST_DAMAGE_IGNORE_REDUCE )
				{	
					// Same rule for the reduction-ignore flag.
					_owner.DamageReduceIgnore = true;
				}
			}
		}
	}

	// 팀 분열
	private void SetInducingChaos( bool _isStart )
	{
		if( _basic._subType != (int)BuffSubType.BST_CONFUSION )
		{	// 팀 분열이 아닐 경우
			return;
		}

		if( _isStart == true )
		{	// 시작일 경우
			BattlePlayLibrary.AddInducingChaosChar( _owner );
		}
		else
		{		// 끝일 경우
			BattlePlayLibrary.RemoveInducingChaosChar( _owner );
		}
	}

	// 코스튬 시작
	private void StartCostume()
	{
		if( _basic._costumeCode == 0 )
		{	// 변경할 코드가 없으면 무시
			return;
		}

		int bCode = _basic._costumeCode;
		// Codes below the limit are offsets from the creator's original costume; the offset is
		// used only if that costume exists, otherwise the raw code.
		if( _basic._costumeCode < CharBalanceData.GetFindCreatorCostumeIgnoreValue() )
		{	// 기준 수치 다음으로 변경될 코스튬이 시전자의 원본 코스튬일 경우	
			int cCode = _creator.GetOriginCostumeCode() + CharBalanceData.GetFindCreatorCostumeValue();
			CostumeBasic cBasic = CostumeData.GetCostumeBasicByCostumeCode( cCode );
			if( cBasic != null )
			{
				bCode = cCode;
			}
		}

		if( _owner.GetCostumeCode() == bCode )
		{	// 같은 코스튬일 경우
			return;
		}

		// 변경하기 전 코스튬 설정
		int oCode = _owner.GetCostumeCode();
		// Only the first costume change records the original, so stacked changes still return to
		// it.
		if( _owner.GetPrevCostumeCode() == -1 )
		{
			_owner.SetPrevCostumeCode( oCode );
		}

		// 코스튬 변경
		_owner.SetCostume( bCode );
	}

	// 코스튬 종료
	private void EndCostume( bool _isDie = false )
	{
		if( _basic._costumeCode == 0 )
		{	// 변경할 코드가 없으면 무시
			return;
		}

		if( _owner.GetPrevCostumeCode() == -1 )
		{	// 이전에 저장된 코스튬 코드가 없을 경우
			return;
		}

		// On death the other costume effects are skipped and the original is restored directly.
		int cCode = _isDie == false ? _owner.GetBuffCostumeCode( _basic._code ) : -1;
		// With no other costume effect left the original comes back and the record is cleared;
		// otherwise the remaining effect's costume is shown.
		if( cCode == -1 )
		{	// 코스튬 버프가 없으면 -1
			int bCode = _owner.GetPrevCostumeCode();
			_owner.SetPrevCostumeCode( -1 );
			_owner.SetCostume( bCode );
		}
		else
		{
			_owner.SetCostume( cCode );
		}
	}
	#endregion

	#region Get
	// 버프정보 가져오기
	public BuffBasic GetBuffBasic()
	{
		return _basic;
	}

	// 소유자 정보
	public BattleCharData GetBuffOwner()
	{
		return _owner;
	}

	// 시전자 정보
	public BattleCharData GetBuffCreator()
	{
		return _creator;
	}

	// 회피 여부
	public bool IsDodge()
	{
		return _dodgeValue;
	}

	// 치명타 여부
	public bool IsCritical()
	{
		return _criticalValue;
	}

	// 버프 수치 가져오기
	public float GetMagicValue( float _magicValue )
	{
		float realMagicValue = _magicValue;

		BattleCharData creator = _creator;
		// Target-based effects scale from the owner; others from the creator.
		if( _basic._valueBaseType == (int)BuffValueBaseType.BVBT_TARGET )
		{	// 기준 수치가 대상일 경우
			creator = _owner;
		}

		// With no base character, the raw magic value is used unscaled.
		if( creator == null )
		{	// 기준 캐릭터가 null일 경우
			return realMagicValue;
		}

		// Unknown stat types leave the raw value unchanged.
		switch( (BuffValueStatType)_basic._valueStatType )
		{	// 종류별 스탯 수치로 변경
			case BuffValueStatType.BVST_DAMAGE_VALUE:
				realMagicValue = creator.GetDamageValue() * realMagicValue;
				break;
			case BuffValueStatType.BVST_SUPPORT_VALUE:
				realMagicValue = creator.GetSupportValue() * realMagicValue;
				break;
			case BuffValueStatType.BVST_CURRENT_HEALTH:
				// Health is capped at the balance limit before scaling.
				realMagicValue = Mathf.Min( creator.GetCurrentHealth(), CharBalanceData.GetBalanceBasicList()._healthRateMaxLimit ) * realMagicValue;
				break;
			case BuffValueStatType.BVST_MAX_HEALTH:
				realMagicValue = Mathf.Min( creator.GetMaxHealth(), CharBalanceData.GetBalanceBasicList()._healthRateMaxLimit ) * realMagicValue;
				break;
			case BuffValueStatType.BVST_DODGE_VALUE:
				realMagicValue = creator.GetDodgeRate() * realMagicValue;
				break;
			case BuffValueStatType.BVST_HEALTH_REDUCTION:
				// Missing health share times value times the creator's damage value, e.g. 400/1000
				// health gives 0.6 times both.
				realMagicValue = ( 1f - creator.GetCurrentHealth() / creator.GetMaxHealth() ) * realMagicValue * _creator.GetDamageValue();
				break;
			case BuffValueStatType.BVST_DAMAGE_DAMAGEREDUCE_RATE:
				realMagicValue = creator.GetDamageReduce() * _creator.GetDamageValue() * realMagicValue;
				break;
			case BuffValueStatType.BVST_DAMAGE_CRITICAL_RATE:
				realMagicValue = creator.GetCriticalRate() * _creator.GetDamageValue() * realMagicValue;
				break;
			case BuffValueStatType.BVST_HEALTH_REMAIN:
				realMagicValue = ( creator.GetCurrentHealth() / creator.GetMaxHealth() ) * realMagicValue * _creator.GetDamageValue();
				break;
			case BuffValueStatType.BVST_REMAIN_HELATH_RATE:
				realMagicValue = ( creator.GetCurrentHealth() / creator.GetMaxHealth() ) * realMagicValue;
				break;
			case BuffValueStatType.BVST_DAMAGE_HELATH_RATE:
				realMagicValue = ( 1f - creator.GetCurrentHealth() / creator.GetMaxHealth() ) * realMagicValue;
				break;
			case BuffValueStatType.BVST_DEFENCE:
				realMagicValue = creator.GetDamageReduce() * realMagicValue;
				break;
			case BuffValueStatType.BVST_DAMAGE_RECEIVED:
				// Uses the damage value stored at creation, not a live stat.
				realMagicValue = _damageValue * realMagicValue;
				break;
			case BuffValueStatType.BVST_CRITICAL_RATE:
				realMagicValue = creator.GetCriticalRate() * realMagicValue;
				break;
			case BuffValueStatType.BVST_CRITICAL_DAMAGE:
				realMagicValue = creator.GetCriticalEffectRate() * realMagicValue;
				break;
			case BuffValueStatType.BVST_MAX_HEALTH_SUPPORT_VALUE:
				realMagicValue = Mathf.Min( creator.GetMaxHealth(), CharBalanceData.GetBalanceBasicList()._healthRateMaxLimit ) * creator.GetSupportValue() * realMagicValue;
				break;
		}

		return realMagicValue;
	}
	#endregion
}
