/*
 * Serves party raid settings from a PartyRaidBattleModeData that is loaded lazily into one static
 * field. Every public accessor first calls LoadXML, which deserializes and localizes the data only
 * while the field is null. A failed load is therefore retried on the next call, and ReGameInit
 * forces a reload. When the data is absent, the getters log and return fallbacks: -1, 0, null, or
 * 9999 for the stage limit. IsModeOpen combines the open flag with the player's campaign progress
 * and shows a message box when the mode is closed.
 */
using System;

public static class PartyRaidData {
	private static PartyRaidBattleModeData	_partyRaidBattleModeData	= null;

	public static void ReGameInit()			{
		_partyRaidBattleModeData = null;
	}

	/// <summary>
	/// Returns null when loading fails, so callers must check before reading fields.
	/// </summary>
	public static PartyRaidBattleModeData Data {
		get {
			LoadXML();
			if (_partyRaidBattleModeData == null) {
				GameUtil.Log("PartyRaidData - Data _partyRaidBattleModeData is null");
				return null;
			}
			return _partyRaidBattleModeData;
		}
	}
	
	/// <summary>
	/// 최대 파티원 수
	/// </summary>
	public static int GetMaxMemberCount() {
		LoadXML();
		if (_partyRaidBattleModeData != null)
			return _partyRaidBattleModeData._maxMemberCount;
		GameUtil.Log("PartyRaidData - GetMaxMemberCount _partyRaidBattleModeData is null");
		return -1;
	}

	/// <summary>
	/// 파티모드 개방여부 확인
	/// </summary>
	public static int GetOpenPartyRaidMode() {
		LoadXML();
		if (_partyRaidBattleModeData != null)
			return _partyRaidBattleModeData._openPartyRaidMode;
		GameUtil.Log("PartyRaidData - GetOpenPartyRaidMode _partyRaidBattleModeData is null");
		return -1;
	}

	/// <summary>
	/// 스토리 진입 버튼 코드
	/// </summary>
	public static int GetModeStoryCode() {
		LoadXML();
		if (_partyRaidBattleModeData != null)
			return _partyRaidBattleModeData._storyCode;
		GameUtil.Log("PartyRaidData - GetModeStoryCode _partyRaidBattleModeData is null");
		return -1;		  
	}

	/// <summary>
	/// 파티레이드 리미트 스테이지
	/// </summary>
	public static int GetLimitCampaignStage() {
		LoadXML();
		if (_partyRaidBattleModeData != null)
			return _partyRaidBattleModeData._partyRaidLimitCampaignStage;
		GameUtil.Log("PartyRaidData - GetLimitCampaignStage _partyRaidBattleModeData is null");
		// With 9999 as the fallback, IsModeOpen treats the mode as locked unless the player's
		// stage number is above 9999.
		return 9999;
	}
		
	public static int GetPartyNameTextCode(int _partyNameCode) {
		LoadXML();
		if (_partyRaidBattleModeData != null) {
			// _partyNameCode is a 0-based index into _partyNameTextCode; an out-of-range value
			// logs a warning and yields text code 0.
			if (_partyNameCode < 0 || _partyNameCode >= _partyRaidBattleModeData._partyNameTextCode.Count) {
				GameUtil.LogWarning("GetPartyNameTextCode Out Of Range PartyNameCode : " + _partyNameCode);
				return 0;
			}
			return _partyRaidBattleModeData._partyNameTextCode[_partyNameCode];
		}
		GameUtil.Log("PartyRaidData - GetPartyNameTextCodeList _partyRaidBattleModeData is null");
		return 0;
	}

	public static int GetDungeonLevelTextCode(int _level) {
		LoadXML();
		if (_partyRaidBattleModeData != null) {			
			// _level is 1-based: level 1 reads element 0, and a level of 0 or above the list count
			// returns 0.
			if (_level <= 0 || _level > _partyRaidBattleModeData._dungeonLevelTextCode.Count) {
				GameUtil.LogWarning("PartyRaidData - GetPartyLevelTextCode Level Out of Range : " + _level);
				return 0;
			}
			return _partyRaidBattleModeData._dungeonLevelTextCode[_level - 1];
		}
		GameUtil.Log("PartyRaidData - GetPartyLevelTextCode _partyRaidBattleModeData is null");
		return 0;
	}

	/// <summary>
	/// 던전 이터레이터로 가져오기
	/// </summary>
	public static PartyRaidBattleBasic GetPartyRaidBattleBasicByIndex(int _dungeonIndex) {
		LoadXML();
		if (_partyRaidBattleModeData != null) {
			// Matches on each entry's _index field rather than its list position, and returns the
			// first match.
			for (int i = 0 , count = _partyRaidBattleModeData._itemList.Count ; i < count ; i++) {
				if (_partyRaidBattleModeData._itemList[i]._index == _dungeonIndex)
					return _partyRaidBattleModeData._itemList[i];
			}
			GameUtil.LogWarning("PartyRaidData - GetPartyRaidBattleBasicByIndex Not Found : " + _dungeonIndex);
			return null;
		}
		GameUtil.Log("PartyRaidData - GetPartyRaidBattleBasicByIndex _partyRaidBattleModeData is null");
		return null;
	}

