/*
 * Controls the button that leaves the PVP menu for the duel main window, and each time it is
 * enabled it shows a caution if the user's campaign progress has not passed the stage that duel
 * play needs.
 */
using UnityEngine;
using System;

public class DuelManuButtonLink : MonoBehaviour
{
    public GameObject _objectPVPMenu;
    public GameObject _objectDuelMainWindow;
    public GameObject _objectCautionButton;

    //-----------------------------------------------------------------------
	//	Desc : 보일때 초기화
	//-----------------------------------------------------------------------
    private void OnEnable()
    {
        _objectCautionButton.SetActive(false);

        int playStageNumber = DuelModeData.GetData()._duelPlayLimitCampaignStage;
        // The caution shows while the user's stage number is at or below the limit stage from
        // DuelModeData.
        if (UserCampaignManager.GetStageNumber(0, 0) <= playStageNumber)
        {
            CampaignModeBattleBasic battleBasicData = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(playStageNumber, false);
            int chapter = battleBasicData._chapterIndex;
            int stage = CampaignModeData.Data(0).GetChapterStageNumberByNumber(playStageNumber);
            // int.MaxValue from the chapter lookup switches to the generic text 1466.
            if (stage == int.MaxValue)
            {
                _objectCautionButton.SetActive(true);
                _objectCautionButton.SendMessage("SetText", LocalTextData.GetLocalText(1466));
            }
            else
            {
                string warningString = LocalTextData.GetLocalText(1467);
                // In text 1467, "$" becomes the season text and "@" the chapter and stage, so
                // chapter 3 stage 5 gives "3-5".
                string stageString = string.Format("{0}-{1}", chapter, stage);
                warningString = warningString.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText()); //시즌
                warningString = warningString.Replace("@", stageString);

                _objectCautionButton.SetActive(true);
                _objectCautionButton.SendMessage("SetText", warningString);
            }
        }
    }

    //-----------------------------------------------------------------------
	//	Desc : 버튼 클릭
	//-----------------------------------------------------------------------
    public void OnClick()
    {
        // The windows are swapped in OnClickProcess, which is passed as the fade's callback rather
        // than run directly.
        BlackScene.instance.SetFadeIn(OnClickProcess);
    }

    private void OnClickProcess()
    {
        _objectPVPMenu.SetActive(false);
        _objectDuelMainWindow.SetActive(true);
    }
}
