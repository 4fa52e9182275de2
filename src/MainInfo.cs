/*
 * Drives the top info bar. It manages a row of blind transforms that slide in and out, the MyInfo
 * panel, the window title, the back, setting, archive and chat buttons, and a pool of currency
 * buttons laid out in a row. Awake records each blind's scene position as its shown position and
 * then parks the blinds offset by _topStartPos. SetBackGroundType sets buttons, title and
 * currencies for a background and replays the slide-in. LobbyEnter sends web requests, throttled
 * to once a minute, whose callbacks chain further requests. Several private methods, including
 * SetBackGroundType, LobbyEnter and SetMainInfoState, have no caller inside the class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainInfo : MonoBehaviour
{
    public Transform[] _transformTopBlind;		
    public Transform _transformMyInfo;			
    public Transform _objectWindowTitleParent;	
    public GameObject _objectWindowTitle;			
    public GameObject _objectBackButton;			
    public GameObject _objectSettingButton;		
    public GameObject _objectArchiveButton;		
    public GameObject _objectChatButton;			
    public GameObject _objectLobbyArarm;			
    public GameObject _objectTerritoryLootingUserInfo;
    public GameObject _objectMissionButtonCount;	

    public Vector3 _topStartPos;	
    public Vector3 _normalMyInfoPos;
    public Vector3 _moveMyInfoPos;	
    public Vector3 _currencyPos;
    public Vector3 _currencyGap;
    public Vector3 _currencyPosAddDistance;
    public Vector3 _normalTitlePos = new Vector3(-462,-8,0);
    public Vector3 _moveTitlePos = new Vector3(-550,-8,0);

    public Vector3 _defaultTransformPos = new Vector3(25, 293f, 0);

    /// <summary>
    /// Shown positions captured in Awake, index-aligned with _transformTopBlind. SetInPos,
    /// SetOutPos, BlindIn and BlindOut all index this list by blind order.
    /// </summary>
    List<Vector3> _topBlindScenePos = new List<Vector3>();
    /// <summary>
    /// Pool of currency buttons. Inactive entries are reused by GetCurrencyButton, and buttons are
    /// never destroyed here.
    /// </summary>
    List<GameObject> _currencyButtonList = new List<GameObject>();

    private void Awake()
    {
        // Currency position is chosen before the buttons are shown, because ShowUnOtherCurrency
        // lays them out from _selectCurrencyPos.
        SetCurrencyPos(BackgroundType.BG_LOBBY);
        ShowUnOtherCurrency(BackgroundType.BG_LOBBY);

        if (_transformTopBlind != null && _transformTopBlind.Length > 0)
        {
            foreach (Transform _tr in _transformTopBlind)
            {
                _topBlindScenePos.Add(_tr.localPosition);
            }
        }

        // Runs after the capture, so the blinds start hidden; with no blinds, SetOutPos returns
        // early and nothing moves.
        SetOutPos();
        
    }

    /// <summary>
    /// Returns the first inactive pooled button, or instantiates the prefab under this transform
    /// and adds it to the pool. Each caller must activate the button before asking again; otherwise
    /// the same inactive button comes back twice. Every caller here does so.
    /// </summary>
    GameObject GetCurrencyButton()
    {
        int i,max;
        for (i = 0, max = _currencyButtonList.Count; i < max; ++i)
        {
            if (_currencyButtonList[i].activeSelf == true)
            {
                continue;
            }

            return _currencyButtonList[i];
        }

        GameObject _buttonOrigin = Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject)) as GameObject;
        GameObject _gameObject = GameObject.Instantiate(_buttonOrigin, Vector3.zero, Quaternion.identity) as GameObject;
        _gameObject.transform.parent = transform;
        _gameObject.transform.localScale = Vector3.one;
        _gameObject.transform.localPosition = Vector3.zero;

        _currencyButtonList.Add(_gameObject);
        
        return _gameObject;
    }

    void SetCurrencyPos(BackgroundType _backgroundType)
    {
        // Lobby, campaign and special mode start the row at _currencyPosAddDistance; every other
        // background uses _currencyPos.
        if (_backgroundType == BackgroundType.BG_CAMPAIGN || 
            _backgroundType == BackgroundType.BG_SPECIAL_MODE ||
            _backgroundType == BackgroundType.BG_LOBBY
            )
        {
            _selectCurrencyPos = _currencyPosAddDistance;
        }
        else
        {
            _selectCurrencyPos = _currencyPos;
        }
    }

    /// <summary>
    /// Start of the currency row, written only by SetCurrencyPos and read only by
    /// SetCurrencyButtonPosition.
    /// </summary>
    Vector3 _selectCurrencyPos;
    /// <summary>
    /// Places active buttons in pool order, stepping by _currencyGap and skipping inactive ones so
    /// no gaps appear. Example: start (100,0,0), gap (-150,0,0) and three active buttons give x =
    /// 100, -50 and -200.
    /// </summary>
    void SetCurrencyButtonPosition()
    {
        Vector3 _pos = _selectCurrencyPos;
        for (int i = 0, max = _currencyButtonList.Count; i < max; ++i)
        {
            if (_currencyButtonList[i].activeSelf == false)
            {
                continue;
            }

            _currencyButtonList[i].transform.localPosition = _pos;
            _pos += _currencyGap;
        }
    }

    /// <summary>
    /// Hides every pooled button so the next show call can reuse them from index 0.
    /// </summary>
    void InActiveCurrencyButtonList()
    {
        for (int i = 0, max = _currencyButtonList.Count; i < max; ++i)
        {
            _currencyButtonList[i].SetActive(false);
        }
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnDisable() //스테이터스 팝업이 있을경우 씬이동만 하면 종료하기 위해 추가
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Snaps the blinds to their captured positions. It does nothing if Awake captured none.
    /// </summary>
    void SetInPos()
    {
        if (_topBlindScenePos.Count == 0)
            return;

        if (_transformTopBlind != null && _transformTopBlind.Length > 0)
        {
            int _index = 0;
            foreach (Transform _tr in _transformTopBlind)
            {
                _tr.localPosition = _topBlindScenePos[_index++];
            }
        }
    }

    void SetOutPos()
    {
        // Also stops BlindIn, so a pending slide cannot move the bar back after it
        // is hidden.
        StopCoroutine("BlindIn");

        if (_topBlindScenePos.Count == 0)
            return;

        if (_transformTopBlind != null && _transformTopBlind.Length > 0)
        {
            int _index = 0;
            foreach (Transform _tr in _transformTopBlind)
            {
                // Hidden position is the shown position plus _topStartPos. Example: shown
                // (0,300,0) with _topStartPos (0,200,0) gives (0,500,0).
                _tr.localPosition = _topBlindScenePos[_index++] + _topStartPos;
            }
        }
    }
    //=====================================================================================================
    void LobbyEnter()
    {
        // Order of calls: server sync first, then the alarm object is activated, then the review
        // prompt check.
        LobbyEnterSync();

        LobbyEnterByStory();

        LobbyEnterByReview();
    }
    /// <summary>
    /// Time of the last full sync in DateTime ticks; 0 means no sync has happened yet. It is set
    /// only for players whose newbie state is 5, so for others every lobby entry counts as a
    /// refresh.
    /// </summary>
    long _lobbyEnterSyncTicks;
    void LobbyEnterSync()
    {
        // Sync runs only when the lobby's default window is the normal lobby.
        if (LobbyDefaultWindow.GetDefaultWindow() != LobbyDefaultWindowState.NORMAL_LOBBY)
            return;

        PlatformManager.CheckRetryPurchase();

        GameUtil.WebEventIssueCheck();

        bool _refreshFlag = false;
        if(_lobbyEnterSyncTicks != 0)
        {
            System.DateTime now = System.DateTime.Now;
            // Ticks are 100 ns, so dividing by 10,000,000 gives seconds. A refresh happens only
            // after more than 60 seconds: 61 seconds is 610,000,000 ticks, which gives 61 and sets
            // the flag.
            if (((int)((now.Ticks - _lobbyEnterSyncTicks) / 10000000)) <= 1 * 60)
                _refreshFlag = false;
            else
                _refreshFlag = true;
        }
        else
        {
            _refreshFlag = true;
        }

        if(_refreshFlag == true)
        {
            TotalRankingManage.SetInitDictionaryKey();

            WebServerModule.instance.Request(new GlobalDateRequest(GlobalDateRequestComplete));

            // OnFestivalCheckPopup runs as this request's callback on a refresh; without a refresh
            // it is called directly below, so the festival check happens on every normal-lobby
            // entry.
            WebServerModule.instance.Request(new EventDateRequest(OnFestivalCheckPopup));
        }


        if (UserDataManager.UserData.GetNewbieState() == 5)
        {
            if (_refreshFlag == true)
            {
                // Stamped before the requests go out, so entering the lobby again within a minute
                // skips them.
                _lobbyEnterSyncTicks = System.DateTime.Now.Ticks;

                WebServerModule.instance.Request(new OwnerGuildInfoRequest(OnCompleteOwnerGuildInfoRequest));
                WebServerModule.instance.Request(new FriendRequestInvenRequest(null));
                WebServerModule.instance.Request(new FriendInvenRequest(null));
                WebServerModule.instance.Request(new NoticeListRequest(NoticeManager.GetLastIndex(), null));

                ArenaManager.GetArenaPhaseInfo().CheckPhaseState();

                WebServerModule.instance.Request(new PartyRaidHistoryDataRequest(null, false));
                WebServerModule.instance.Request(new CheckAttendanceReward(null));
            }

            // Blinds snap in without the slide animation, and only for newbie state 5.
            SetInPos();
        }

        if (_refreshFlag != true)
            OnFestivalCheckPopup();
    }

    /// <summary>
    /// Callback of OwnerGuildInfoRequest. Guild members go on to a member-list request that
    /// continues in OnCompleteOwnerGuildMemberList. Players without a guild get MyInfo's
    /// CheckGuildCompare now and a request for invitations. The guild-war date check and the
    /// previous-season top-info sync run in both cases.
    /// </summary>
    void OnCompleteOwnerGuildInfoRequest()
    {
        if (GuildManager.IsGuild())
        {
            WebServerModule.instance.Request(new GuildMemberListRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), OnCompleteOwnerGuildMemberList));

            WebServerModule.instance.Request(new GuildwarRewardAlarmRequest(null));
            WebServerModule.instance.Request(new BoardIndexInfoRequest(19, GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), null));
        }
        else
        {
            if (_transformMyInfo != null)
            {
                _transformMyInfo.SendMessage("CheckGuildCompare");
            }

            WebServerModule.instance.Request(new GuildInvitationListRequest(null));
        }

        if (GuildWarStateCheckManager.Instance != null)
        {
            GuildWarStateCheckManager.Instance.CheckStartGuildWarDateInfo(null);
        }

        if ( ModeTopRankingManager.IsModeModeBeforeSeasonTopInfoSync() == false)
        {
            //  이전 시즌 최종상위권 정보를 가져오자.
            WebServerModule.instance.Request(new SelectModeBeforeSeasonTopInfoRequest(null));
        }
    }

    void OnCompleteOwnerGuildMemberList()
    {
        // Only a master or sub-master sends GuildRegisterByGuild; every member then gets
        // CheckGuildCompare on MyInfo.
        if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER ||
            GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
        {
            WebServerModule.instance.Request(new GuildRegisterByGuild(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), null));
        }

        if (_transformMyInfo != null)
        {
            _transformMyInfo.SendMessage("CheckGuildCompare");
        }
    }

    void GlobalDateRequestComplete()
    {
        // The first-lobby-entry block clears its own flag at the end, so it runs once until the
        // flag is set again.
        if (GameDefaultData.IsFirstGameEnterLobby() == true)
        {
            MainQuestHelper.instance.FirstLobbyEnter();

            if (SavingModeControll.instance != null)
                SavingModeControll.instance.SetFirstAutoSavingMode();

            GameDefaultData.SetFirstGameEnterLobby(false);

            // Region info is sent when either a user-selected region or a language differs from
            // -1.
            if (AppLocaleData.GetUserSelectRegion() != -1 || AppLocaleData.GetUserSelectLanguege() != -1)
            {
                PlatformManager.ChangeUserRegionInfo(AppLocaleData.GetSelectRegion().ToString(), AppLocaleData.ConvertLanguegeTypeByBribevelLocale(GameSettingManager.GameSettingData.GetLanguegeType()));
            }
            ArenaTournamentManager.IsPossibleAlarmMessage = true;
        }

        if (UserDataManager.UserData.GetNewbieState() == 5)
        {
            if (UserDataManager.IsConnectEventCheck())
                WebServerModule.instance.Request(new ConnectEventCheck(false, null));
            WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex(), null));
        }

        MainQuestHelper.instance.SetMainQuestButton();

        // The mission count is refreshed only when that object is active in the hierarchy, since
        // SendMessage is sent only then.
        if (_objectMissionButtonCount.activeInHierarchy)
        {
            _objectMissionButtonCount.SendMessage("SetMissionButtonCount");
        }

        PlatformManager.SetPriceLocalization();
    }

    void OnFestivalCheckPopup()
    {
        FestivalManager.Instance.CheckPopup(AutoPopupLocation.APL_LOBBY, true);
        FestivalManager.Instance.CheckExceptionPopup(AutoPopupLocation.APL_LOBBY);

        // The popup is held back while the first-entry flag is still set.
        // GlobalDateRequestComplete clears it, so the outcome depends on which callback runs
        // first.
        if (!GameDefaultData.IsFirstGameEnterLobby())
        {
            FestivalManager.Instance.ShowPopup();
        }

        //로비 버튼 켜주기
        LobbyCheckActiveButton();
    }

    void LobbyCheckActiveButton()
    {
        // Looks up LobbyRightButtonController by name; nothing happens if the manager or that
        // object is missing or inactive.
        if (FindObjectManager.instance)
        {
            GameObject _notifyManager = FindObjectManager.instance.GetObject("LobbyRightButtonController");
            if(_notifyManager && _notifyManager.activeInHierarchy)
            {
                _notifyManager.SendMessage("CheckActiveButton", (int)FestivalType.FT_CHANGE_OBTAIN);
            }
        }
    }

    void LobbyEnterByStory()
    {
        _objectLobbyArarm.SetActive(true);
    }

    void LobbyEnterByReview()
    {
        if (IssueManager.IsActiveReviewAlarm() == true)
        {
            PlatformReviewManager.instance.StartReviewProcess();
        }
    }

    void ShowBackButton(bool _show)
    {
        _objectBackButton.SetActive(_show);
    }

    /// <summary>
    /// Order of steps: the looting info is hidden, the currency start is picked before the currency
    /// row is built from it, and the blind slide is restarted last, after the layout is set.
    /// </summary>
    void SetBackGroundType(BackgroundType _backgroundType)
    {
        SetTerritoryLootingInfo(false);

        SetCurrencyPos(_backgroundType);

        ShowWindowTitle(_backgroundType);

        ShowUnOtherCurrency(_backgroundType);

        ShowButtonByBackgroundType(_backgroundType);

        MainInfoBlind();
    }

    void ShowButtonByBackgroundType(BackgroundType _backgroundType)
    {
        // Setting and archive buttons show only in lobby, campaign and special mode; chat hides
        // only in the tournament waiting room.
        if (_backgroundType == BackgroundType.BG_LOBBY ||
            _backgroundType == BackgroundType.BG_CAMPAIGN ||
            _backgroundType == BackgroundType.BG_SPECIAL_MODE)
        {
            _objectSettingButton.SetActive(true);
            _objectArchiveButton.SetActive(true);
        }
        else
        {
            _objectSettingButton.SetActive(false);
            _objectArchiveButton.SetActive(false);
        }

        if (_backgroundType == BackgroundType.BG_ARENA_TOURNAMENT_WATING_ROOM)
        {
            _objectChatButton.SetActive(false);
        }
        else
        {
            _objectChatButton.SetActive(true);
        }
    }

    /// <summary>
    /// Hides all currency buttons, then for backgrounds outside the exclusion list shows types 8
    /// and 7 and one extra button picked by background. Excluded backgrounds end with no currency
    /// buttons, and the layout step is skipped.
    /// </summary>
    void ShowUnOtherCurrency(BackgroundType _backgroundType)
    {
        InActiveCurrencyButtonList();

        if (_backgroundType != BackgroundType.BG_ARENA
            && _backgroundType != BackgroundType.BG_SHOP
            && _backgroundType != BackgroundType.BG_DUEL_MODE_MAIN
            && _backgroundType != BackgroundType.BG_DECK_SETTING
            && _backgroundType != BackgroundType.BG_TERRITORIAL_DECK_SETTING
            && _backgroundType != BackgroundType.BG_DEVIL_CASTLE
            && _backgroundType != BackgroundType.BG_GUILDWARS
            && _backgroundType != BackgroundType.BG_WORLDBOSS_MODE
            && _backgroundType != BackgroundType.BG_NEWSTAR_DUEL_MODE_MAIN
            && _backgroundType != BackgroundType.BG_NEWSTAR_DUEL_DECK_SETTING
            && _backgroundType != BackgroundType.BG_PARTY_RAID
            && _backgroundType != BackgroundType.BG_ARENA_TOURNAMENT
            && _backgroundType != BackgroundType.BG_ARENA_TOURNAMENT_WATING_ROOM
        )
        {
            // Each button is activated right after it is fetched, so the next GetCurrencyButton
            // call returns a different pooled button.
            GameObject _button01 = GetCurrencyButton();
            if (_button01)
            {
                _button01.SetActive(true);
                _button01.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(8));
                _button01.SendMessage("SetCurrencyShopLink");
            }

            GameObject _button02 = GetCurrencyButton();
            if (_button02)
            {
                _button02.SetActive(true);
                _button02.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(7));
                _button02.SendMessage("SetCurrencyShopLink");
            }


            if (_backgroundType == BackgroundType.BG_ESCORT)
            {
                GameObject _button = GetCurrencyButton();
                if (_button)
                {
                    _button.SetActive(true);
                    _button.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(10));
                    _button.SendMessage("SetCurrencyShopLink");
                }
            }
            else if (_backgroundType == BackgroundType.BG_SPECIAL_MODE)
            {
                // The growth special mode gets no third button; every other special mode adds type
                // 11.
                if (SpecialModeManager.GetCurrentModeType() != SpecialModeType.SMT_GROWTH)
                {
                    GameObject _button = GetCurrencyButton();
                    if (_button)
                    {
                        _button.SetActive(true);
                        _button.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(11));
                        _button.SendMessage("SetCurrencyShopLink");
                    }
                }
            }
            else if (_backgroundType == BackgroundType.BG_TERRITORIALMAP)
            {
                GameObject _button = GetCurrencyButton();
                if (_button)
                {
                    _button.SetActive(true);
                    // The territorial map button takes its element code from the territorial basic
                    // data and gets no shop link, unlike the other buttons here.
                    _button.SendMessage("SetCurrencyElementCode", TerritorialData.GetBasicList()._rewardResourceCode);
                    _button.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(6));
                }
            }
            else
            {
                GameObject _button = GetCurrencyButton();
                if (_button)
                {
                    _button.SetActive(true);
                    _button.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(11));
                    _button.SendMessage("SetCurrencyShopLink");
                }
            }
            SetCurrencyButtonPosition();
        }
    }

    /// <summary>
    /// One button per list entry in list order, each with its own code, type and shop link. An
    /// empty list leaves all buttons hidden, and the layout call then has nothing to place.
    /// </summary>
    void ShowUnOtherCurrencyUseGoodsList(List<TabUseGoods> _list)
    {
        InActiveCurrencyButtonList();

        for (int i = 0, max = _list.Count; i < max; ++i)
        {
            GameObject _buttonObj = GetCurrencyButton();
            if (_buttonObj)
            {
                _buttonObj.SetActive(true);
                _buttonObj.SendMessage("SetCurrencyElementCode", _list[i]._resourceCode);
                _buttonObj.SendMessage("SetCurrencyElementType", _list[i]._elementType);
                _buttonObj.SendMessage("SetCurrencyShopLink");
                _buttonObj.SendMessage("SetResouceTypeShopLink", GameUtil.ParseInt(_list[i]._resourceShopType));
            }
        }

        SetCurrencyButtonPosition();
    }

    /// <summary>
    /// Shows a single button for the currency used to buy the given goods; all others are hidden
    /// first.
    /// </summary>
    void ShowUnOtherCurrencyUseGoodsBuyGoods(GoodsDataBasic _goodsData)
    {
        InActiveCurrencyButtonList();

        GameObject _buttonObj = GetCurrencyButton();
        if (_buttonObj)
        {
            _buttonObj.SetActive(true);
            _buttonObj.SendMessage("SetCurrencyElementCode", _goodsData._buyCode);
            _buttonObj.SendMessage("SetCurrencyElementType", _goodsData._buyType);
            _buttonObj.SendMessage("SetCurrencyShopLink");
        }

        SetCurrencyButtonPosition();
    }

    void ShowWindowTitle(BackgroundType _backgroundType)
    {
        // 0 means no title: a background or special mode type not listed keeps 0, and the generic
        // branch below then hides the title.
        int _textIndex = 0;
        if (_backgroundType == BackgroundType.BG_SHOP)
        {
            _textIndex = 1580;
        }
        else if (_backgroundType == BackgroundType.BG_SOULITEM_SHOP)
        {
            _textIndex = 6623;
        }
        else if (_backgroundType == BackgroundType.BG_ARENA)
        {
            _textIndex = 1352; // PVP 아레나 타이틀
        }
        else if (_backgroundType == BackgroundType.BG_CAMPAIGN)
        {
            _textIndex = 21200; // 메인 스테이지 타이틀
        }
        else if (_backgroundType == BackgroundType.BG_ESCORT)
        {
            _textIndex = 1244; // 에스코트 타이틀
        }
        else if (_backgroundType == BackgroundType.BG_SPECIAL_MODE)
        {
            if (SpecialModeManager.GetCurrentModeType() == SpecialModeType.SMT_RUNE)
                _textIndex = 1442; // 룬의 회랑 타이틀
            if (SpecialModeManager.GetCurrentModeType() == SpecialModeType.SMT_EVENT)
                _textIndex = 1444; // 오늘의 특별 시련 타이틀
            if (SpecialModeManager.GetCurrentModeType() == SpecialModeType.SMT_GROWTH)
                _textIndex = 1443; // 고대의 탑 타이틀
        }
        else if (_backgroundType == BackgroundType.BG_TERRITORIALMAP)
        {
            _textIndex = 1245; // 영지 타이틀
        }
        else if (_backgroundType == BackgroundType.BG_DUEL_MODE_MAIN)
        {
            _textIndex = 2341; // 길드 근거지
        }
        else if (_backgroundType == BackgroundType.BG_DEVIL_CASTLE)
        {
            _textIndex = 3124; // 성의 지하감옥
        }
        else if (_backgroundType == BackgroundType.BG_NEWSTAR_DUEL_MODE_MAIN)
        {
            _textIndex = 2859; // 시즌 매치
        }
        else if (_backgroundType == BackgroundType.BG_PARTY_RAID)
        {
            _textIndex = 6509; // 파티 레이드
        }
        else if (_backgroundType == BackgroundType.BG_ARENA_TOURNAMENT || _backgroundType == BackgroundType.BG_ARENA_TOURNAMENT_WATING_ROOM)
        {
            _textIndex = 1883; // 아레나 토너먼트
        }

        

        // World boss uses the boss's own entrance text. If no boss data is found, the title object
        // is activated without a new SetText call.
        if (_backgroundType == BackgroundType.BG_WORLDBOSS_MODE)
        {
            _objectBackButton.SetActive(true);

            _objectWindowTitle.SetActive(true);
            WorldBossBasic _worldBossBasic = WorldBossData.GetWorldBossBasic(WorldBossManager.BossInfo.BossCode);
            if (_worldBossBasic != null)
            {
                _objectWindowTitle.SendMessage("SetText", _worldBossBasic._entranceTitleText);
            }

            _transformMyInfo.localPosition = new Vector3(0, 1000f, 0);
        }
        else if (_backgroundType == BackgroundType.BG_DECK_SETTING || _backgroundType == BackgroundType.BG_TERRITORIAL_DECK_SETTING || _backgroundType == BackgroundType.BG_NEWSTAR_DUEL_DECK_SETTING)
        {
            _objectBackButton.SetActive(false);

            _objectWindowTitle.SetActive(false);

            _transformMyInfo.localPosition = new Vector3(0, 1000f, 0);
        }
        else if (_backgroundType != BackgroundType.BG_LOBBY )
        {
            _objectBackButton.SetActive(true);

            if (_textIndex != 0)
            {
                _objectWindowTitle.SetActive(true);
                _objectWindowTitle.SendMessage("SetText", LocalTextData.GetLocalText(_textIndex));
            }
            else
                _objectWindowTitle.SetActive(false);

            // The title parent is reset to _normalTitlePos for every non-lobby background handled
            // in this branch.
            _objectWindowTitleParent.localPosition = _normalTitlePos;

            _transformMyInfo.localPosition = new Vector3(0, 1000f, 0);
        }
        else
        {
            _objectWindowTitle.SetActive(false);

            // Returning to the lobby while the back button is still active slides MyInfo to
            // _moveMyInfoPos; otherwise it is placed at _normalMyInfoPos at once. This branch
            // leaves the back button's state unchanged.
            if (_objectBackButton.activeSelf)
            {
                StopCoroutine("MyInfoMove");
                StartCoroutine("MyInfoMove", _moveMyInfoPos);
            }
            else
            {
                _transformMyInfo.localPosition = _normalMyInfoPos;
            }
        }
    }

    
    void MainInfoBlind()
    {
        // Blinds jump to the hidden offset first, so BlindIn always starts from there. Stopping
        // before starting keeps only one slide running.
        SetOutPos();

        StopCoroutine("BlindIn");
        StartCoroutine("BlindIn");
    }

    /// <summary>
    /// Linear interpolation: rate 0 gives _startPos and rate 1 gives _targetPos. Example: start
    /// (0,100,0), target (0,0,0) and rate 0.5 give (0,50,0).
    /// </summary>
    void SetTransformPos(Transform _transform, Vector3 _startPos, Vector3 _targetPos, float _rate)
    {
        _transform.localPosition = _startPos - (_startPos - _targetPos) * _rate;
    }

    IEnumerator BlindIn()
    {
        float _currentTime = 0;
        float _moveSec = 0.3f;

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _moveSec)
            {
                SetInPos();
                break;
            }
            else
            {
                // Ease-in curve over 0.3 seconds. At 0.15 seconds the rate is 1 - cos 45° ≈ 0.29,
                // and it reaches 1 at the end. Once the time passes 0.3 seconds, SetInPos places
                // each blind exactly.
                float _rate = 1.0f - Mathf.Cos((_currentTime / _moveSec) * 90 * Mathf.Deg2Rad);

                // The guard lets the slide run its 0.3 seconds without moving anything when there
                // are no blinds or no captured positions.
                if (_transformTopBlind != null && _transformTopBlind.Length > 0 && _topBlindScenePos.Count > 0)
                {
                    int _index = 0;
                    foreach (Transform _tr in _transformTopBlind)
                    {
                        SetTransformPos(_tr, _topBlindScenePos[_index] + _topStartPos, _topBlindScenePos[_index], _rate);
                        ++_index;
                    }
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Reverse of BlindIn, from shown to hidden on the same curve. It has no caller inside the
    /// class, and its final SetOutPos also stops BlindIn.
    /// </summary>
    IEnumerator BlindOut()
    {
        float _currentTime = 0;
        float _moveSec = 0.3f;

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _moveSec)
            {
                SetOutPos();
                break;
            }
            else
            {
                float _rate = 1.0f - Mathf.Cos((_currentTime / _moveSec) * 90 * Mathf.Deg2Rad);

                if (_transformTopBlind != null && _transformTopBlind.Length > 0 && _topBlindScenePos.Count > 0)
                {
                    int _index = 0;
                    foreach (Transform _tr in _transformTopBlind)
                    {
                        SetTransformPos(_tr, _topBlindScenePos[_index], _topBlindScenePos[_index] + _topStartPos, _rate);
                        ++_index;
                    }
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Linear move over 0.2 seconds from wherever MyInfo is when it starts. The last frame sets
    /// _targetPos exactly, so rounding in the rate cannot leave it short.
    /// </summary>
    IEnumerator MyInfoMove(Vector3 _targetPos)
    {
        float _currentTime = 0;
        float _moveSec = 0.2f;
        Vector3 _startPos = _transformMyInfo.localPosition;

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _moveSec)
            {
                _transformMyInfo.localPosition = _targetPos;
                break;
            }
            else
            {
                float _rate = _currentTime / _moveSec;
                _transformMyInfo.localPosition = _startPos - (_startPos - _targetPos) * _rate;
            }

            yield return null;
        }
    }

    public void OnBackClick()
    {
        BackButtonChecker.instance.OnBackClick();
    }

    void SetMainInfoState(MainInfoState _showType)
    {
        switch (_showType)
        {
            // NONE puts the bar at its default position with the blinds in. DISABLE_ALL only
            // shifts the whole bar 500 up and leaves the blinds as they are. DISABLE_BACKBUTTON
            // restores the position with the blinds out. Other values change nothing.
            case MainInfoState.NONE:
                {
                    transform.localPosition = _defaultTransformPos;
                    SetInPos();
                }break;
            case MainInfoState.DISABLE_ALL:
                {
                    transform.localPosition = _defaultTransformPos + new Vector3(0, 500, 0);
                }break;
            case MainInfoState.DISABLE_BACKBUTTON:
                {
                    transform.localPosition = _defaultTransformPos;
                    SetOutPos();
                }break;
        }
    }

    void SetTerritoryLootingInfo(bool _isSet)
    {
        // SetActiveObject is sent in both cases; the info is filled only when showing.
        _objectTerritoryLootingUserInfo.SendMessage("SetActiveObject", _isSet);

        if(_isSet == true)
        {
            _objectTerritoryLootingUserInfo.SendMessage("SetInfo");
        }
    }
}