	/// <summary>
	/// arrayIndex로 가져오기
	/// </summary>
	public static PartyRaidBattleBasic GetPartyRaidBattleBasicByArray(int _arrayIndex) {
		LoadXML();
		if (_partyRaidBattleModeData != null) {			
			// Unlike the instance method of the same name, an out-of-range index here returns null
			// without a warning.
			if (_arrayIndex < 0 || _arrayIndex >= _partyRaidBattleModeData._itemList.Count) {
				return null;
			}
			return _partyRaidBattleModeData._itemList[_arrayIndex];
		}
		GameUtil.Log("PartyRaidData - GetPartyRaidBattleBasicByArray _partyRaidBattleModeData is null");
		return null;
	}

	/// <summary>
	/// 진행률 계산
	/// </summary>
	public static int GetProgressRate(PartyInvenBasic _partyInvenBasic, int _remainHp) {
		// Returns 0 when the dungeon or its level entry cannot be found.
		PartyRaidBattleBasic findBasic = GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);
		if (findBasic == null)
			return 0;

		PartyRaidBattleLevelBasic levelBasic = findBasic.GetPartyRaidBattleLevelBasic(_partyInvenBasic.DungeonLevel);
		if (levelBasic == null)
			return 0;

		int totalHp			= 0;
		int currentMaxHp	= 0;

		// Waves numbered above CurrentWave (counting from 1) add their full HP to currentMaxHp.
		// With _waveHp [100, 200, 300] and CurrentWave 2, only 300 is added, and totalHp is 600.
		for (int i = 0 , count = levelBasic._waveHp.Count ; i < count ; i++) { 
			totalHp		+= levelBasic._waveHp[i];
			if (_partyInvenBasic.CurrentWave < (i + 1))
				currentMaxHp += levelBasic._waveHp[i];
		}

		if (totalHp == 0)
			return 0;

		// Continuing the example, _remainHp 150 gives 1 - 450/600 = 0.25, which is returned as 25
		// after truncation.
		float rate = 1 - ((float)(_remainHp + currentMaxHp) / (float)(totalHp));

		return (int)(rate * 100);
	}

	/// <summary>
	/// 파티 레이드 모드가 Open이 되어있는지 확인
	/// </summary>
	public static bool IsModeOpen() {
		// Only 0 closes the mode here; the -1 fallback for missing data is not treated as closed.
		int modeType = PartyRaidData.GetOpenPartyRaidMode();

		// 컨텐츠 비개방
		if (modeType == 0) {
			if (FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1714), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return false;
		}
		
		// 스테이지 리미트 가져오기
		int	limitCampaignStage	= PartyRaidData.GetLimitCampaignStage();

		// 도전할 수 있는 레벨이 아니라면 메세지 출력하고 리턴
		if (UserCampaignManager.GetStageNumber(0 ,0) <= limitCampaignStage) {	// limitCampaignStage보다 작거나 같다면 개방 X
			// The limit stage is turned into a chapter and stage-in-chapter pair. For example,
			// chapter 1 and stage 2 become "1-2", which replaces "@" in the message text.
			CampaignModeBattleBasic findCampaign = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(limitCampaignStage, false);
			if (findCampaign != null) {
				int	chapter		= findCampaign._chapterIndex;
				int	campaign	= CampaignModeData.Data(0).GetChapterStageNumberByNumber(limitCampaignStage);

				string campaignOpenConditionMsg = LocalTextData.GetLocalText(1459);
				string checkStage = chapter.ToString() + "-" + campaign.ToString();
				campaignOpenConditionMsg = campaignOpenConditionMsg.Replace("@", checkStage);

				if (FindObjectManager.instance)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(campaignOpenConditionMsg, null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));				
			}
			else {
				// When the limit stage has no campaign entry, a generic text is shown instead.
				if (FindObjectManager.instance)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));					
			}
			
			return false;
		}		
		return true;
	}
	
	
	/// <summary>
	/// SetLocalText runs once, right after a successful load, so the cached data is already
	/// localized. A null result leaves the field null, and the next accessor tries again.
	/// </summary>
	private static void LoadXML() {
		if (_partyRaidBattleModeData == null) {
			_partyRaidBattleModeData = (XmlManager.LoadXML("PartyRaidBattleModeData", typeof(PartyRaidBattleModeData)) as PartyRaidBattleModeData);
			if (_partyRaidBattleModeData != null)
				_partyRaidBattleModeData.SetLocalText();
		}
	}

}
