/*
 * Prepares the New Star Duel entry each time it is enabled. OnEnable reads NewStarDuelData. With
 * no data it only shows the caution button. When the open flag is 0 it shows the data's own title
 * and info texts plus a caution. Otherwise it shows the localized texts and, unless campaign
 * progress is past the required stage, a caution naming the required season, chapter and stage.
 * OnClick fades in through BlackScene and swaps from the PvP menu to the duel window in the fade
 * callback.
 */
using System;
using UnityEngine;

public class NewStarDuelModeButtonLink : MonoBehaviour
{
	public GameObject _objectPvpModeMenu;
	public GameObject _objectNewStarDuelMainWindow;

	public GameObject _objectCautionButton;				// 뉴스타 더블이 열리지 않을 때 경고 표시 버튼.
	public GameObject _objectTitle;						// 뉴스타 듀얼 타이틀 페이지.
	public GameObject _objectInfo;						// 뉴스타 듀얼 정보 텍스트.

	void OnEnable()
	{
		// Hidden first so every enable starts clean and only the branches below reveal it.
		_objectCautionButton.SetActive(false);

		NewStarDuelBattleModeData _dummyData = NewStarDuelData.GetData();
		if (_dummyData == null)
		{
			_objectCautionButton.SetActive(true);
			return;
		}

		if (_dummyData._openNewStarDuelMode == 0)
		{
			_objectTitle.SendMessage("SetText", _dummyData._dummyTitleText);
			_objectInfo.SendMessage("SetText", _dummyData._dummyInfoText);

			_objectCautionButton.SetActive(true);
			_objectCautionButton.SendMessage("SetText", LocalTextData.GetLocalText(5023));

			return;
		}

		_objectTitle.SendMessage("SetText", LocalTextData.GetLocalText(2859));
		_objectInfo.SendMessage("SetText", LocalTextData.GetLocalText(2854));

		// 해금 보이스 여부.
		int _seasonIndex = 0;
		int _chapterCompleteIndex = 0;
		int _compareCampaignStageNumber = NewStarDuelData.GetData()._newStarDuelPlayLimitCampaignStage;

		// Progress above the required stage number means the mode is unlocked, so no caution is
		// shown; equal or lower falls through to build the message.
		if (UserCampaignManager.GetStageNumber(_seasonIndex, _chapterCompleteIndex) > _compareCampaignStageNumber)
			return;

		CampaignModeBattleBasic _basic = CampaignModeData.Data(_seasonIndex).GetCampaignBattleBasicByNumber(_compareCampaignStageNumber, false);

		int _battleChapterIndex = _basic._chapterIndex;
		int _stageNumber = CampaignModeData.Data(_seasonIndex).GetChapterStageNumberByNumber(_compareCampaignStageNumber);

		// int.MaxValue from the lookup is treated as "stage not found" and shows text 1466
		// instead.
		if (_stageNumber == int.MaxValue)
		{
			_objectCautionButton.SetActive(true);
			_objectCautionButton.SendMessage("SetText", LocalTextData.GetLocalText(1466));
			return;
		}

		string _chapterText = string.Empty;
		if (_chapterCompleteIndex == 0)
			_chapterText = string.Format("[{0}]", LocalTextData.GetLocalText(1191));
		else
			_chapterText = string.Format("[{0}]", LocalTextData.GetLocalText(1192));

		string _dummyText = LocalTextData.GetLocalText(1467);
		// With chapter index 3, stage 5 and chapter text "[X]", this gives "[X] 3-5". That string
		// replaces "@" in text 1467, and the season name replaces "$".
		string _stageText = string.Format("{2} {0}-{1}", _battleChapterIndex, _stageNumber, _chapterText);

		_dummyText = _dummyText.Replace("$", CampaignModeData.Data(_seasonIndex).GetSeasonLocalText());		// 캠페인 시즌명
		_dummyText = _dummyText.Replace("@", _stageText);		// 챕터, 스테이지명 

		_objectCautionButton.SetActive(true);
		_objectCautionButton.SendMessage("SetText", _dummyText);

		return;
	}

	public void OnClick()
	{
		// The windows are swapped only in the fade callback, so the change happens behind the
		// fade.
		BlackScene.instance.SetFadeIn(OnClickProcess);
	}

	private void OnClickProcess()
	{
		_objectPvpModeMenu.SetActive(false);
		_objectNewStarDuelMainWindow.SetActive(true);
	}
}
