/*
 * Starts campaign battles. QuickStart resolves the last played stage and asks the UI move
 * controller to jump there. StageBattleReady records the selection, sets up BattlePlayManager and
 * starts the battle. CheckCampaignStartStoryTalk then decides whether a story talk plays first.
 * Each path ends in OnEndTalk, which fades and loads the battle view scene; the talk path gets
 * there through the talk window calling "OnEndTalk" back.
 */
using UnityEngine;

public class CampaignStageStarter : MonoBehaviour
{
    public GameObject _objectMsgBox;
    public GameObject _objectLargeTalkWindow;
    public GameObject _objectUiMoveController;

    /// <summary>
    /// Story found by CheckCampaignStartStoryTalk, read again by OnCompleteFadeIn once the fade
    /// completes.
    /// </summary>
    private StoryDataBasic _storyBasic = null;

    private void QuickStart()
    {
        // 시즌 정보 설정
        int _campaignSeasonType = UserCampaignManager.GetLastSelectModeSeason();
        int _stageNum = UserCampaignManager.GetLastPlayStageNumber(_campaignSeasonType);

        // 비정상적인 넘버
        if (CampaignModeData.Data(_campaignSeasonType).GetBattleListCount() < _stageNum)
        {
            // A saved stage number above the season's battle count is clamped to the last battle.
            _stageNum = CampaignModeData.Data(_campaignSeasonType).GetBattleListCount();
        }

        //스테이지 넘버와 챕터 넘버 가져옴
        CampaignModeBattleBasic _battleBasic = CampaignModeData.Data(_campaignSeasonType).GetCampaignBattleBasicByNumber(_stageNum);


        if (_battleBasic == null)
        {
            // 잘못된 넘버
            return;
        }

        // Packs the battle index and last played level into one key: index 12 at level 1 gives
        // 121. This stays unambiguous only while the level is below 10.
        int _stateIndex = (_battleBasic._index * 10) + UserCampaignManager.GetLastPlayStageLevel(_campaignSeasonType);
        
        // 캠페인 line 타입이 있을 경우 타입 구분하여 이동.
        if (_campaignSeasonType == 0)
        {
            // Season 0 targets controller entry 1; every other season targets entry 44.
            _objectUiMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(1, _stateIndex));
        }
        else
        {
            _objectUiMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(44, _stateIndex));
        }
    }

    private void StageBattleReady(CampaignModeBattleBasic _battleBasic)
    {
        GameUtil.Log("StageBattleReady : index = " + _battleBasic._index);

        // 선택 챕터 및 스테이지 넘버 설정.
        UserCampaignManager.SetSelectChapterNumber(_battleBasic._seasonType, _battleBasic._chapterIndex);
        UserCampaignManager.SetCampaignStoryStage(_battleBasic._seasonType);

        // 저장.
        UserCampaignManager.SetLastPlayStageInfo(_battleBasic._seasonType, (int)UserCampaignManager.GetSelectChapterLevel(_battleBasic._seasonType), _battleBasic._index);

        // Battle settings are set before StartBattle. The background map index set here is read
        // again in LoadBattleViewScene to choose the scene's map path.
        BattlePlayManager.SetBackgroundMapIndex(_battleBasic._battleMapIndex);
        BattlePlayManager.SetSimulationSeconds(0);
        BattlePlayManager.SetBattleModeType(CampaignModeData.GetChangeBattleModeTypeBySeasonType(_battleBasic._seasonType));
        BattlePlayManager.SetPlayDataByCampaignSelecter(_battleBasic);
        BattlePlayManager.StartBattle();

        // Only season 0 sends the campaign enter tracking event.
        if (_battleBasic._seasonType == 0)
        {
            //스토리 캠페인 시작 tracking
            AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CAMPAIGN_ENTER, _battleBasic._index, 0);
        }

        CheckCampaignStartStoryTalk(_battleBasic);
    }

    private void CheckCampaignStartStoryTalk(CampaignModeBattleBasic _battleBasic)
    {
        // Without a story for this battle, the talk is skipped and the scene load begins.
        _storyBasic = StoryData.GetCampaignStoryByLargeStory(_battleBasic);

        if (_storyBasic == null)
        {
            OnEndTalk();
            return;
        }
        
        // The talk plays only when this battle's index matches the season's stored story stage.
        if (_battleBasic._index != UserCampaignManager.GetCampaignStoryStage(_battleBasic._seasonType))
        {
            // 인덱스 넘버가 현재 스타트 콜 스킵 할 넘버가 아님.
            OnEndTalk();
            return;
        }

        // The talk is recorded as cleared before the fade, so a later start with the same start
        // code goes straight to OnEndTalk.
        if (UserCampaignManager.IsLargeTalkClear(_battleBasic._seasonType, _storyBasic._startTalkStartCode) == false)
        {
            UserCampaignManager.AddLargeTalkClear(_battleBasic._seasonType, _storyBasic._startTalkStartCode, true);

            BlackScene.instance.SetFadeIn(OnCompleteFadeIn);
            return;
        }
        
        OnEndTalk();
    }

    private void OnCompleteFadeIn()
    {
        if (_storyBasic != null)
        {
            _objectLargeTalkWindow.SetActive(true);
            // The window receives this object and the method name "OnEndTalk" to call when the
            // talk ends.
            _objectLargeTalkWindow.SendMessage("SetTalkValue", new LargeTalkValue(_storyBasic.GetStartTalkList(), gameObject, "OnEndTalk",false));
        }
        else
        {
            OnEndTalk();
        }
    }

    private void OnEndTalk()
    {
        BlackScene.instance.SetFadeIn(LoadBattleViewScene);
    }

    private void LoadBattleViewScene()
    {
        GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
        LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
    }
}
