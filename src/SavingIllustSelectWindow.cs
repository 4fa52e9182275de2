/*
 * Hosts the idle-mode illustration picker. Each time it is enabled it rebuilds the list of
 * choices, and IllustSelectGridOpen hands that list to the grid. It remembers the entry the grid
 * reports as selected and, when confirmed, saves that entry's prefab, icon and name to user data.
 * The objects it talks to arrive as messages from whoever opens it. The screen-control handlers
 * move the game settings window out of view and back.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavingIllustSelectWindow : MonoBehaviour {

    public GameObject  _objectIllustSelectGrid;

    public ModalWindow _modalWindow;

    private GameObject _objectGameSettingWindow;
    private GameObject _objectGameSettingSavingMode;
    private GameObject _objectIllustrationWindow;

    private SavingIllustSelectBasic     _savingIllustSelectBasic;
    private List<SavingIllustSelectBasic> _savingIllustBasicList = new List<SavingIllustSelectBasic>(); // 기본 BasicList;

    private Vector3 _outPos = new Vector3(-10000f, 0f, 0f);

    private void OnEnable()
    {
        // In the campaign level, the window registers itself with the scene's modal manager.
        if (AppMonitor.instance.GetCurrentLevel() == (int)GameLevelType.CAMPAIGN)
        {
            GameObject objectObjectModals = FindObjectManager.instance.GetObject("Modals");
            ManagerModals modal = GameUtil.GetSafeComponent<ManagerModals>(objectObjectModals);
            _modalWindow._parent = modal;
            _modalWindow._parent.OpenWindow(gameObject);
        }

        // The list is rebuilt on every enable. The grid stays hidden until IllustSelectGridOpen
        // passes it the fresh list.
        _savingIllustBasicList.Clear();
        _objectIllustSelectGrid.SetActive(false);
        _savingIllustBasicList = SavingIllustManager.SetIllustList(_savingIllustBasicList); // 일러스트 리스트
        // Four fixed entries go in front of the managed list, in this order: none mark, random
        // mark, story character of the last played campaign stage, default character group.
        _savingIllustBasicList.Insert(0, new SavingIllustSelectBasic(null, null, null, null, IdleModeBasic.GetIdleModeDataBasicList()._idleModeNoneMark));   // 입그림 안보이게
        _savingIllustBasicList.Insert(1, new SavingIllustSelectBasic(null, null, null, null, IdleModeBasic.GetIdleModeDataBasicList()._idleModeRandomMark)); // 랜덤 일러스트
        int seasonID = UserCampaignManager.GetLastSelectModeSeason();
        int stageNumber = UserCampaignManager.GetLastPlayStageNumber(seasonID);
        CampaignModeBattleBasic campaignBattleBasic = CampaignModeData.Data(seasonID).GetCampaignBattleBasicByNumber(stageNumber, false);
        // The story entry comes from the last stage played in the last selected season.
        _savingIllustBasicList.Insert(2, new SavingIllustSelectBasic(null, null, null, StoryData.GetStoryDataBasicByCode(campaignBattleBasic._storyDataListCode), "none")); // 캠테이 캐릭터
        _savingIllustBasicList.Insert(3, new SavingIllustSelectBasic(null, null, CharGroupData.GetCharGroupByDefaultChar(), null, "none"));                 // 캐릭터 그룹
    }

    public void OnCloseWindow()
    {
        gameObject.SendMessage("OnClose");
    }

    public void OnClickSelect() // 선택 저장
    {
        // The window closes on every select press; saving happens only if the grid has reported a
        // choice.
        OnCloseWindow();

        if (_savingIllustSelectBasic == null) return;

        string _strNPCPrefebs  = string.Empty;
        string _strIllustIcon  = string.Empty;
        string _strCharName    = string.Empty;

        // Fields come from the first source present, in the order design, group, story, character.
        // An entry with none of these, such as a mark entry, saves "none" for prefab and name and
        // its sprite name as the icon. SavingManager reads that icon back when it picks its NPC.
        if (_savingIllustSelectBasic._designBasic != null) // 디자인 정보가 있는지
        {
            _strNPCPrefebs = _savingIllustSelectBasic._designBasic._npcPrefeb;
            _strIllustIcon = _savingIllustSelectBasic._designBasic._illustItemIcon;
            _strCharName   = _savingIllustSelectBasic._charBasic._name;
        }
        else if (_savingIllustSelectBasic._charGroup != null) // 그룹캐릭터
        {
             _strNPCPrefebs = _savingIllustSelectBasic._charGroup._npcPrefeb;
             _strIllustIcon = _savingIllustSelectBasic._charGroup._illustItemIcon;
             _strCharName   = _savingIllustSelectBasic._charGroup._npcName;
        }
        else if (_savingIllustSelectBasic._storydataBasic != null) // 스토리 캐릭터
        {
             _strNPCPrefebs = _savingIllustSelectBasic._storydataBasic._ararmCharacterFile;
             _strIllustIcon = _savingIllustSelectBasic._storydataBasic._ararmIconFile;
             _strCharName   = _savingIllustSelectBasic._storydataBasic._ararmCharacterName;
        }
        else if (_savingIllustSelectBasic._charBasic != null) // 캐릭터
        {
             _strNPCPrefebs = _savingIllustSelectBasic._charBasic.GetCharDesignBasic(0)._npcPrefeb;
             _strIllustIcon = _savingIllustSelectBasic._charBasic.GetCharDesignBasic(0)._illustItemIcon;
             _strCharName   = _savingIllustSelectBasic._charBasic._name;
        }
        else
        {
             _strNPCPrefebs = "none";
             _strIllustIcon = _savingIllustSelectBasic._strSpriteName;
             _strCharName   = "none";
        }

        // SetGameSettingSavingMode must have been received before this point, since the
        // saving-mode settings object is told here to refresh its icon.
        UserDataManager.UserData.SaveIdleModeIllust(_strNPCPrefebs, _strIllustIcon, _strCharName);
        _objectGameSettingSavingMode.SendMessage("SetIllustSelectIcon");
    }

    void SetGameSettingWindow(GameObject objectGamesetting) // GameSetting 창 get
    {
        _objectGameSettingWindow = objectGamesetting;
    }

    void SetGameSettingSavingMode(GameObject objectGamesetting)
    {
        _objectGameSettingSavingMode = objectGamesetting;
    }

    void SetillustrationWindow(GameObject objectillustrationWindow)
    {
       _objectIllustrationWindow = objectillustrationWindow;
    }

    void SetSelectIllust(SavingIllustSelectBasic savingIllustSelectBasic)
    {
        _savingIllustSelectBasic = savingIllustSelectBasic;
    }

    void IllustSelectGridOpen()
    {
        // Activating the grid first lets its Awake run before the list arrives. The illustration
        // window is sent before the list so the grid already knows it when rows are filled.
        _objectIllustSelectGrid.SetActive(true);
        _objectIllustSelectGrid.SendMessage("SetIllustrationWindow", _objectIllustrationWindow);
        _objectIllustSelectGrid.SendMessage("SetCharList", _savingIllustBasicList);
    }

    #region SCREEN_CONTROL
    /// <summary>
    /// Moves the settings window 10000 units left, out of view, without deactivating it;
    /// OnMoveScreenIn returns it to the origin.
    /// </summary>
    void OnMoveScreenOut()
    {
        if (_objectGameSettingWindow != null)
            _objectGameSettingWindow.transform.localPosition = _outPos;
    }

    void OnMoveScreenIn()
    {
        if (_objectGameSettingWindow != null)
            _objectGameSettingWindow.transform.localPosition = Vector3.zero;
    }
    #endregion
}
