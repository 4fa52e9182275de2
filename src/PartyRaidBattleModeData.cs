using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// XML-deserialized settings for party raid mode; field initializers act as defaults when an
/// element is absent from the file.
/// </summary>
public class PartyRaidBattleModeData  {	
	public int		_openPartyRaidMode		=	1;					// 0:닫힘 , 1: 상시개방
	public int		_storyCode				=	8000;				// Goods.xml에 있는 스토리던전 진입버튼 코드 
	/// <summary>
	/// Compared against the player's stage number: the mode opens only once that number is strictly
	/// greater than this value.
	/// </summary>
	public int		_partyRaidLimitCampaignStage	=	120;			// 파티전투 개방되는 스테이지 세팅	1-2 스테이지가 120	
	public int		_usePartyRaidAp			=	1;					// 한번 플레이시 소모 AP

	public int		_maxDifficulty			=	3;					// 최대 난이도
	public int		_maxMemberCount			=	4;					// 최대 파티인원 
	public int		_maxPartyRaidAp			=	3;					// 최대 파티레이드 도전 횟수
	public int		_partyRequestCount		=	15;					// 파티 초대 메세지 인원수	
	public int		_partyListRefreshCoolTime=	15;					// 파티 목록 호출 쿨타임
	public int		_partyInviteCoolTime	=	5;					// 파티원 초대 쿨타임
	public int		_partyAdvertiseCoolTime =	5;					// 파티원 구인 쿨타임
	public int		_battleRefreshCoolTime	=	5;					// 파티 전투기록 호출 쿨타임
	public int		_playHour				=	24;					// 히스첵 시간 24시간
	public int		_getRewardHour			=	10;					// 보상시 오픈 시간

	public int		_charSelectLimit;								// 히스첵  
	
	public int		_partyTabNpcTextCode	=	0;					// 파티 NPC 대사	
	public int		_historyTabNpcTextCode	=	0;					// 전투기록 NPC 대사

	public string	_allDungeonIconPath		= "none";				// 모든 던전 완료 아이콘

	public string	_partyTabNpcText		= "파티 탭 대사";		// 파티 NPC 대사	
	public string	_historyTabNpcText		= "전투기록 탭 대사";	// 전투기록 NPC 대사

	public int		_rewardHighlightGroupCode = 0;					// 1회차 보상 하이라이트 그룹코드

	/// <summary>
	/// Each int is its own repeated element; PartyRaidData reads this list by level, so entry 0
	/// belongs to level 1.
	/// </summary>
	[XmlElement(Type = typeof(int))]
	public List<int> _dungeonLevelTextCode;							// 파티 레이드 단계별 텍스트

	[XmlElement(Type = typeof(int))]
	public List<int> _partyNameTextCode;							// 파티 이름 텍스트 리스트

	[XmlElement(Type = typeof(PartyRaidBattleBasic))]
	public List<PartyRaidBattleBasic> _itemList;

	public PartyRaidBattleModeData() {
	}

	/// <summary>
	/// arrayIndex로 가져오기
	/// </summary>
	public PartyRaidBattleBasic GetPartyRaidBattleBasicByArray(int _arrayIndex) {
		if (_itemList == null) {
			GameUtil.LogWarning("GetPartyRaidBattleBasicByArray _itemList is null");
			return null;
		}

		if (_arrayIndex < 0 || _arrayIndex >= _itemList.Count) {
			GameUtil.LogWarning("GetPartyRaidBattleBasicByArray Out of Range");
			return null;
		}

		return _itemList[_arrayIndex];
	}

	/// <summary>
	/// Localizes every dungeon entry, then overwrites the two NPC lines, so the initial default
	/// strings never survive a load.
	/// </summary>
	public void SetLocalText() {
		int count = _itemList.Count;
		for (int i = 0 ; i < count ; i++) { 
			_itemList[i].SetLocalText();
		}

		_partyTabNpcText	= LocalTextData.GetLocalText(_partyTabNpcTextCode);
		_historyTabNpcText	= LocalTextData.GetLocalText(_historyTabNpcTextCode);
	}
	
}
