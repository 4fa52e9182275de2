/*
 * Shows one selected guide topic: its title and info text, a preview prefab, and a shortcut button
 * to the topic's target window. SelectTarget stores the chosen GuideItemBasic and always refreshes
 * the labels and preview. It then shows the shortcut only when the target window type passes its
 * unlock check, which uses campaign stage or mode flags. SetPrefabs keeps one preview active at a
 * time and caches each instance by name. OnClickShortCut later reads the stored topic to build the
 * move request.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideContain : MonoBehaviour
{
	public GameObject _objectPrent;
	public GameObject _objectUiMoveController;
	public GameObject _objectShortCutButton;
	public UILabel _labelTitle;
	public UILabel _labelInfo;
	public Vector3 _prefabsPos = Vector3.zero;

	/// <summary>
	/// Preview that is currently shown; it also stays in _prefabsContainDic after being hidden.
	/// </summary>
	GameObject _objectPrefabs; // 퀘스트 보상 등을 보여줄 연출물
	GuideItemBasic _selectGuideBasic = null;

	/// <summary>
	/// Cache of preview instances keyed by prefab name, so each prefab is instantiated at most once
	/// and then reused.
	/// </summary>
	private Dictionary<string, GameObject> _prefabsContainDic = new Dictionary<string, GameObject>();
	/// <summary>
	/// Starts empty, so the first call with any other name passes the early-return check in
	/// SetPrefabs.
	/// </summary>
	private string _prefabsName = string.Empty;

	void SelectTarget(GuideItemBasic _basic)
	{
		_selectGuideBasic = _basic;

		// The shortcut starts hidden each time. The preview is set before the locked-mode returns
		// below, so it always follows the selected topic.
		_objectShortCutButton.SetActive(false);

		_labelTitle.text = _selectGuideBasic._nameText;
		_labelInfo.text = _selectGuideBasic._infoText;
		SetPrefabs(_selectGuideBasic._prefabsName);

		// Topics with _windowType 0 or less never get a shortcut. For the others,
		// GetTransWindowType picks which unlock check applies.
		if (_selectGuideBasic._windowType > 0)
		{
			if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_WORLD_AREA_INFO )
			{
				// Each stage check uses <=, so reaching the limit exactly still counts as locked:
				// with limit 10, stage 10 returns and stage 11 shows the shortcut.
				if( UserCampaignManager.GetStageNumber() <= EscortBattleInfoData.Info._escortPlayLimitCampaignStage )
					return;
			}
			else if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_TERRITORIAL_WAR )
			{
				//- 기사단 오픈 or 레이드 캠페인 스테이지 몇 스테이지까지 플레이할 경우 오픈
				int openLimitStage = TerritorialData.GetOpenCampaignStageNum();
				if( UserCampaignManager.GetStageNumber() <= openLimitStage )
					return;
			}
			else if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_GUILD_CREATE )
			{
				if( UserCampaignManager.GetStageNumber() <= UIBanData.GetUiBanBaicList()._guildCreateLimitCampaignStage )
					return;
			}
			else if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_NEW_STAR_DUEL_FIRST )
			{
				// A mode flag of 0 keeps the shortcut hidden whatever the stage.
				if( NewStarDuelData.GetData()._openNewStarDuelMode == 0 )
					return;

				if( UserCampaignManager.GetStageNumber() <= NewStarDuelData.GetData()._newStarDuelPlayLimitCampaignStage )
					return;
			}
			else if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_PARTY_RAID )
			{
				if( PartyRaidData.Data._openPartyRaidMode == 0 )
					return;

				if( UserCampaignManager.GetStageNumber() <= PartyRaidData.Data._partyRaidLimitCampaignStage )
					return;
			}
			else if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_CAMPAIGN ||
					_selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_CAMPAIGN_HARD ||
					_selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_CAMPAIGN_HELL )
			{
				// All three campaign difficulties are checked against mode data 1: its season type
				// picks the stage number and its stage limit is the bound.
				int itype = 1; // AD 챕터만 설정
				if( UserCampaignManager.GetStageNumber( CampaignModeData.Data( itype ).GetCheckSeasonType() ) <= CampaignModeData.Data( itype ).GetStageLimit() )
					return;
			}

			// Window types without a specific check reach this point directly; only WT_NONE stays
			// hidden.
			if( _selectGuideBasic.GetTransWindowType() != (int)CustomWindow.WindowType.WT_NONE )
				_objectShortCutButton.SetActive(true);
		}
	}

	void SetPrefabs(string _name)
	{
		// Selecting a topic with the same preview name changes nothing here, so the Z reversal
		// below is not applied again.
		if(_prefabsName == _name) return;
		_prefabsName = _name;

		// The old preview is hidden before the switch, so only one preview is visible.
		if(_objectPrefabs != null)
		{
			_objectPrefabs.SetActive(false);
		}

		if(_prefabsContainDic.ContainsKey(_name))
		{
			_objectPrefabs = _prefabsContainDic[_name];
			_objectPrefabs.SetActive(true);
		}
		else
		{
			if (_prefabsName != null)
			{
				// A new preview is loaded from the Guide resources folder and placed under this
				// object at _prefabsPos with unit scale.
				_objectPrefabs = Instantiate(Resources.Load("Prefabs/Guide/" + _prefabsName)) as GameObject;
				Transform trans = _objectPrefabs.transform;
				trans.parent = transform;
				trans.localPosition = _prefabsPos;
				trans.localScale = Vector3.one;
				_objectPrefabs.SetActive(true);

				_prefabsContainDic.Add(_prefabsName, _objectPrefabs);
			}
		}

		// Runs on every switch, for both cached and newly created previews.
		GameUtil.ReverseZPosByTranform(_objectPrefabs.transform);
	}

	public void OnClickShortCut()
	{
		// Builds the move request from the topic stored by the last SelectTarget, passing 0,
		// _objectPrent and an empty string as the remaining arguments.
		_objectUiMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(_selectGuideBasic._windowType, 
			                                                                           _selectGuideBasic._windowSubIndex, 
			                                                                           0, 
			                                                                           _objectPrent,
																						string.Empty));
	}
}
