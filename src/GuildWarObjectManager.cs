/*
 * Drives entry into the guild war screen through a chain of web requests, where each callback
 * starts the next. On enable it hides both windows and, if the player has a guild, asks for match
 * info. A match with a known enemy takes the map path: enemy guild info, members, rankings, then
 * guild war objects. Anything else takes the lobby path. Either path shows its window and then
 * checks daily and season rewards through one shared GuildWarObjectRewardData, and early exits end
 * in a message box, a fade and this object deactivating.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one reward result filled in by the daily or season reward request; an empty goods list is
/// how callers tell there is nothing to show.
/// </summary>
public class GuildWarObjectRewardData
{
    public int _rewardType = 0;
    public int _point = 0;
    public int _ranking = 0;
    public int _seasonNum = 0;

    public List<RandomGoodsBasic> _goodsBasicList = new List<RandomGoodsBasic>();
    
    public void Clear()
    {
        _rewardType = 0;
        _point = 0;
        _ranking = 0;
        _goodsBasicList.Clear();
    }
}

public class GuildWarObjectManager : MonoBehaviour
{
    public GameObject _objectGuildwarLobbyWindow;
    public GameObject _objectGuildwarMapWindow;
    public GameObject _objectSeasonRewardWindow;
    public Transform  _transParent;

    GuildWarObjectRewardData _data = new GuildWarObjectRewardData();
    /// <summary>
    /// Set by OnApplicationQuit, which Unity calls before objects are disabled on quit, so
    /// OnDisable skips its window and audio work during shutdown.
    /// </summary>
    bool _applicationQuit = false;

    void OnEnable()
    {
        GuildwarMatchingCheck();
    }
    void OnApplicationQuit()
    {
        _applicationQuit = true;
    }
    void OnDisable()
    {
        if (_applicationQuit)
            return;

        // Also returns early when LoadingManager.IsNotChangeLevel() is true; only otherwise are
        // both windows hidden and the main lobby music played.
        if (LoadingManager.IsNotChangeLevel())
            return;

        if (_objectGuildwarLobbyWindow != null)
        {
            _objectGuildwarLobbyWindow.SetActive(false);
        }

        if (_objectGuildwarMapWindow != null)
        {
            _objectGuildwarMapWindow.SetActive(false);
        }

        GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
    }

    private void CheckGuildwarRewardAlarm()
    {
        // Starts the reward chain: the alarm request, then the daily reward, then the season
        // reward, each continuing from the previous callback.
        WebServerModule.instance.Request(new GuildwarRewardAlarmRequest(OnCompleteRewardCheck));
    }

    private void OnCompleteRewardCheck()
    {
        CheckDailyReward();
    }

    private void CheckDailyReward()
    {
        _data.Clear();

        // The daily reward is requested only while the global state is open and the reward state
        // is not GBRS_INVALID; otherwise the chain skips straight to the season check.
        if (GuildWarManager.GetGuildWarGlobalStateType() == GuildWarGlobalStateType.GWST_OPEN
            && GuildWarManager.GetGuildwarRewardState() != (int)GuildwarBattleResultState.GBRS_INVALID)
        {
            WebServerModule.instance.Request(new GuildwarDailyRewardRequest(_data, OnCompleteGuildwarDailyRewardRequest));
        }
        else
        {
            CheckSeasonReward();
        }
    }

    void OnCompleteGuildwarDailyRewardRequest()
    {
        // An empty goods list means no daily reward, so the chain moves on without a message box.
        if (_data._goodsBasicList.Count == 0)
        {
            CheckSeasonReward();
        }
        else
        {
            // The localized text is a template whose "@" gets a result word for win, draw or lose;
            // match failures use a different text, and unlisted types just drop the "@".
            string _rewardMsg = LocalTextData.GetLocalText(2998);

            switch ((GuildwarBattleResultState)_data._rewardType)
            {
                case GuildwarBattleResultState.GBRS_WIN:
                    _rewardMsg = _rewardMsg.Replace("@", LocalTextData.GetLocalText(144));
                    break;
                case GuildwarBattleResultState.GBRS_DROW:
                    _rewardMsg = _rewardMsg.Replace("@", LocalTextData.GetLocalText(3044));
                    break;
                case GuildwarBattleResultState.GBRS_LOSE:
                    _rewardMsg = _rewardMsg.Replace("@", LocalTextData.GetLocalText(145));
                    break;
                case GuildwarBattleResultState.GBRS_MATCH_FAIL_MODE1:
                case GuildwarBattleResultState.GBRS_MATCH_FAIL_MODE2:
                case GuildwarBattleResultState.GBRS_MATCH_FAIL_MODE3:
                case GuildwarBattleResultState.GBRS_MATCH_FAIL_MODE4:
                case GuildwarBattleResultState.GBRS_MATCH_FAIL_MODE5:
                    _rewardMsg = LocalTextData.GetLocalText(2956);
                    break;
                // No-entry results take another template, then apply the same win, draw or lose
                // word as the plain results.
                case GuildwarBattleResultState.GBRS_NO_ENTRY_WIN:
                case GuildwarBattleResultState.GBRS_NO_ENTRY_LOSE:
                case GuildwarBattleResultState.GBRS_NO_ENTRY_DROW:
                    _rewardMsg = LocalTextData.GetLocalText(2406);
                    switch ((GuildwarBattleResultState)_data._rewardType)
                    {
                        case GuildwarBattleResultState.GBRS_NO_ENTRY_WIN:
                            _rewardMsg = _rewardMsg.Replace("@", LocalTextData.GetLocalText(144));
                            break;
                        case GuildwarBattleResultState.GBRS_NO_ENTRY_DROW:
                            _rewardMsg = _rewardMsg.Replace("@", LocalTextData.GetLocalText(3044));
                            break;
                        case GuildwarBattleResultState.GBRS_NO_ENTRY_LOSE:
                            _rewardMsg = _rewardMsg.Replace("@", LocalTextData.GetLocalText(145));
                            break;
                    }
                    break;
                default:
                    _rewardMsg = _rewardMsg.Replace("@", string.Empty);
                    break;
            }

            if (FindObjectManager.instance)
            {
                // The box is given this gameObject, and OnMsgOk continues into the season check;
                // without FindObjectManager.instance no box appears and the chain does not
                // continue from here.
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(_rewardMsg,
                                                                            gameObject,
                                                                            MsgBoxType.MSG_SHADOW_OK,
                                                                            0.0f,
                                                                            MsgCommandType.MCT_NONE,
                                                                            string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
        }
    }

    void OnMsgOk()
    {
        CheckSeasonReward();
    }

    void CheckSeasonReward()
    {
        // Cleared before each season check so that goods left over from the daily reward cannot
        // open the season reward window.
        _data.Clear();

        if (GuildWarManager.GetGuildWarGlobalStateType() == GuildWarGlobalStateType.GWST_OPEN
            && GuildWarManager.GetGuildwarSeasonRewardState() != GuildWarSeasonRewardType.GUSRT_NONE)
        {
            WebServerModule.instance.Request(new GuildwarSeasonRewardRequest(_data, OnCompleteGuildwarSeasonRewardRequest));
        }
        else
        {
            // Calling the completion directly with a cleared _data leaves the goods count at zero,
            // so the flow falls through to OnCompleteSeasonRewardRecive, the same as after an
            // empty server reply.
            OnCompleteGuildwarSeasonRewardRequest();
        }
    }

    void OnCompleteGuildwarSeasonRewardRequest()
    {
        if (_data._goodsBasicList.Count != 0)
        {
            BlackScene.instance.SetFadeOut(null, 0.3f);

            if (_objectSeasonRewardWindow != null)
            {
                _objectSeasonRewardWindow.SetActive(true);
                _objectSeasonRewardWindow.SendMessage("SetGuildwarSeasonReward", _data);
            }
        }
        else
        {
           OnCompleteSeasonRewardRecive();
        }       
    }

    void OnCompleteSeasonRewardRecive()
    {      
        // The match entry effect is sent only for a matched guild whose map window is active in
        // the hierarchy; on the lobby path nothing further happens.
        if (GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_MATCH && _objectGuildwarMapWindow.activeInHierarchy)
        {
            _objectGuildwarMapWindow.SendMessage("FirstEnterMatchEffect");
        }
    }
    
    private void GuildwarMatchingCheck()
    {
        _objectGuildwarMapWindow.SetActive(false);
        _objectGuildwarLobbyWindow.SetActive(false);

        // 길드 정보가 있는지 확인
        if (GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() != 0)
        {
            // A guild index of 0 counts as having no guild; otherwise the match info reply
            // continues in OnCompleteMatchingCheck.
            WebServerModule.instance.Request(new OwnerGuildWarMatchInfoRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), gameObject,
                                                                                   OnCompleteMatchingCheck));
        }
        else
        {
            GuildwarObjectExceptionMsg(GuildwarObjectExceptionMsgType.GOEMT_NONE_GUILDMEMBER);
        }
    }

    /// <summary>
    /// Whatever the type, including ones without a case, this method fades the screen and
    /// deactivates this object, so every early exit closes the guild war screen.
    /// </summary>
    void GuildwarObjectExceptionMsg(GuildwarObjectExceptionMsgType _resultType)
    {
        switch (_resultType)
        {
            case GuildwarObjectExceptionMsgType.GOEMT_NOT_FIND_GUILDINFO:
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2905), 
                                                                                null, 
                                                                                MsgBoxType.MSG_SHADOW_OK, 
                                                                                0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                break;
            case GuildwarObjectExceptionMsgType.GOEMT_NONE_GUILDMEMBER:
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3081),
                                                                                null,
                                                                                MsgBoxType.MSG_SHADOW_OK,
                                                                                0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                break;
            case GuildwarObjectExceptionMsgType.GOEMT_NOT_MATCH_GUILDMEMBER:
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2908),
                                                                                null,
                                                                                MsgBoxType.MSG_SHADOW_OK,
                                                                                0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                break;        
        }

        BlackScene.instance.SetFadeOut(null, 0.3f);
        gameObject.SetActive(false);
    }

    void OnCompleteMatchingCheck()
    {
        // The map path needs both a match and a non-zero enemy guild index; a match with no enemy
        // index falls back to the lobby.
        if (GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_MATCH
             && GuildWarManager.GetEnemyGuildIndex() != 0)
        {
            EnterGuildwarMap();
        }              
        else
        {
            EnterGuildwarLobby();
        }       
    }

    void EnterGuildwarMap()
    {
        GuildHomeBasic _basic = GuildManager.GetGuildHomeByIndex(GuildWarManager.GetEnemyGuildIndex());

        // When the enemy guild is not cached, a placeholder holding only its index is inserted
        // first. This gives OnCompleteEnemyGuildInfoRequest, which looks the guild up again
        // without a null check, an entry to read.
        if (_basic == null)
        {
            _basic = new GuildHomeBasic(GuildWarManager.GetEnemyGuildIndex(), string.Empty, string.Empty, string.Empty, 0, 0, 1, 0);
            GuildManager.InsertGuildHome(_basic, false);

            WebServerModule.instance.Request(new GuildInfoRequest(new ShowGuildInfoData(_basic, gameObject, false), OnCompleteEnemyGuildInfoRequest));
        }
        else
        {
            OnCompleteEnemyGuildInfoRequest();
        }              
    }

    void UpdateWindow() {
        BlackScene.instance.SetFadeOut(null, 0.3f);
        gameObject.SetActive(false);
    }

    void OnCompleteEnemyGuildInfoRequest()
    {
        GuildHomeBasic _basic = GuildManager.GetGuildHomeByIndex(GuildWarManager.GetEnemyGuildIndex());

        // The member list is requested only when IsSyncUserList() is true; otherwise the chain
        // continues at once.
        if(_basic.IsSyncUserList())
        {
            WebServerModule.instance.Request(new GuildMemberListRequest(_basic.GetGuildIndex(), OnCompleteEnemyGuildMemberRequest));
        }
        else
        {
            OnCompleteEnemyGuildMemberRequest();
        }
    }

    void OnCompleteEnemyGuildMemberRequest()
    {
        GuildwarRankingBasic _basic = GuildWarManager.GetOwnerGuildRankingBasic();

        if (_basic == null)
        {
            // The player's own ranking is requested with no callback, so the chain does not wait
            // for it; only the enemy ranking request leads on to the object request.
            WebServerModule.instance.Request(new TargetGuildwarRankingRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), null));
        }

        GuildwarRankingBasic _enemyBasic = GuildWarManager.GetGuildwarRankingBasicByIndex(GuildWarManager.GetEnemyGuildIndex());

        if (_enemyBasic == null)
        {
            WebServerModule.instance.Request(new TargetGuildwarRankingRequest(GuildWarManager.GetEnemyGuildIndex(), OnGuildwarObjectRequest));
        }
        else
        {
            OnGuildwarObjectRequest();
        }
    }

    void OnGuildwarObjectRequest()
    {
        WebServerModule.instance.Request(new GuildwarObjectRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(),
                                                                   GuildWarManager.GetEnemyGuildIndex(),
                                                                   gameObject,
                                                                   OnCompleteGuildwarObjectRequest));        
    }

    void OnCreateGuildwarObjectRequest()
    {
        WebServerModule.instance.Request(new GuildwarCreateObjectRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(),
                                                                          gameObject,
                                                                          OnGuildwarObjectRequest));
    }

    void OnCompleteGuildwarObjectRequest()
    {
        _objectGuildwarMapWindow.SetActive(true);
        CheckGuildwarRewardAlarm();
    }

    void EnterGuildwarLobby()
    {
        // As on the map path, the own-ranking request has no callback, and only the lobby info
        // reply continues the flow.
        WebServerModule.instance.Request(new TargetGuildwarRankingRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), null));

        WebServerModule.instance.Request(new GuildwarLobbyInfoRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), 
                                                                      gameObject, 
                                                                      OnCompleteGuildwarLobbyInfoRequest));
    }

    void OnCompleteGuildwarLobbyInfoRequest()
    {
        _objectGuildwarLobbyWindow.SetActive(true);
        CheckGuildwarRewardAlarm();
    }


    void OnClose()
    {
        // While guild deck setting is in progress, closing is passed to the lobby window as
        // OnClickGuildLobby; if the lobby is not active at that moment, the call does nothing.
        if (BattlePlayManager.IsGuildDeckSetting())
        {
            if (_objectGuildwarLobbyWindow.activeInHierarchy)
            {
                _objectGuildwarLobbyWindow.SendMessage("OnClickGuildLobby");
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
