/*
 * Handles the battle-repeat button and passes battle-start results on to the repeat settings
 * window. OnClickRepeatSettingButton opens the window only after three checks pass: repeat is
 * unlocked, a campaign stage has a three-star clear, and the duel is not restartable. The first
 * two checks show a message box when they fail, and the third returns silently. The other handlers
 * are private and are reached by message name; each acts only while the window is open, except the
 * screen-lock refresh.
 */
using UnityEngine;
using System;

// =====================================
// 
// 전투 반복 셋팅 화면 관리하기
// 
// =====================================

public class BattleReadyExtendBattleRepeat : MonoBehaviour
{
    public GameObject _objectRepeatSettingWindow;
    public GameObject _objectScreenLockObject;


    // 전투반복 해금 체크 / 해제
    public void OnClickRepeatSettingButton()
    {
        // 전투 반복 해금 체크
        if (GameDefaultData.IsAbleBattleRepeat() == false)
        {
            // The locked message is the phrase, text 30000, a space and a target line; the target
            // is text 1495 with "$" replaced by the season text and "@" by "chapter-stage", for
            // example "2-5".
            string _phrase = LocalTextData.GetLocalText(2299);

            CampaignModeBattleBasic  _mode_basic =  CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(GameDefaultData.Data._battleRepeatOpenCampaignStage, false);
            // If the unlock stage cannot be found, text 2799 is shown instead of the stage hint.
            if(_mode_basic != null)
            {
                int _chapter_index = _mode_basic._chapterIndex;
                int _stage_index = CampaignModeData.Data(0).GetChapterStageNumberByNumber(GameDefaultData.Data._battleRepeatOpenCampaignStage);
                               
                string _target = LocalTextData.GetLocalText(1495);
                string _tnum = string.Format("{0}-{1}", _chapter_index, _stage_index);

                _target = _target.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText());
                _target = _target.Replace("@", _tnum);

                // Message boxes appear only when FindObjectManager.instance exists; otherwise the
                // click does nothing visible.
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(_phrase + LocalTextData.GetLocalText(30000) + " " + _target, null,
                        MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,
                        "GUI1*textbar_char1"));
                }
            }
            else
            { 
                if(FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null,
                    MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,
                    "GUI1*textbar_char1"));
                }
            }
            // A locked repeat always ends here, whether or not a message was shown.
            return;
        }

        if (BattlePlayManager.IsCampaignBattleModeAllSeason() == true)
        {         
            CampaignModeBattleBasic _modeDetailBasic = BattlePlayManager.GetCampaignModeBattleBasic();
            // The star count is looked up for the current season, the selected chapter level and
            // the current stage number.
            int _clearRank = UserCampaignManager.GetStageClearStar(_modeDetailBasic._seasonType, (int)UserCampaignManager.GetSelectChapterLevel(_modeDetailBasic._seasonType), BattlePlayManager.GetCampaignModeBattleBasicStageNumber());
            // Any clear other than exactly 3 stars blocks repeat in campaign battles.
            if(_clearRank != 3)
            {
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2453), null,
                        MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,
                        "GUI1*textbar_char1"));
                }
                return;
            }
        }


        // A restartable duel returns silently, without opening the window or showing a message.
        if (BattlePlayManager.IsDuelRestartable() == true)
        {
            return;
        }

        _objectRepeatSettingWindow.SetActive(true);
    }

    void OnCompleteBattleRepeatStart()
    {
        // Closes the window only if it is active, then refreshes the screen lock regardless.
        if (_objectRepeatSettingWindow != null && _objectRepeatSettingWindow.activeInHierarchy == true)
        {
            _objectRepeatSettingWindow.SetActive(false);
        }

        if (_objectScreenLockObject != null)
        {
            _objectScreenLockObject.SendMessage("UpdateScreenLock");
        }
    }

    void OnFailBattleStart()
    {
        if (_objectRepeatSettingWindow != null && _objectRepeatSettingWindow.activeInHierarchy == true)
        {
            // The failure is passed on only to an open window, so a closed window does not react
            // to a failed start.
            _objectRepeatSettingWindow.SendMessage("OnFailBattleRepeatStart");
        }
    }
	
	void UpdateAPRecharge()
	{
		// AP recharge updates are likewise forwarded only while the window is active.
		if(_objectRepeatSettingWindow != null && _objectRepeatSettingWindow.activeInHierarchy == true)
		{
			_objectRepeatSettingWindow.SendMessage("UpdateAPRecharge");
		}
	}
}
