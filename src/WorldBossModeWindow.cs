/*
 * Runs the world boss lobby screen. Enabling it plays the boss music, hides the sliding menus and
 * starts a chain of server requests that ends in EnableEvent, which loads the boss data and hands
 * control to the lobby creator. StartEnterProcess then fades the menus back in and steps through
 * popups in a fixed order: reward pickup, boss story, revive alarm, group change notice, and
 * finally SetLobbyInfo, which fills the lobby and starts the group ranking list. _worldBossBasic,
 * set by EnableEvent, is shared by the story, mission notice and battle entry steps. The click
 * handlers open child windows or send the battle entry request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldBossModeWindow : MonoBehaviour
{
    public GameObject _objectLargeTalkWindow;
    public GameObject _objectWorldBossLobbyCreator;
    public GameObject _objectRewardListWindow;
    public GameObject _objectTopRankingWindow;
    public GameObject _objectPopularCharWindow;
    public GameObject _objectBossInfoWindow;
    public GameObject _objectBossTrainingWindow;
    public GameObject _objectBossPointRefreshWindow;
    public GameObject _objectLobbyInfo;
    public GameObject _objectMyGroupRankingList;
    public GameObject _objectCompleteAlram;
    public GameObject _objectGetReward;
    public GameObject _objectRankRefresh;
    public GameObject _objectBossTypeIcon;
    public GameObject _objectMissionNoticeText;
    public GameObject _objectEnterButton;
    /// <summary>
    /// Menu objects slid out with SetHide on enable and back in with SetShow once the
    /// StartEnterProcess fade completes; the loops send to every element, so each entry must be
    /// assigned.
    /// </summary>
    public GameObject[] _objectMoveMenu;

    /// <summary>
    /// Set by EnableEvent from the current boss code and null until then; OnClickBattleEnter does
    /// nothing while it is null.
    /// </summary>
    private WorldBossBasic _worldBossBasic;
    /// <summary>
    /// Records which failure message box is open, so OnMsgOk knows whether to reload the lobby or
    /// close the window.
    /// </summary>
    private WorldBossLobbyMsgType _msgType;
    /// <summary>
    /// Group and mission rewards of the current pickup. ClearRewardInfo replaces both with fresh
    /// instances, and a type other than RGT_NONE marks that the reward arrived.
    /// </summary>
    private RandomGoodsBasic _groupRewardBasic = new RandomGoodsBasic();
    private RandomGoodsBasic _missionRewardBasic = new RandomGoodsBasic();
    /// <summary>
    /// Total score rewards go only to the reward window. _rewardGoodsList gathers every reward of
    /// all three kinds as a queue that CreateViewer empties one item at a time.
    /// </summary>
    private List<RandomGoodsBasic> _totalScoreRewardList = new List<RandomGoodsBasic>();
    private List<RandomGoodsBasic> _rewardGoodsList = new List<RandomGoodsBasic>();

    #region Button Event

    public void OnClickRewardList()
    {
        _objectRewardListWindow.SetActive(true);
        _objectRewardListWindow.SendMessage("SelectTabIndex", GameUtil.ParseInt(0));
    }

    public void OnClickTopRanking()
    {
        _objectTopRankingWindow.SetActive(true);
    }

    public void OnClickPopularChar()
    {
        // Attack bosses open the popular character window on tab 2 and defence bosses on tab 3;
        // any other type gets -1 and the window is not opened.
        int tabType = GetPopularCharTabType();
        if (tabType != -1)
        {
            _objectPopularCharWindow.SetActive(true);
            _objectPopularCharWindow.SendMessage("SelectTabIndex", GameUtil.ParseInt(tabType));
        }
    }

    public void OnClickBossInfo()
    {
        _objectBossInfoWindow.SetActive(true);
    }

    public void OnClickBossTraining()
    {
        // Lab info is fetched from the server only while the cached list is empty; once it is
        // filled, clicks open the window straight away.
        if (WorldBossManager.BossLabInfoList.Count == 0)
        {
            WebServerModule.instance.Request(new WorldBossLabInfoRequest(new WebRequestBasic.RequestCompleteDelegate(OnCompleteBossLabInfo)));
        }
        else
        {
            OnCompleteBossLabInfo();
        }
    }

    void OnCompleteBossLabInfo()
    {
        // Both points are reset to zero before the training window is activated.
        WorldBossManager.DefaultPoint = 0;
        WorldBossManager.PlayPoint = 0;

        _objectBossTrainingWindow.SetActive(true);
    }

    public void OnClickPointRefresh()
    {
        _objectBossPointRefreshWindow.SetActive(true);
    }

    public void OnClickBattleEnter()
    {
        if (_worldBossBasic == null)
        {
            return;
        }

        // Entry is requested only while time remains; at zero or below, the click is ignored.
        if (WorldBossManager.RemainSeconds > 0)
        {
            WebServerModule.instance.Request(new WorldBossBattleEnterRequest(this.gameObject, new WebRequestBasic.RequestCompleteDelegate(OnCompleteBattleEnterRequest)));
        }
    }

    #endregion

    int GetPopularCharTabType()
    {
        switch ((WorldBossType)_worldBossBasic._bossType)
        {
            case WorldBossType.WBT_ATTACK: return 2;
            case WorldBossType.WBT_DEFENCE: return 3;
        }

        return -1;
    }

    void OnCompleteBattleEnterRequest()
    {
		// The map index is set first because LoadBattleViewScene reads it back through
		// GetBackgroundMapIndex to choose the loading map path. The battle starts before the fade,
		// and the scene loads only when the fade-in completes.
		BattlePlayManager.SetBackgroundMapIndex(_worldBossBasic._battleMapIndex);

        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_WORLD_BOSS, true);
        BattlePlayManager.SetPlayDataByWorldBossMode(_worldBossBasic);

        BattlePlayManager.StartBattle();

        BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(LoadBattleViewScene));
    }

    void LoadBattleViewScene()
    {
        GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");

		LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
        
    }


    //------------------------------------------------------------------------------------------------
    // MonoBehaviour Method

    void OnEnable()
    {
        GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeWorldBoss);

        // Menus are hidden at once, before any data arrives; only OnCompleteBlackSceneFadeIn
        // brings them back.
        MenuHideProcess();
        RequestWorldBossInfo();
    }

    void OnDisable()
    {
        // Stops a pending EnableEvent, which was started by name and so can be stopped here.
        StopAllCoroutines();

        // The main lobby music plays only when IsNotChangeLevel returns false; otherwise the
        // current track is left as it is.
        if (LoadingManager.IsNotChangeLevel() == false)
        {
            GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
        }
    }

    void OnClose()
    {
        _objectBossTrainingWindow.SetActive(false);
        _objectWorldBossLobbyCreator.SetActive(false);
        _objectBossPointRefreshWindow.SetActive(false);
                
        // Deactivating this object last also runs OnDisable, which stops coroutines and handles
        // the music.
        gameObject.SetActive(false);
    }

    void RequestWorldBossInfo()
    {
        WebServerModule.instance.Request(new WorldBossInfoRequest(this.gameObject, new WebRequestBasic.RequestCompleteDelegate(OnCompleteBossInfoRequest)));
    }

    void OnCompleteBossInfoRequest()
    {
        // The user info and history requests have no completion callback; only the cut line
        // request continues the chain, into StartEnableEvent.
        WebServerModule.instance.Request(new WorldBossUserInfoRequest(null));
        WebServerModule.instance.Request(new WorldBossHistoryRequest(null));
        WebServerModule.instance.Request(new WorldBossPrevGroupCutLinePointRequest(new WebRequestBasic.RequestCompleteDelegate(StartEnableEvent)));
    }

    void StartEnableEvent()
    {
        StartCoroutine("EnableEvent");
    }

    IEnumerator EnableEvent()
    {
        yield return null;

        // After one frame, the boss data is resolved from the code in BossInfo. If no entry
        // matches, _worldBossBasic becomes null and the lobby creator is never shown.
        _worldBossBasic = WorldBossData.GetWorldBossBasic(WorldBossManager.BossInfo.BossCode);

        if (_worldBossBasic == null)
        {
            yield break;
        }

        _objectWorldBossLobbyCreator.SetActive(true);
        _objectWorldBossLobbyCreator.SendMessage("SetWorldBossLobby", this.gameObject);
    }

    void StartEnterProcess()
    {
        // The fade runs for 0.2 seconds. Its callback shows the menus and starts the popup
        // sequence with ShowReward.
        BlackScene.instance.SetFadeOut(new BlackScene.FadeCompleteDelegate(OnCompleteBlackSceneFadeIn), 0.2f);
    }

    void OnCompleteBlackSceneFadeIn()
    {
        MenuShowProcess();
        ShowReward();
    }

    void MenuHideProcess()
    {
        for (int i = 0, length = _objectMoveMenu.Length; i < length; i++)
        {
            _objectMoveMenu[i].SendMessage("SetHide", 0.0f);
        }
    }

    void MenuShowProcess()
    {
        for (int i = 0, length = _objectMoveMenu.Length; i < length; i++)
        {
            _objectMoveMenu[i].SendMessage("SetShow", 0.0f);
        }
    }

    void ShowReward()
    {
        // When a reward is waiting, the lists are cleared before the request, so
        // SetTotalPointReward, SetGroupReward and SetMissionReward fill them for this pickup only.
        if (WorldBossManager.UserInfo.IsRewardAcquire)
        {
            ClearRewardInfo();
            WebServerModule.instance.Request(
                new WorldBossRewardRequest(this.gameObject,
                new WebRequestBasic.RequestCompleteDelegate(OnCompleteGetRewardRequest)));
        }
        else
        {
            ShowBossStory();
        }
    }

    void ShowBossStory()
    {
        // The stored story code is keyed by boss code and user index, and GetInt yields 0 when no
        // key exists, so each story code plays once per boss and user.
        int prevStoryCode = PlayerPrefs.GetInt("_worldboss_story_" + _worldBossBasic._bossCode + "_" + UserDataManager.UserData.GetUserIndex());
        GameUtil.LogWarning("BossCode " + _worldBossBasic._bossCode + " _bossStoryCode : " + prevStoryCode + " _worldBossBasic._bossStoryCode : " + _worldBossBasic._bossStoryCode);
        if (prevStoryCode != _worldBossBasic._bossStoryCode)
        {
            prevStoryCode = _worldBossBasic._bossStoryCode;
            StoryDataBasic storyDataBasic = StoryData.GetStoryDataBasicByCode(prevStoryCode);

            // With no story data the code is not saved, so the lookup is tried again on the next
            // visit.
            if (storyDataBasic == null)
            {
                ShowMissionComplete();
                return;
            }

            _objectLargeTalkWindow.SetActive(true);
            // The talk window is given this object and the method name ShowMissionComplete to
            // continue the sequence.
            _objectLargeTalkWindow.SendMessage("SetTalkValue",
                new LargeTalkValue(storyDataBasic.GetStartTalkList(), this.gameObject,
                "ShowMissionComplete",
                true, false));

            // The code is saved as soon as the window opens, not when the talk ends.
            PlayerPrefs.SetInt("_worldboss_story_" + _worldBossBasic._bossCode + "_" + UserDataManager.UserData.GetUserIndex(), prevStoryCode);
            PlayerPrefs.Save();
        }
        else
        {
            ShowMissionComplete();
        }
    }

    void ShowMissionComplete()
    {
        // Runs only when WorldBossPrevCount differs from WorldBossReviveCount.
        if (WorldBossManager.WorldBossPrevCount != WorldBossManager.WorldBossReviveCount)
        {
            // The saved value packs boss index and revive count as index * 100 + count. For boss
            // index 7 and count 3 it is 703, decoded as 703 / 100 = 7 and 703 % 100 = 3. The two
            // parts stay separate only while the count is between 0 and 99.
            int bossIndex = PlayerPrefs.GetInt("_worldboss_revive_count_" + UserDataManager.UserData.GetUserIndex());
            int saveBossIndex = bossIndex / 100;
            int prevBossIndex = bossIndex % 100;

            // The alarm shows only when this pair was not saved yet. Both branches store the
            // current pair and set WorldBossPrevCount to the revive count, so the alarm appears
            // once per pair.
            if (prevBossIndex != WorldBossManager.WorldBossReviveCount || saveBossIndex != (int)WorldBossManager.BossInfo.BossIndex)
            {
                WorldBossManager.WorldBossPrevCount = WorldBossManager.WorldBossReviveCount;
                PlayerPrefs.SetInt("_worldboss_revive_count_" + UserDataManager.UserData.GetUserIndex(), (int)WorldBossManager.BossInfo.BossIndex * 100 + WorldBossManager.WorldBossPrevCount);

                PlayerPrefs.Save();
                _objectCompleteAlram.SetActive(true);
                _objectCompleteAlram.SendMessage("SetEventTrigger", this.gameObject);
            }
            else
            {
                WorldBossManager.WorldBossPrevCount = WorldBossManager.WorldBossReviveCount;
                PlayerPrefs.SetInt("_worldboss_revive_count_" + UserDataManager.UserData.GetUserIndex(), (int)WorldBossManager.BossInfo.BossIndex * 100 + WorldBossManager.WorldBossPrevCount);
                PlayerPrefs.Save();

                ShowChangeGroup();
            }
        }
        else
        {
            ShowChangeGroup();
        }
    }

    void ShowChangeGroup()
    {
        // A nonzero PrevTypeGroup opens the rank refresh notice once per boss index, since that
        // index is stored after the notice is shown. The method returns after opening it;
        // otherwise it goes on to SetLobbyInfo.
        if (WorldBossManager.UserInfo.PrevTypeGroup != 0)
        {
            int bossIndex = PlayerPrefs.GetInt("_worldboss_group_change_" + UserDataManager.UserData.GetUserIndex());

            if (bossIndex != (int)WorldBossManager.BossInfo.BossIndex)
            {
                _objectRankRefresh.SetActive(true);
                _objectRankRefresh.SendMessage("SetEventTrigger", this.gameObject);

                PlayerPrefs.SetInt("_worldboss_group_change_" + UserDataManager.UserData.GetUserIndex(), (int)WorldBossManager.BossInfo.BossIndex);
                PlayerPrefs.Save();

                return;
            }
        }

        SetLobbyInfo();
    }

    void SetLobbyInfo()
    {
        // The enter button is enabled only while the boss has health left. The ranking list's
        // Initialize starts its group ranking request.
        _objectEnterButton.SendMessage("SetButtonEnable", WorldBossManager.BossInfo.CurrentHealth > 0);
        SetMissionNotice();
        _objectLobbyInfo.SendMessage("SetInfo");
        _objectMyGroupRankingList.SendMessage("Initialize");
    }

    void SetMissionNotice()
    {
        WorldBossTypeBasic tBasic = WorldBossData.GetWorldBossTypeBasic(_worldBossBasic._bossType);
        if (tBasic != null)
        {
            _objectBossTypeIcon.SendMessage("ChangeSpriteByPath", tBasic._bossTypeIconPath);
        }

        // The tip text switches to the completed version once BossInfo reports the mission
        // complete.
        _objectMissionNoticeText.SendMessage("SetText",
            WorldBossManager.BossInfo.IsMissionComplete() == false ? _worldBossBasic._lobbyTipText : _worldBossBasic._lobbyCompleteTipText);
    }

    void OnFailedMissionComplete()
    {
        // Without a FindObjectManager instance no box opens, and _msgType keeps its earlier value.
        if (FindObjectManager.instance)
        {
            _msgType = WorldBossLobbyMsgType.WBLMT_MISSION_COMPLETE;
            FindObjectManager.instance.SetMessageBox(
                new MessageBoxData(LocalTextData.GetLocalText(2751),
                this.gameObject,
                MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,
                "GUI1*textbar_char1"));
        }
    }

    void OnFailedTimeOut()
    {
        if (FindObjectManager.instance)
        {
            _msgType = WorldBossLobbyMsgType.WBLMT_TIME_OUT;
            FindObjectManager.instance.SetMessageBox(
                new MessageBoxData(LocalTextData.GetLocalText(4001),
                this.gameObject,
                MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,
                "GUI1*textbar_char1"));
        }
    }

    void OnMsgOk()
    {
        switch (_msgType)
        {
            case WorldBossLobbyMsgType.WBLMT_MISSION_COMPLETE:
                // Mission complete reloads the boss info and then refreshes the lobby through
                // SetLobbyInfo; time out closes the whole window.
                WebServerModule.instance.Request(new WorldBossInfoRequest(this.gameObject, new WebRequestBasic.RequestCompleteDelegate(SetLobbyInfo)));
                break;

            case WorldBossLobbyMsgType.WBLMT_TIME_OUT:
                OnClose();
                break;
        }
    }

    void SetLobbyMessageType(WorldBossLobbyMsgType _type)
    {
        _msgType = _type;
    }

    void SetTotalPointReward(RandomGoodsBasic _basic)
    {
        _totalScoreRewardList.Add(_basic);
        _rewardGoodsList.Add(_basic);
    }

    void SetGroupReward(RandomGoodsBasic _basic)
    {
        // The fields are copied into the instance ClearRewardInfo made for this request. Its _type
        // tells OnCompleteGetRewardRequest whether a group reward came.
        _groupRewardBasic._type = _basic._type;
        _groupRewardBasic._code = _basic._code;
        _groupRewardBasic._count = _basic._count;

        _rewardGoodsList.Add(_basic);
    }

    void SetMissionReward(RandomGoodsBasic _basic)
    {
        _missionRewardBasic._type = _basic._type;
        _missionRewardBasic._code = _basic._code;
        _missionRewardBasic._count = _basic._count;

        _rewardGoodsList.Add(_basic);
    }

    void OnCompleteGetRewardRequest()
    {
        // The reward window opens if any of the three kinds arrived; if none did, the sequence
        // moves on to the boss story.
        if (_totalScoreRewardList.Count > 0 || _groupRewardBasic._type != RandomGoodsType.RGT_NONE || _missionRewardBasic._type != RandomGoodsType.RGT_NONE)
        {
            _objectGetReward.SetActive(true);
            _objectGetReward.SendMessage("SetEventTrigger", this.gameObject);
            _objectGetReward.SendMessage("SetTotalReward", _totalScoreRewardList);

            _objectGetReward.SendMessage("SetGroupReward", _groupRewardBasic);
            _objectGetReward.SendMessage("SetMissionReward", _missionRewardBasic);
        }
        else
        {
            ShowBossStory();
        }
    }

    void ClearRewardInfo()
    {
        _totalScoreRewardList.Clear();
        _rewardGoodsList.Clear();
        _groupRewardBasic = new RandomGoodsBasic();
        _missionRewardBasic = new RandomGoodsBasic();
    }

    /// <summary>
    /// Starts viewing the rewards one by one; with nothing queued, it goes straight to the boss
    /// story.
    /// </summary>
    void ShowRewardViewer()
    {
        if (_rewardGoodsList.Count > 0)
        {
            CreateViewer(_rewardGoodsList[0]);
        }
        else
        {
            ShowBossStory();
        }
    }

    /// <summary>
    /// Removes the head of the queue before showing it. The viewer is given OnCloseRewardViewer,
    /// which shows the next item until the queue is empty and then moves on to ShowBossStory.
    /// Without a FindObjectManager, the item is still removed and no viewer or callback follows.
    /// </summary>
    void CreateViewer(RandomGoodsBasic _rewardBasic)
    {
        _rewardGoodsList.Remove(_rewardBasic);
        if (FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetViewer(
                    new ViewerCardInfo(_rewardBasic._type, _rewardBasic._code, _rewardBasic._count, 0, 0, null, this.gameObject, "OnCloseRewardViewer", true, 0));
        }
    }

    void OnCloseRewardViewer()
    {
        if (_rewardGoodsList.Count > 0)
        {
            CreateViewer(_rewardGoodsList[0]);
        }
        else
        {
            ShowBossStory();
        }
    }
}
