/*
 * Drives the territory lobby screen: it opens its child windows, switches between the user's own
 * territory and an enemy's for looting or revenge, and starts the defence and replay battle modes
 * reached from a tile. Most actions send a server request, and the completion callback then
 * updates the UI. UI updates go through SendMessage to sibling objects and to other components on
 * this GameObject, such as SetObject and ChangeBackgroundType. On enable it requests the
 * inventory, and only that reply runs EnableEvent and then ProcessOpen. Looting, revenge and
 * current-owner state live in static TerritorialManager fields, which InitData points back at the
 * user. Reward results are gathered in private fields and shown one viewer at a time, then in the
 * expertise window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerritorialExpansion : MonoBehaviour
{
    public GameObject _objectMainInfo;                  // 메인 정보
    public GameObject _objectShopWindow;                // 영토 상점
    public GameObject _objectLargeTalkWindow;           // 대화창
    public GameObject _objectTerritorialList;           // 영토 오브젝트 리스트
    public GameObject _objectTerritoryDefenceRelocationWindow;  // 영토 전투창
    public GameObject _objectLogView;                   // 영토 점령 일지
    public GameObject _objectInterface;                 // 영토 인터페이스 UI
    public GameObject _objectRewardListWindow;          // 영토 보상 목록
    public GameObject _objectTerritorialObjectInfo;     // 영토 오브젝트 정보창
    public GameObject _objectTerritoryExpertReward;     // 영토 방어 전투 숙련도
    public GameObject _objectTutorialButton;            // 영토 튜토리얼 버튼
    public GameObject _objectReSearchButton;            // 약탈 재탐색
    private GameObject _objectNewbieWindow;             // 영토 신입 튜토리얼 대화창

    /// <summary>
    /// Tile chosen last by OnItemClick or RefreshObjectInfo; it is handed to the info window only
    /// when the object info request completes.
    /// </summary>
    private TerritoryInvenBasic _onClickInvenBasic;

    /// <summary>
    /// Holds only the last value passed to AddResultExpert; OnDisable resets it to 0.
    /// </summary>
    private int _rewardExpert = 0;                      // 결과 숙련도
    /// <summary>
    /// Queue of goods rewards; CreateViewer removes each entry before showing it, so the viewer
    /// chain moves forward one entry per close.
    /// </summary>
    private List<RandomGoodsBasic> _listResultGoods = new List<RandomGoodsBasic>(); // 결과 재화
    /// <summary>
    /// Set by OnReturnRewardComplete; OnRewardExpert shows nothing while this is null.
    /// </summary>
    private TerritoryInvenBasic _rewardInvenBasic;      // 보상 오브젝트

    // 약탈 일지 클릭.
    public void OnClickBattleLogButton()
    {
        _objectLogView.SetActive(true);
    }

    // 교역소 상점 버튼.
    public void OnClickTradingPostButton()
    {
        // The shop window is opened only in OnCompleteShopOpen, after the server answers.
        WebServerModule.instance.Request(new TerritoryShopOpenRequest(OnCompleteShopOpen));
    }

    // 보상 목록 버튼.
    public void OnClickRewardListButton()
    {
        _objectRewardListWindow.SetActive(true);
    }

    // 전리품 강탈.
    public void OnClickLooting()
    {
        // Without an active territory no request is sent, and a localized message is shown if
        // FindObjectManager exists.
        if (TerritorialManager.CheckActiveTerritory())
            WebServerModule.instance.Request(new TerritoryEnemyInvenRequest(OnCompleteLootingRequest));
        else if (FindObjectManager.instance)
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2639)));
    }

    // 약탈 나왔을 때.
    public void OnClickReturnMyTerritory()
    {
        // InitData resets the static looting, revenge and owner fields to the user before the
        // lobby state switch and the tile refresh that follow.
        SetLootingInfo(false);

        InitData();

        _objectTerritorialList.SendMessage("OnLootingBlackFade", false);
        gameObject.SendMessage("SetObject", TerritoryLobbyState.TLS_MY_TERRITORY);
        _objectTerritorialList.SendMessage("SetItem");
    }

    // 약탈 재탐색.
    public void OnClickReSearch()
    {
        // Both checks run only when FindObjectManager exists; without it the request is sent
        // unchecked.
        if (FindObjectManager.instance)
        {
            // 영토 청소 카운트.
            int iTerritoryClearCount = UserDataManager.DailyData.GetTerritoryClearCount();
            // Zero or fewer remaining daily clears stops the search with a message.
            if (iTerritoryClearCount <= 0)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2670)));
                return;
            }

            // 선금이 재화보다 클 때 메시지 박스.
            if (TerritorialData.GetBasicList().GetRefreshGold() > UserDataManager.UserData.GetGold())
            {
                FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));
                return;
            }
        }

        // The button animation starts before the request; both the complete and failed handlers
        // send SetButton back to the button.
        _objectReSearchButton.SendMessage("PlayAnimation");

        WebServerModule.instance.Request(new TerritorySearchEnemyInvenRequest(gameObject, OnCompleteReSearchRequest));
    }

    // 상점 열기.
    private void OnCompleteShopOpen()
    {
        _objectShopWindow.SetActive(true);
        _objectShopWindow.SendMessage("CreateTerritoryTradeShop");
        _objectShopWindow.SendMessage("CurrentSelectIndex", GameUtil.ParseInt(0));
    }

    // 약탈 상대 찾기 완료.
    private void OnCompleteLootingRequest()
    {
        // Enters the enemy view in this order: looting info on, black overlay fading in, lobby
        // state set to looting, tiles rebuilt.
        SetLootingInfo(true);

        _objectTerritorialList.SendMessage("OnLootingBlackFade", true);
        gameObject.SendMessage("SetObject", TerritoryLobbyState.TLS_LOOTING);
        // Re-search is offered only for ordinary looting; while a revenge battle index is set, the
        // button is hidden.
        _objectReSearchButton.SetActive(TerritorialManager.RevengeBattleIndex == 0);
        _objectTerritorialList.SendMessage("SetItem");

        // A pending looting object index opens that tile's info at once and is then cleared, so a
        // later call does not open it again.
        if (TerritorialManager.LootingObjectIndex != 0)
        {
            OnItemClick(TerritorialManager.GetTerritoryInvenBasicByObjectIndex(TerritorialManager.LootingObjectIndex));
            TerritorialManager.LootingObjectIndex = 0;
        }
    }

    // 약탈 재탐색 완료.
    private void OnCompleteReSearchRequest()
    {
        // Only the button is reset here; the lobby state and overlay set by the first search stay
        // as they are.
        _objectReSearchButton.SendMessage("SetButton");

        SetLootingInfo(true);

        _objectTerritorialList.SendMessage("SetItem");
    }

    // 약탈 재탐색 실패.
    private void OnFailedReSearchRequest()
    {
        _objectReSearchButton.SendMessage("SetButton");
    }

    // 복수 완료.
    private void OnCompleteRevenge()
    {
        // Revenge goes through the same looting entry path after hiding the log view.
        _objectLogView.SetActive(false);
        OnCompleteLootingRequest();
    }

    // 복수 실패.
    private void OnFailedRevengeRequest()
    {
        // Closes the info window and returns to the user's own territory before showing the
        // failure message.
        _objectTerritorialObjectInfo.SendMessage("OnCloseEvent");
        OnClickReturnMyTerritory();

        if (FindObjectManager.instance)
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2673)));
    }

    // 타일 정보.
    private void OnCompleteObjectInfoRequest()
    {
        _objectTerritorialObjectInfo.SetActive(true);
        // _onClickInvenBasic was stored before the request, so the window receives the tile that
        // was clicked.
        _objectTerritorialObjectInfo.SendMessage("SetTerritorialInvenBasic", _onClickInvenBasic);
    }

    // 실패.
    private void OnFailedPacket(int _objectIndex)
    {
        // The coroutine is started by name with the object index; StopAllCoroutines in OnDisable
        // or OnCompleteEnableEvent cancels it.
        StartCoroutine("FailedPacketUpdateUI", _objectIndex);
    }

    // 활성화 되었을 때.
    private void OnEnable()
    {
        // History is requested from the last stored index with no callback, next to the inventory
        // request whose reply starts EnableEvent.
        WebServerModule.instance.Request(new TerritoryHistoryRequest(TerritorialHistoryManager.GetLastIndex(), null));
        WebServerModule.instance.Request(new TerritoryInvenRequest(OnCompleteEnableEvent));

        // The flag is cleared before the duel data request, so the request is sent only once for
        // each time the flag is set.
        if (TerritorialManager.NewDuelSeason)
        {
            TerritorialManager.NewDuelSeason = false;
            WebServerModule.instance.Request(new OwnerDuelDataRequest(null));
        }
    }

    // 비활성화.
    private void OnDisable()
    {
        // 레벨 변경 중일 때.
        if (LoadingManager.IsNotChangeLevel())
            return;

        // Past the level-change check, reward state is cleared and the child windows are hidden
        // before the next enable.
        _rewardExpert = 0;
        _listResultGoods.Clear();

        _objectInterface.SetActive(false);
        _objectShopWindow.SetActive(false);
        _objectTerritorialObjectInfo.SetActive(false);
        _objectLogView.SetActive(false);
        StopAllCoroutines();

        // 로비 음악 플레이.
        if (!LoadingManager.IsNotChangeLevel())
            GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);

        SetLootingInfo(false);
    }

    // connect return.
    private void OnClose()
    {
        // Closing while viewing another owner's territory returns to the user's own; only on the
        // user's own territory does it hide the screen.
        if (TerritorialManager.CurrentOwnerIndex != UserDataManager.UserData.GetUserIndex())
        {
            OnClickReturnMyTerritory();
            return;
        }

        gameObject.SetActive(false);
    }

    private void OnCompleteEnableEvent()
    {
        // Stopping coroutines first keeps a repeated inventory reply from running EnableEvent
        // twice at once.
        StopAllCoroutines();
        StartCoroutine("EnableEvent");
        GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeTerritorial);
    }

    // 활성화 설정.
    private IEnumerator EnableEvent()
    {
        // Waits 0.3 seconds, shows the interface, and starts a 0.3 second black-scene fade out
        // before ProcessOpen.
        yield return new WaitForSeconds(0.3f);

        _objectInterface.SetActive(true);

        BlackScene.instance.SetFadeOut(null, 0.3f);

        ProcessOpen();
    }

    // 데이터 초기화.
    private void InitData()
    {
        // Clears both pending indices and sets the current owner's ID and index to the user's,
        // which is what marks the user's own territory.
        TerritorialManager.LootingObjectIndex = 0;
        TerritorialManager.RevengeBattleIndex = 0;
        TerritorialManager.CurrentOwnerID = UserDataManager.UserData.GetID();
        TerritorialManager.CurrentOwnerIndex = UserDataManager.UserData.GetUserIndex();
    }

    // 열림 프로세스.
    private void ProcessOpen()
    {
        // 신입 튜토리얼.
        if (CheckNewbieBriefing())
            return;

        // Reached directly, or again through the talk window's ProcessOpen callback once the
        // briefing ends; the tile list is shown before any pending loot is resumed.
        SetTerritoryList();

        // 파쇄가 끝나지 않았다면
        if (CheckLootingFail())
            return;

        // Reached only with no pending looting object, so this reset cannot drop an interrupted
        // loot.
        InitData();

        gameObject.SendMessage("SetObject", TerritoryLobbyState.TLS_MY_TERRITORY);
    }

    /* 약탈이 풀려서 죽었을 때.
    /  0일 경우 ProcessOpen에서 계속 진행. 1일 경우 return. */
    private bool CheckLootingFail()
    {
        // A pending object index resumes the earlier visit: a set revenge index sends the revenge
        // request again, otherwise a new loot search starts.
        if (TerritorialManager.LootingObjectIndex != 0)
        {
            if (TerritorialManager.RevengeBattleIndex != 0)
                WebServerModule.instance.Request(new TerritoryRevengeRequest(gameObject, TerritorialManager.RevengeBattleIndex,
                                                                            OnCompleteRevenge));
            else
                OnClickLooting();
        }

        // The requests are asynchronous, so the index is normally still nonzero here and
        // ProcessOpen returns before InitData; OnCompleteLootingRequest clears it later.
        return TerritorialManager.LootingObjectIndex != 0;
    }

    // 리스트 셋팅.
    private void SetTerritoryList()
    {
        _objectTerritorialList.SetActive(true);
        _objectTerritorialList.SendMessage("SetItem");
    }

    // 튜토리얼 브리핑.
    private bool CheckNewbieBriefing()
    {
        // 신입 튜토리얼.
        int iTalkCode = PlayerPrefs.GetInt(string.Format("_territorynewbietalkcode_{0}", UserDataManager.UserData.GetUserIndex()));
        // PlayerPrefs.GetInt returns 0 for a user with no saved key, so the briefing shows unless
        // the configured code is 0; changing the configured code shows it once more.
        int iCode = TerritorialData.GetBasicList()._tutorialTalkCode;
        if (iTalkCode != iCode)
        {
            StoryDataBasic basicStoryStart = StoryData.GetStoryDataBasicByCode(iCode);
            // Missing story data skips the briefing without saving, so it is tried again on the
            // next open.
            if (basicStoryStart == null)
                return false;

            // The code is saved before the talk starts, so leaving mid-talk still counts as seen.
            PlayerPrefs.SetInt(string.Format("_territorynewbietalkcode_{0}", UserDataManager.UserData.GetUserIndex()), iCode);
            PlayerPrefs.Save();

            _objectLargeTalkWindow.SetActive(true);
            // The talk window calls ProcessOpen on this object when done; by then the saved code
            // matches and the briefing is skipped.
            _objectLargeTalkWindow.SendMessage("SetTalkValue", new LargeTalkValue(basicStoryStart.GetStartTalkList(), gameObject, "ProcessOpen", true));
            return true;
        }

        return false;
    }

    // 타일 업데이트.
    private void UpdateFieldItem(int _objectIndex)
    {
        _objectTerritorialList.SendMessage("UpdateTerritorialItem", _objectIndex);
    }

    // 유저 덱 카드 열기.
    private void OpenUserDeck(uint _userIndex)
    {
        gameObject.SendMessage("ShowPlayerInfoCard", _userIndex);
    }

    // 클릭했을 때.
    private void OnItemClick(TerritoryInvenBasic _invenBasic)
    {
        _objectLogView.SetActive(false);

        _onClickInvenBasic = _invenBasic;
        // Info is requested for the current owner's territory, which is the other player while
        // looting or on revenge.
        WebServerModule.instance.Request(new TerritoryObjectInfoRequest(_invenBasic.GetObjectIndex(), TerritorialManager.CurrentOwnerIndex, OnCompleteObjectInfoRequest));
    }

    // 정보 창 갱신.
    private void RefreshObjectInfo(TerritoryInvenBasic _invenBasic)
    {
        _onClickInvenBasic = _invenBasic;
        // Same request as OnItemClick but without hiding the log view.
        WebServerModule.instance.Request(new TerritoryObjectInfoRequest(_invenBasic.GetObjectIndex(), TerritorialManager.CurrentOwnerIndex, OnCompleteObjectInfoRequest));
    }

    // 점령 재생
    private void OnTerritorialHistoryBattleStart(TerritoryHistoryBasic _historyBasic)
    {
        // An object index with no object data starts no replay.
        TerritorialObjectBasic objectBasic = TerritorialData.GetObjectData(_historyBasic.GetObjectIndex());
        if (objectBasic == null)
            return;

        BattlePlayManager.SetBackgroundMapIndex(objectBasic._battleMapIndex);
        BattlePlayManager.SetSimulationSeconds(0);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY);
        BattlePlayManager.SetPlayDataByHistoryBattle(_historyBasic);
        // The replay's random generator is seeded from the history record's seed.
        PlayRandomManager.CreateRandom(_historyBasic.GetRandSeed());

        BattlePlayManager.StartBattle();

        // The battle view scene loads only once the black fade-in completes.
        BlackScene.instance.SetFadeIn(LoadBattleViewScene);
    }

    // 전투 관전 씬 로딩.
    private void LoadBattleViewScene()
    {
        LoadingManager.LoadLevelAsync(7, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
    }

    // 선택 해제.
    private void UnSelectItem()
    {
        // Unselecting is sent only while the tile list is active.
        if (_objectTerritorialList.activeSelf)
            _objectTerritorialList.SendMessage("UnSelectItem");
    }

    // 영토 수호.
    private void OnDefenceAllocate(TerritoryInvenBasic _territoryInvenBasic)
    {
        // Defence allocate and relocate differ only in battle mode and play-data setter; both
        // clear the selection and info window, change the background, and open the defence window
        // after the fade.
        ClearUI();
        ChangeBackground(13);
        BattlePlayManager.SetBackgroundMapIndex(_territoryInvenBasic.GetObjectBasic()._battleMapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_ALLOCATE);
        BattlePlayManager.SetPlayDataByTerritoryDefence(_territoryInvenBasic);

        BlackScene.instance.SetFadeIn(OnCompleteFade);
    }

    // 영토 재배치.
    private void OnDefenceReLocation(TerritoryInvenBasic _territoryInvenBasic)
    {
        ClearUI();
        ChangeBackground(13);
        BattlePlayManager.SetBackgroundMapIndex(_territoryInvenBasic.GetObjectBasic()._battleMapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_RELOCATE);
        BattlePlayManager.SetPlayDataByTerritoryDefenceRelocation(_territoryInvenBasic);

        BlackScene.instance.SetFadeIn(OnCompleteFade);
    }

    // 침범 체크 시작.
    private void StartCheckInvasion()
    {
        _objectMainInfo.SendMessage("CheckTerritoryInvasion");
    }

    // 완료 되었을 때.
    private void OnCompleteFade()
    {
        _objectTerritoryDefenceRelocationWindow.SetActive(true);
    }

    // 배경 변경.
    private void ChangeBackground(int _bgType)
    {
        // The integer is cast to BackgroundType and handed to a component on this GameObject.
        BackgroundType eBackgroundType = (BackgroundType)_bgType;
        gameObject.SendMessage("ChangeBackgroundType", eBackgroundType);
    }

    // 약탈 정보.
    private void SetLootingInfo(bool _isSet)
    {
        // Skipped when main info is unset or not active in the hierarchy.
        if (_objectMainInfo != null && _objectMainInfo.activeInHierarchy)
            _objectMainInfo.SendMessage("SetTerritoryLootingInfo", _isSet);
    }

    // UI 클리어.
    private void ClearUI()
    {
        UnSelectItem();
        _objectTerritorialObjectInfo.SendMessage("OnCloseEvent");
        SetLootingInfo(false);
    }

    // UI 갱신.
    private void RefreshTerritorialTile()
    {
        _objectTerritorialObjectInfo.SendMessage("OnCloseEvent");
        _objectTerritorialList.SendMessage("SetItem");
    }

    // 결과 재화 추가.
    private void AddResultGoods(RandomGoodsBasic _goodsBasic)
    {
        _listResultGoods.Add(_goodsBasic);
    }

    // 보상 숙련도 추가.
    private void AddResultExpert(int _expert)
    {
        // Replaces rather than adds, so only the last amount sent is shown.
        _rewardExpert = _expert;
    }

    // 회수 완료.
    private void OnReturnRewardComplete(TerritoryInvenBasic _invenBasic)
    {
        // Stores the tile for the expertise window and refreshes it, then starts the reward chain:
        // with two goods, viewer one opens, its close shows viewer two, and closing that calls
        // OnRewardExpert.
        _rewardInvenBasic = _invenBasic;
        UnSelectItem();
        _objectTerritorialObjectInfo.SetActive(false);
        _objectTerritorialList.SendMessage("UpdateTerritorialItem", _invenBasic.GetObjectIndex());

        // 재화 보상이 있다면.
        if (_listResultGoods.Count > 0)
            CreateViewer(_listResultGoods[0]);
        else
            OnRewardExpert();
    }

    // 뷰어 생성.
    private void CreateViewer(RandomGoodsBasic _rewardBasic)
    {
        // Removing before showing keeps each close from reopening the same reward.
        _listResultGoods.Remove(_rewardBasic);

        // Without FindObjectManager no viewer opens, so the chain stops and the rest stays queued
        // until OnDisable clears it.
        if (FindObjectManager.instance != null)
            FindObjectManager.instance.SetViewer(new ViewerCardInfo(_rewardBasic._type, _rewardBasic._code, _rewardBasic._count,
                                                                    0, 0, null, gameObject, "OnCloseRewardViewer"));
    }

    // 뷰어 닫기.
    private void OnCloseRewardViewer()
    {
        if (_listResultGoods.Count > 0)
            CreateViewer(_listResultGoods[0]);
        else
            OnRewardExpert();
    }

    // 숙련도 보상.
    private void OnRewardExpert()
    {
        // Nothing is shown for zero or negative expertise, without FindObjectManager, or without a
        // stored reward tile.
        if (_rewardExpert <= 0)
            return;

        if (FindObjectManager.instance != null)
        {
            if (_rewardInvenBasic == null)
                return;

            _objectTerritoryExpertReward.SetActive(true);
            // SetExpert must come before SetData, since the reward window reads the stored amount
            // while building its icons.
            _objectTerritoryExpertReward.SendMessage("SetExpert", _rewardExpert);
            _objectTerritoryExpertReward.SendMessage("SetData", _rewardInvenBasic);
        }
    }

    // 상점 선택 인덱스.
    private void SelectTabIndex(int _index)
    {

    }

    // 마지막 탭 선택.
    private void SelectLastTab()
    {

    }

    private void CurrentSelectIndex(int _index)
    {

    }

    /// <summary>
    /// After a failed packet, waits for the message box to close, then clears that tile's inventory
    /// data for the current territory and resets the info window, selection and tiles.
    /// </summary>
    private IEnumerator FailedPacketUpdateUI(int _objectIndex)
    {
        // Without FindObjectManager or its MessageBox object the tile is left untouched.
        if (FindObjectManager.instance == null)
            yield break;

        GameObject _objectMessageBox = FindObjectManager.instance.GetObject("MessageBox");
        if (_objectMessageBox == null)
            yield break;

        GameUtil.Log("FailedPacketUpdateUI " + _objectIndex);

        // Polls once per frame until the message box is no longer active in the hierarchy.
        while (_objectMessageBox.activeInHierarchy)
            yield return null;

        // The lookup uses whether the current territory is the user's own; an unknown index ends
        // the coroutine.
        TerritoryInvenBasic _invenBasic = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(_objectIndex, TerritorialManager.IsMyTerritory());
        if (_invenBasic == null)
            yield break;

        _invenBasic.Clear();
        _objectTerritorialObjectInfo.SetActive(false);
        UnSelectItem();
        _objectTerritorialList.SendMessage("SetItem");
    }
}
