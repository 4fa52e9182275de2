using System.Collections.Generic;
using System.Xml.Serialization;

public class EscortBattleInfoBasic
{
	public int		_dailyChargeEscortEnergy;		// 에너지 충전량	
	public int		_initEscortEnergyPoint;			// 에너지 초기값

	public int		_escortPlayLimitCampaignStage;	// 잠김 조건


	public int		_escortTargetCode;				// 호위 타겟 코드
	public float	_escortTargetLevelConstant;		// 호위 타겟 레벨 증가 상수


	public int		_escortTargetRevivalGoodsType;	// 호위 타겟 부활아이템 = 유료
	public int		_escortTargetRevivalGoodsCount;	// 호위 타겟 부활아이템 키수
	public float	_escortTargetRevivalGoodsConstant;	// 호위 타겟 부활 반복시 증가량 (1회 부활시 1배 2회째 2배)

	public int		_escortInitCreateValueA;	// 고정값
	public int		_escortInitCreateValueB;	// 호위대상의 HP 배율
	public float	_escortInitCreateValueByWin1;	// 승리 포인트 : HP차감*(1+(소진HP/10000*계수))
	public int		_escortInitCreateValueByWin2;	// 고정값
	public float	_escortInitCreateValueByLose;	// 패배 포인트 : 소진 HP 누적값*(1+(패배횟수*계수))

	/// <summary>
	/// Example from the data notes: 1 / 2000 * 10000 * 10 = 5000.
	/// </summary>
	public float	_rewardGoldValue;		// 지급 재화(게임머니)	타겟 캐릭터의 보유값/증가량 * 10000 *10			1 / 2000 * 10000 * 10 = 5000 = 0.5골드
	public float	_rewardGoldConstant;	// 증가량 = 구간 (1~10)	 

	public float	_rewardEscortGoldValue;		// 지급 재화(게임머니)	타겟 캐릭터의 보유값/증가량 * 10000 *10		1 / 2000 * 10000 * 10 = 5000
	public float	_rewardEscortGoldConstant;	//콘처트 구간 (11~60)

	public int		_escortStartZoneScript;					// 전투 포인트 기반 특수 전투 스크립트 
	public int		_escortSafetyZoneScript;				// 전투 포인트 기반 특수 전투 스크립트 				
	public int		_escortBattleLoseScript;				// 호위 실패 스크립트 
	public int		_escortEndZoneScript;					// 도착지 기반 특수 전투 스크립트 		


	// 호위 캐릭터 Top 6 명중에서 한명을 선택할수 잇음..
	public int		_charSelectLimit;

	// 랭크에 의해 타겟 캐릭터가 결정됨.
	public int		_escortTargetGrade1;
	public int		_escortTargetGrade2;
	public int		_escortTargetGrade3;
	public int		_escortTargetGrade4;
	public int		_escortTargetGrade5;
	public int		_escortTargetGrade6;
}

public class EscortBattlePointBasic
{
	public int		_index;		// 포인트 인덱스
	public int		_zoneType;			// 포인트 타입
	public int		_nameCode;			// 명칭

	public int		_battleMapIndex;

	public string	_objectIcon;
	public string	_objectIconProgress;

	public float	_rewardMultiply;

	public int		_minGenValue;		// 최저 에너지 획득 량
	public int		_maxGenValue;		// 최고 에너지 획득 량	

	public int		_battleDeckGenCharXmlIndex;	//XML 캐릭터 덱 인덱스	

	public string	_name;	
}

public class EscortBattlePointBasicList
{
	[XmlElement(Type = typeof(EscortBattlePointBasic))]
	public List<EscortBattlePointBasic> _itemList;

	public void Initialize()
	{
		for(int i = 0; i < _itemList.Count; ++i)
		{
			_itemList[i]._name = LocalTextData.GetLocalText(_itemList[i]._nameCode);
		}
	}
}

public static class EscortBattleInfoData
{
	static EscortBattleInfoBasic	_escortBattleInfoBasic = null;

	static EscortBattlePointBasicList	_escortBattlePointBasicList = null;

	/// <summary>
	/// Returns the cached value without loading, so it is null until Info or a point lookup has
	/// run.
	/// </summary>
	public static EscortBattleInfoBasic GetEscortBattleInfoBaisc()
	{
		return _escortBattleInfoBasic;
	}

	public static EscortBattleInfoBasic Info
	{
		get
		{
			if(_escortBattleInfoBasic == null)
			{
				 _escortBattleInfoBasic = XmlManager.LoadXML("EscortBattleInfoBasic", typeof(EscortBattleInfoBasic)) as EscortBattleInfoBasic;
			}

			return _escortBattleInfoBasic;
		}
	}

	public static  void ReGameInit()
	{
		_escortBattleInfoBasic = null;

		// Names are refreshed before the list is dropped; since the list is then set to null, the
		// next LoadXML reloads it and sets the names again.
		if(_escortBattlePointBasicList != null)
		{
			// json 호위 포인트에서 명칭은 강제로 지정
			for(int i = 0; i < _escortBattlePointBasicList._itemList.Count; ++i)
			{
				_escortBattlePointBasicList._itemList[i]._name = LocalTextData.GetLocalText(_escortBattlePointBasicList._itemList[i]._nameCode);
			}

			_escortBattlePointBasicList = null;
		}
	}

	static void LoadXML()
	{
		if(_escortBattleInfoBasic == null)
		{
			_escortBattleInfoBasic = XmlManager.LoadXML("EscortBattleInfoBasic", typeof(EscortBattleInfoBasic)) as EscortBattleInfoBasic;
		}

		if(_escortBattlePointBasicList == null)
		{
			// json 호위 포인트에서 명칭은 강제로 지정
			_escortBattlePointBasicList = XmlManager.LoadXML("EscortBattlePointBasicList", typeof(EscortBattlePointBasicList)) as EscortBattlePointBasicList;
			// Point names are always taken from the local text table by name code.
			_escortBattlePointBasicList.Initialize();
		}
	}

	public static int GetPointCount()
	{
		LoadXML();

		return _escortBattlePointBasicList._itemList.Count;
	}

	public static EscortBattlePointBasic GetPointBasicByArray(int _array)
	{
		LoadXML();

		// Out-of-range positions give null rather than throwing.
		if(_array < 0 || _array >= GetPointCount())
		{
			return null;
		}

		return _escortBattlePointBasicList._itemList[_array];
	}

	/// <summary>
	/// Looks a point up by its _index field, not by its position in the list.
	/// </summary>
	public static EscortBattlePointBasic GetPointBasicByIndex(int _index)
	{
		LoadXML();
		
		int iCount = GetPointCount();

		for(int i = 0; i < iCount; ++i)
		{
			if(_escortBattlePointBasicList._itemList[i]._index == _index)
			{
				return _escortBattlePointBasicList._itemList[i];
			}
		}

		// An index past the point count falls back to the last point, so going beyond the end
		// lands on the final stop. An empty list would fail here.
		if(_index > iCount)
		{
			return _escortBattlePointBasicList._itemList[iCount - 1];
		}

		return null;
	}

}
