/*
 * Chooses the lobby NPC each time the object is enabled. A positive illustration character code
 * shows the NPC prefab of the costume that matches the illustration design code, and sends that
 * design to the speech balloon. Otherwise, or when no costume matches, the story data of the last
 * played campaign stage picks the NPC. SetNpc falls back to ShowDefaultNpc when the story entry is
 * missing, empty, or names "none".
 */
using UnityEngine;

public class LobbyArarm : MonoBehaviour {

	public GameObject _speechBalloonObject;
	public GameObject _lobbyNpcObject;

	public float _fadeInDelay = 0;

	private void OnEnable()
	{
		UpdateMainIllust();
	}

	private void UpdateMainIllust()
	{

		int _illustCharCode = UserDataManager.UserData.GetIllustCharCode();
		int _illustDesignCode = UserDataManager.UserData.GetIllustDesignCode();

		if(_illustCharCode > 0)
		{
			GetMainIllustSelectData(_illustDesignCode);
		}
		else
		{
			int _season = UserCampaignManager.GetLastSelectModeSeason();
			int _lastStageNumber = UserCampaignManager.GetLastPlayStageNumber(_season);
			CampaignModeBattleBasic _battleBasic = CampaignModeData.Data(_season).GetCampaignBattleBasicByNumber(_lastStageNumber, false);

			SetNpc(_battleBasic._storyDataListCode);
		}
	}

	void SetNpc(int _storyCode)
	{
		if(_speechBalloonObject.activeInHierarchy == true)
			NGUITools.SetActive(_speechBalloonObject, false);

		string _npcPrefabName = string.Empty;
		StoryDataBasic _dataBasic = StoryData.GetStoryDataBasicByCode(_storyCode);

		// The "none" test ignores letter case, so a value such as "None" also falls back to the
		// default NPC.
		if(_dataBasic != null && (string.IsNullOrEmpty(_dataBasic._ararmCharacterFile) == false) && _dataBasic._ararmCharacterFile.ToLower() != "none")
			_npcPrefabName = _dataBasic._ararmCharacterFile;

		if(_lobbyNpcObject.activeInHierarchy == false)
			NGUITools.SetActive(_lobbyNpcObject, true);

		if(_speechBalloonObject.activeInHierarchy == false)
			NGUITools.SetActive(_speechBalloonObject, true);

		if((string.IsNullOrEmpty(_npcPrefabName) == false) && _npcPrefabName != "none")
		{
			_lobbyNpcObject.SendMessage("ShowNpc", _npcPrefabName);
			_speechBalloonObject.SendMessage("SetCharacterVoiceNpcPrefabName", _npcPrefabName);
		}
		else
		{
			_lobbyNpcObject.SendMessage("ShowDefaultNpc");
		}

		// This is sent even when no story entry was found, in which case the balloon receives
		// null.
		_speechBalloonObject.SendMessage("SetSpeechBalloon", _dataBasic);
	}

	void GetMainIllustSelectData(int _MainNpcDesignCode)
	{
		CostumeBasic _costumeBasic = CostumeData.GetCostumeBasicByCharDesignCode(_MainNpcDesignCode);

		if(_costumeBasic != null)
		{
			NGUITools.SetActive(_lobbyNpcObject, true);
			NGUITools.SetActive(_speechBalloonObject, true);

			_lobbyNpcObject.SendMessage("ShowNpc", _costumeBasic.GetCharDesignBasic()._npcPrefeb);
			_speechBalloonObject.SendMessage("SetIllustNpc", _costumeBasic.GetCharDesignBasic());
		}
		else
		{
			// When no costume matches the design code, the NPC falls back to the last played
			// campaign stage, as for a player with no illustration chosen.
			int _season = UserCampaignManager.GetLastSelectModeSeason();
			int _lastStageNumber = UserCampaignManager.GetLastPlayStageNumber(_season);
			CampaignModeBattleBasic _battleBasic = CampaignModeData.Data(_season).GetCampaignBattleBasicByNumber(_lastStageNumber, false);

			SetNpc(_battleBasic._storyDataListCode);
		}
	}
}
