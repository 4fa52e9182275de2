/*
 * Collects one soul item level-up request: the target, the chosen material indexes, and running
 * totals of experience gained and gold needed. TargetIndex or ClearData must run first, since they
 * look up the target and AddLevelupStuff refuses materials without it. AddLevelupStuff and
 * RemoveLevelupStuff keep the totals in step with _stuffList. IsTargetMaxLevel replays the pending
 * experience against the level table. GetSplitList and the effect window data package the request
 * for sending and display.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulItemGrowthUpRequestData
{
	public List<uint>	_stuffList;
	
	/// <summary>
	/// When set, AddLevelupStuff skips the max level message.
	/// </summary>
	private bool		_autoSelectMode;					// OnLevelup Stuff AutoSelect로 유입됐는지
	private uint 		_targetIndex;						// 소울아이템
	private int			_gainExp;							// 소요 Exp
	private int			_levelupGold;						// 소요 Gold
	private SoulItemInvenBasic	_soulItemInvenBasic;		// 유효 Data
	private SoulItemGrowEffectWindowData	_growEffectWindowData;			// Effect를 위한 Data

	public SoulItemGrowthUpRequestData ()
	{
		_stuffList = new List<uint> ();
	}

	public bool AutoSelectMode
	{
		get
		{
			return _autoSelectMode;
		}
		set
		{
			_autoSelectMode = value; 
		}

	}

	public SoulItemInvenBasic SoulItemInfo {
		get {
			return _soulItemInvenBasic;
		}
	}

	public uint TargetIndex
	{
		get
		{
			return _targetIndex;
		}
		set
		{
			// Reloads the target from the total inventory and computes its level-up sort score,
			// which GetListSortValue returns; an index with no item leaves the target null.
			_targetIndex = value;
			
			// Within equipment Sort
			_soulItemInvenBasic = SoulItemInvenManager.GetTotalSoulItemInvenByIndex ( _targetIndex );
			if(_soulItemInvenBasic != null)
			{
				SortUtil.SoulItmeInvenCreteSortTotalScore ( _soulItemInvenBasic, SoulItemSortType.SIST_LEVELUP_TARGET, null, 0, 0);
			}
		}
	}
	
	public int GainExp 
	{
		get
		{
			return _gainExp;
		}
		set
		{
			_gainExp = value;
		}
	}

	public int LevelupGold
	{
		get
		{
			return _levelupGold;
		}
		set
		{
			_levelupGold = value;
		}
	}


	public void ClearData( uint _targetIndex = 0)
	{
		// Goes through the property so the target and its sort score are reloaded too.
		TargetIndex = _targetIndex;
		_gainExp = 0;
		_levelupGold = 0;
		_stuffList.Clear ();
		_growEffectWindowData = null;
	}
	
	// 강화 타겟 정렬점수 반환
	public long GetListSortValue()
	{
		if(_soulItemInvenBasic == null)
			return 0;
		
		return _soulItemInvenBasic.GetSortTotalScore ();
	}
	
	// 강화 재료 추가
	public bool AddLevelupStuff ( uint _stuffIndex)
	{
		if(_soulItemInvenBasic == null)
			return false;

		// 최대 레벨 체크
		if(IsTargetMaxLevel())
		{
			if(!_autoSelectMode && FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox (new MessageBoxData(LocalTextData.GetLocalText ( 2067 ), 
				                                                             null, 
				                                                             MsgBoxType.MSG_TIMECLOSE, 
				                                                             1.0f, 
				                                                             MsgCommandType.MCT_NONE, 
				                                                             string.Empty, 
				                                                             string.Empty, 
				                                                             "GUI1*textbar_char1")); 
			return false;
		}
		


		// 성장재료로 최대치에 도달할 경우
		if( IsMaxLevelupStuff())
		{
			return false;
		}
		
		SoulItemInvenBasic stuffSoulItemInvenBasic = SoulItemInvenManager.GetSoulItemInvenByIndex( _stuffIndex);
		if(stuffSoulItemInvenBasic == null)
			return false;
		if(stuffSoulItemInvenBasic.GetBasic () == null)
			return false;
		
		
		// 성장이 가능한 상태이면 리스트 추가
		_stuffList.Add ( _stuffIndex );
		
		// 총 Value 추가
		_gainExp += stuffSoulItemInvenBasic.GetBasic ().GetStuffExpValue ( _soulItemInvenBasic.GetBasic()._charUniqueCode, stuffSoulItemInvenBasic.GetLevel() );
		_levelupGold += stuffSoulItemInvenBasic.GetBasic ().GetStuffGoldValue ();
		
		return true;
	}
	
	// 강화 재료 제거
	public void RemoveLevelupStuff( uint _stuffIndex)
	{
		if( !_stuffList.Contains (_stuffIndex) )
		{
			GameUtil.Log ( "Not Remove LevelupStuff // Contains false " + _stuffIndex ) ;
			return;
		}
		_stuffList.Remove (_stuffIndex);
		
		SoulItemInvenBasic stuffSoulItemInvenBasic = SoulItemInvenManager.GetSoulItemInvenByIndex( _stuffIndex);
		if(stuffSoulItemInvenBasic == null)
			return;
		if(stuffSoulItemInvenBasic.GetBasic () == null)
			return;
		
		// Subtracts what AddLevelupStuff added, as long as the material's level and the target are
		// unchanged since.
		_gainExp -= stuffSoulItemInvenBasic.GetBasic ().GetStuffExpValue ( _soulItemInvenBasic.GetBasic()._charUniqueCode, stuffSoulItemInvenBasic.GetLevel());
		_levelupGold -= stuffSoulItemInvenBasic.GetBasic ().GetStuffGoldValue ();
	}
	
	public string GetTargetItemName ()
	{
		if (_soulItemInvenBasic == null)
			return string.Empty;
		
		SoulItemBasic basic = _soulItemInvenBasic.GetBasic ();
		if (basic == null)
			return string.Empty;
		
		return basic._name;
	}
	
	// 성장 재료 최대수 도달 확인
	public bool IsMaxLevelupStuff()
	{
		if(_stuffList.Count >= SoulItemInfoData.GetSoulItemGrowthBasicList()._selectStuffMaxCount)
		{
			return true;
		}
		return false;
	}
	
	// 타겟의 ExpValue 최대치 도달 확인
	public bool IsTargetMaxLevel()
	{
		if(_soulItemInvenBasic == null)
			return false;

		SoulItemBasic basic = _soulItemInvenBasic.GetBasic ();
		int level = _soulItemInvenBasic.GetLevel ();
		int expert = _soulItemInvenBasic.GetExpert ();
		int maxLevel = basic.GetMaxLevel ();

		// Example: level 3 with 20 exp and 100 gained, needing 50 at level 3 and 60 at level 4,
		// with maximum 5. That gives level 4 with 70 left, then level 5 with 10, so the result is
		// true. At the maximum level the loop stops, whatever exp remains.
		expert += _gainExp;
		while(true) { 
			int needNext = basic.GetStuffNextExpValue (level);
			if( expert >= needNext ) {
				if( level < maxLevel ){
					level++;
					expert -=   needNext;
				} else
					break;
			} else
				break;
		}
		return level >= maxLevel;
	}

	// -- 작업 체크 함수들
	// 대상 아이템이 예외 대상 여부
	public bool IsSpecialTarget ()
	{
		return false;
	}
	
	// 추가 재료 중 예외 여부 체크
	public bool IsSpecialStuff ()
	{
		for(int i=0, max= _stuffList.Count; i<max; ++i)
		{
			SoulItemInvenBasic ItemInven = SoulItemInvenManager.GetSoulItemInvenByIndex(_stuffList[i]);
			if(ItemInven == null)
				continue;
			
			// 예외처리 장비가 포함되었음
			if( ItemInven.IsIncludeWarningList ())
			{
				return true;
			}
		}
		
		return false;
	}
	
	// 자동 선정갯수 반환하기
	public int GetRequireLevelUpAutoSelectCount()
	{
		// Free material slots capped by the auto select limit: limit 10, cap 20 and 15 chosen give
		// 5.
		return Mathf.Min (SoulItemInfoData.GetAutoSelectInfoData ().GetLimitCount (), SoulItemInfoData.GetSoulItemGrowthBasicList()._selectStuffMaxCount - _stuffList.Count);
	}	
	
	// 성장 타겟 이름 갖고 오기
	public string GetTargetSoulItemName()
	{
		if(_soulItemInvenBasic == null)
			return string.Empty;
		
		SoulItemBasic basic = _soulItemInvenBasic.GetBasic();
		if(basic == null)
			return string.Empty;
		
		return basic._name;
	}

	//소울아이템 적용
	public void ApplyExpert()
	{
		if(_soulItemInvenBasic == null)return;
		// No call is made when the gained total is zero.
		if(_gainExp == 0) return;

		SoulItemInvenManager.AddCharExpertByClient ( _soulItemInvenBasic.GetIndex(), _gainExp);
	}

	// Data를 나눠서 전송합니다.
	public List<uint> GetSplitList( int _splitCount)
	{
		List<uint> list = new List<uint> ();
		
		// Returns one row only, the one holding the last entry, and never past the third. With
		// _splitCount 5, 4 entries give 0 to 3, 7 give 5 and 6, and 12 give 10 and 11.
		if(_stuffList.Count != 0) {
			
			int startCount = 0;
			int endCount = _splitCount;
			
			if( _stuffList.Count <= _splitCount ) { // 1행
				endCount = Mathf.Min( _stuffList.Count, _splitCount);
			} else if( _stuffList.Count <= _splitCount * 2) { // 2행
				startCount = _splitCount;
				endCount = Mathf.Min( _stuffList.Count, _splitCount * 2);
			} else { // 3행
				startCount = _splitCount * 2;
				endCount = Mathf.Min( _stuffList.Count, _splitCount * 3);
			}
			
			for( ; startCount < endCount; ++startCount ) {
				list.Add( _stuffList[ startCount ] );
			}
		}
		
		return list;
	}

	// Effect 데이터 생성
	public void CreateGrowEffectWindowData()
	{
		if(_targetIndex == 0) return;

		// Made once; later calls keep the first snapshot of level, experience and gain until
		// ClearData sets it back to null.
		if(_growEffectWindowData == null){
			_growEffectWindowData = new SoulItemGrowEffectWindowData ( GameUtil.ParseInt( 0),  _soulItemInvenBasic.GetCode(), 
			                                                       	   _soulItemInvenBasic.GetLevel(), 
			                                                           _soulItemInvenBasic.GetExpert(), _gainExp);
		}
	}

	public SoulItemGrowEffectWindowData GetGrowEffectWindowData() {
		return _growEffectWindowData;
	}
}
