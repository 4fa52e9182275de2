/*
 * Entry button for raid mode in a menu. On each enable it decides whether to show a caution button
 * and which text it carries. When the open mode is 1, the caution explains the campaign stage the
 * user must pass. For any other mode, it shows fixed text 5023. Entering fades the screen in, then
 * opens the raid window and hides the menu.
 */
using UnityEngine;
using System.Text;


////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidModeButtonLink
using System;

public class PartyRaidModeButtonLink : MonoBehaviour
{
    public GameObject _objectPartyRaidWindow;
    public GameObject _objectMenuParent;
    public GameObject _objectCautionButton;
    public GameObject _objectCautionText;
    
    void OnEnable()
    {
        // Hidden by default; in mode 1 it stays hidden once the user's stage is past the limit.
        _objectCautionButton.SetActive(false);
        int openMode = PartyRaidData.GetOpenPartyRaidMode();
        
        // 캠페인 단계 제한
        if (openMode == 1)
        {
            // Both are fixed at 0 and are used for the campaign lookups and the label choice
            // below.
            int modeIndex = 0;
            int extraType = 0;
            int limitStage = PartyRaidData.GetLimitCampaignStage();
            int user = UserCampaignManager.GetStageNumber(modeIndex, extraType);
            
            // Reaching the limit stage is not enough; for example, user stage 10 with limit 10
            // still shows the caution.
            if (user <= limitStage)
            {
                _objectCautionButton.SetActive(true);
                CampaignModeBattleBasic battleBasic = CampaignModeData.Data(modeIndex).GetCampaignBattleBasicByNumber(limitStage, false);
                int chapter = battleBasic._chapterIndex;
                int stage = CampaignModeData.Data(modeIndex).GetChapterStageNumberByNumber(limitStage);
                
                StringBuilder cautionText = new StringBuilder();
                cautionText.Append(LocalTextData.GetLocalText(1467));
                // "$" becomes the season text, and "@" becomes the bracketed label followed by
                // chapter and stage; for example, chapter 2 stage 5 gives "[label] 2-5".
                cautionText = cautionText.Replace("$", CampaignModeData.Data(modeIndex).GetSeasonLocalText());
                
                string extraTypeMessage = string.Empty;
                if(extraType == 0)
                {
                    extraTypeMessage = string.Format("[{0}]", LocalTextData.GetLocalText(1191));
                }
                else
                {
                    extraTypeMessage = string.Format("[{0}]", LocalTextData.GetLocalText(1192));
                }
                
                cautionText = cautionText.Replace("@", string.Format("{2} {0}-{1}", chapter, stage, extraTypeMessage));
                
                
                _objectCautionText.SendMessage("SetText", cautionText.ToString());
            }
        }
        else
        {
            _objectCautionButton.SetActive(true);
            _objectCautionText.SendMessage("SetText", LocalTextData.GetLocalText(5023));
        }
    }

    public void OnClickEnter()
    {
		// The window switch runs as the fade's completion callback, not immediately.
		BlackScene.instance.SetFadeIn(OnClickProcess);
    }
    void OnClickProcess()
    {
		_objectPartyRaidWindow.SetActive(true);
		_objectMenuParent.SetActive(false);
    }
}
