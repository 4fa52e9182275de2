/*
 * Party raid creation form. The player cycles through dungeon, party name, dungeon level and
 * maximum member count with left/right buttons, can mark the party private with a four-character
 * password from a number keypad, and sees success and fail reward boxes for the chosen dungeon and
 * level. SetWindow prepares the form: it restores the last dungeon, level and member count from
 * PlayerPrefs keyed by user index, and picks a party name from the clock. OnClickCreate checks the
 * password and the daily play count, then sends a create request. On completion the selections are
 * saved, the party info window opens and this window closes. Awake must run first, because it sets
 * the cycling limits and creates the reward icons.
 */
using UnityEngine;

public class PartyRaidCreateWindow : MonoBehaviour {
    /// <summary>
    /// A private party's password must be exactly this many characters.
    /// </summary>
    const int PASSWORD_LENGTH = 4;
    /// <summary>
    /// Placeholder shown when no password is set. It is not numeric, so OnClickCreate clears it
    /// before building the request.
    /// </summary>
    const string _defaultText = "_ _ _ _";

    public GameObject _objectDungeonIcon;
    public GameObject _objectDungeonName;
    public GameObject _objectPartyName;
    public UILabel _labelPassword;
    public GameObject _objectPrivateCheck;
    public GameObject _objectPrivateDisable;
    public GameObject _objectDungeonLevelText;
    public GameObject _objectMemberCountText;
    public Transform _transformSuccessRewardIcon;
    public Transform _transformFailRewardIcon;
    
    private GameObject _objectSuccessRewardIcon;
    private GameObject _objectFailRewardIcon;
    private GameObject _objectKeyPad;
    
    /// <summary>
    /// Dungeon and party name selections are zero-based and wrap within 0..limit-1. Level and
    /// member count are one-based and wrap within 1..limit.
    /// </summary>
    private int _limitDungeonCount;
    private int _selectDungeonCount;
    
    private int _limitPartyNameCount;
    private int _selectPartyNameCount;
    
    private int _limitDungeonLevelCount;
    private int _selectDungeonLevelCount = 1;
    
    private int _limitMaxMemberCount;
    private int _selectMaxMemberCount;
    
    private bool _isPrivate;

    #region UI

    public void OnClickCreate()
    {
        int value = 0;
        // Any non-numeric label text, the placeholder included, becomes an empty string, so a
        // public party is sent with an empty password.
        if(!int.TryParse(_labelPassword.text, out value)) {
            _labelPassword.text = string.Empty;
        }

        // Only a private party is checked here: "123" shows message 6538 and aborts.
        if(_isPrivate && _labelPassword.text.Length != PASSWORD_LENGTH)
        {
            if(FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(6538), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        // Creation also stops when the daily party raid play count is zero or less.
        if(UserDataManager.DailyData.GetPartyRaidPlayCount() <= 0)
        {
            if(FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(6542), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        // The selection is an array position; the request carries the dungeon's own _index.
        PartyRaidBattleBasic party = PartyRaidData.GetPartyRaidBattleBasicByArray(_selectDungeonCount);
        if(party == null)
            return;

        WebServerModule.instance.Request(new PartyRaidCreateRequest(
                                            party._index, 
                                            _selectDungeonLevelCount, 
                                            _selectMaxMemberCount, 
                                            _selectPartyNameCount, 
                                            _labelPassword.text, 
                                            OnCompleteCreateParty));
    }

    private void OnCompleteCreateParty()
    {
        // 서버 요청이 성공하면 PlayerPrefs 에 저장해야 한다.
        SavePlayerPrefs();

        // Opens the info window for the party PartyRaidManager now holds as current, if it can be
        // found. The window closes itself afterwards in every case.
        if(FindObjectManager.instance) {
            PartyInvenBasic info = PartyRaidManager.GetMyPartyInvenBasic(PartyRaidManager.CurrentPartyIndex);
            if(info != null) {
                FindObjectManager.instance.SetPartyInfoWindow(info.Index, 3);
            }
        }

        gameObject.SendMessage("OnClose");
    }

    public void OnClickPrivate()
    {
        // Turning privacy off resets the password to the placeholder; turning it on keeps the
        // current label text.
        _isPrivate = !_isPrivate;
        _objectPrivateCheck.SetActive(_isPrivate);
        _objectPrivateDisable.SetActive(!_isPrivate);

        if(!_isPrivate) {
            _labelPassword.text = _defaultText;
        }
    }

    public void OnClickDungeonMoveLeft()
    {
        // Stepping left from 0 wraps to the last dungeon, e.g. 3 when there are four.
        _selectDungeonCount--;
        if(_selectDungeonCount < 0) {
            _selectDungeonCount = _limitDungeonCount-1;
        }
        
        GameUtil.LogWarning("OnClickDungeonMoveLeft : "+_selectDungeonCount);
        SetDungeonInfo();
    }

    public void OnClickDungeonMoveRight()
    {
        _selectDungeonCount++;
        // Stepping right past the last dungeon wraps to 0.
        if(_selectDungeonCount >= _limitDungeonCount) {
            _selectDungeonCount = 0;
        }
        
        GameUtil.LogWarning("OnClickDungeonMoveRight : "+_selectDungeonCount);
        SetDungeonInfo();
    }

    public void OnClickPartyNameMoveLeft()
    {
        _selectPartyNameCount--;
        // Party names wrap like dungeons: below 0 goes to the last name.
        if(_selectPartyNameCount < 0) {
            _selectPartyNameCount = _limitPartyNameCount-1;
        }

        GameUtil.LogWarning("OnClickPartyNameMoveLeft : "+_selectPartyNameCount);
        SetPartyName();
    }

    public void OnClickPartyNameMoveRight()
    {
        _selectPartyNameCount++;
        if(_selectPartyNameCount >= _limitPartyNameCount) {
            _selectPartyNameCount = 0;
        }
        
        GameUtil.LogWarning("OnClickPartyNameMoveRight : "+_selectPartyNameCount);
        SetPartyName();
    }

    public void OnClickDungeonLevelMoveLeft()
    {
        _selectDungeonLevelCount--;
        // Levels wrap within 1..3: left from 1 gives 3.
        if(_selectDungeonLevelCount < 1) {
            _selectDungeonLevelCount = _limitDungeonLevelCount;
        }
        
        GameUtil.LogWarning("OnClickDungeonLevelMoveLeft : "+_selectDungeonLevelCount);
        SetDungeonLevel();
    }

    public void OnClickDungeonLevelMoveRight()
    {
        _selectDungeonLevelCount++;
        // Right from 3 gives 1.
        if(_selectDungeonLevelCount > _limitDungeonLevelCount) {
            _selectDungeonLevelCount = 1;
        }
        
        GameUtil.LogWarning("OnClickDungeonLevelMoveRight : "+_selectDungeonLevelCount);
        SetDungeonLevel();
    }

    public void OnClickMemberCountMoveLeft()
    {
        _selectMaxMemberCount--;
        // Member count wraps within 1..the data's maximum.
        if(_selectMaxMemberCount < 1) {
            _selectMaxMemberCount = _limitMaxMemberCount;
        }
        
        GameUtil.LogWarning("OnClickMemberCountMoveLeft : "+_selectMaxMemberCount);
        SetMemberCountText();
    }

    public void OnClickMemberCountMoveRight()
    {
        _selectMaxMemberCount++;
        if(_selectMaxMemberCount > _limitMaxMemberCount) {
            _selectMaxMemberCount = 1;
        }
        
        GameUtil.LogWarning("OnClickMemberCountMoveRight : "+_selectMaxMemberCount);
        SetMemberCountText();
    }

    public void OpenNumberKeyPad()
    {
        // The keypad is created on first open and reused afterwards with its data reapplied. It
        // reports back through "SetInputNumber".
        if(_objectKeyPad == null) {
            _objectKeyPad = NumberKeyBoardManager.GetObjectKeyboard(
                                                    gameObject,
                                                    _labelPassword,
                                                    PASSWORD_LENGTH,
                                                    "SetInputNumber",
                                                    NumberKeyboardType.NKBT_STRINGKEYBOARD,
                                                    KeyBoardPopUpWindow.KBPUW_NONE);
        }
        else {
            NumberKeyBoardManager.SetNumberKeyBoardData(
                                                    _objectKeyPad,
                                                    gameObject,
                                                    _labelPassword,
                                                    PASSWORD_LENGTH,
                                                    "SetInputNumber",
                                                    NumberKeyboardType.NKBT_STRINGKEYBOARD,
                                                    KeyBoardPopUpWindow.KBPUW_NONE);
        }
    }
    
    private void SetInputNumber(string _inputText)
    {
        _objectKeyPad.SetActive(false);

        // Empty input or the untouched placeholder resets the label to the placeholder without a
        // message.
        if(_inputText.Length == 0 || _inputText == _defaultText) {
            _labelPassword.text = _defaultText;
            return;
        }

        // Any other length than four shows message 6538 and resets to the placeholder; four
        // characters are stored as typed.
        if(_inputText.ToString().Length != PASSWORD_LENGTH)
        {
            if(FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(6538), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            _labelPassword.text = _defaultText;
        }
        else {
            _labelPassword.text = _inputText.ToString();
        }
    }

    #endregion

    private void SetDungeonInfo()
    {
        // An unknown dungeon position leaves the name, icon and reward icons unchanged.
        PartyRaidBattleBasic party = PartyRaidData.GetPartyRaidBattleBasicByArray(_selectDungeonCount);
        if(party == null)
            return;

        SetRewardIcon();
        _objectDungeonName.SendMessage("SetText", party._dungeonNameText);
        _objectDungeonIcon.SendMessage("ChangeSpriteByPath", party._dungeonIconPath);
    }
    
    private void SetPartyName()
    {
        _objectPartyName.SendMessage("SetText", LocalTextData.GetLocalText(PartyRaidData.GetPartyNameTextCode(_selectPartyNameCount)));
    }
    
    private void SetDungeonLevel()
    {
        SetRewardIcon();
        // Rewards depend on dungeon and level, so a level change refreshes the reward icons too.
        _objectDungeonLevelText.SendMessage("SetText", LocalTextData.GetLocalText(PartyRaidData.GetDungeonLevelTextCode(_selectDungeonLevelCount)));
    }
    
    private void SetMemberCountText()
    {
        // Text 6517 gets "@" replaced by the selected member count.
        _objectMemberCountText.SendMessage("SetText", LocalTextData.GetLocalText(6517).Replace("@", _selectMaxMemberCount.ToString()));
    }
    
    private void Awake() {
        _limitDungeonCount = PartyRaidData.Data._itemList.Count;
        _limitPartyNameCount = PartyRaidData.Data._partyNameTextCode.Count;
        // Three dungeon levels are fixed here; the other limits come from PartyRaidData.
        _limitDungeonLevelCount = 3;
        _limitMaxMemberCount = PartyRaidData.GetMaxMemberCount();

        Transform trans = null;
        // Both reward icons are made from the same prefab and parented under their anchors with
        // unit scale and zero local position. Later calls only toggle and refill them.
        _objectSuccessRewardIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
        trans = _objectSuccessRewardIcon.transform;
        trans.parent = _transformSuccessRewardIcon;
        trans.localScale = Vector3.one;
        trans.localPosition = Vector3.zero;
        
        _objectFailRewardIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
        trans = _objectFailRewardIcon.transform;
        trans.parent = _transformFailRewardIcon;
        trans.localScale = Vector3.one;
        trans.localPosition = Vector3.zero;
    }
    
    private void SetWindow() {
        LoadPlayerPrefs();

        // Picks a party name from DateTime ticks modulo the name count: with 5 names, ticks ending
        // in 1003 give index 3.
        _selectPartyNameCount = (int)(System.DateTime.Now.Ticks % _limitPartyNameCount);
        _isPrivate = false;
        _objectPrivateCheck.SetActive(false);
        _objectPrivateDisable.SetActive(true);
        _labelPassword.text = _defaultText;

        SetDungeonInfo();
        SetPartyName();
        SetDungeonLevel();
        SetMemberCountText();
        SetRewardIcon();
    }
    
    private void SetRewardIcon() {
        // Both icons are hidden first, so a missing dungeon or level leaves none showing.
        _objectFailRewardIcon.SetActive(false);
        _objectSuccessRewardIcon.SetActive(false);
        
        PartyRaidBattleBasic party = PartyRaidData.GetPartyRaidBattleBasicByArray(_selectDungeonCount);
        if(party == null)
            return;
        PartyRaidBattleLevelBasic level = party.GetPartyRaidBattleLevelBasic(_selectDungeonLevelCount);
        if(level == null)
            return;
        
        // An icon is shown and filled only when its random box code resolves. This window is set
        // as the event trigger, so a click comes back to OnSelectTrigger with the box index.
        RandomBoxBasic boxBasic = RandomBoxData.GetRandomBoxBasic(level._successRandomBoxCode);
        if(boxBasic == null) {
            _objectSuccessRewardIcon.SetActive(false);
        }
        else {
            _objectSuccessRewardIcon.SetActive(true);
            _objectSuccessRewardIcon.SendMessage("SetRandomBoxBasic", boxBasic);
            _objectSuccessRewardIcon.SendMessage("SetEventTrigger", gameObject);
            _objectSuccessRewardIcon.SendMessage("SetUniqueIndex", (uint)boxBasic._index);
        }
        
        boxBasic = RandomBoxData.GetRandomBoxBasic(level._failRandomBoxCode);
        if(boxBasic == null) {
            _objectFailRewardIcon.SetActive(false);
        }
        else {
            _objectFailRewardIcon.SetActive(true);
            _objectFailRewardIcon.SendMessage("SetRandomBoxBasic", boxBasic);
            _objectFailRewardIcon.SendMessage("SetEventTrigger", gameObject);
            _objectFailRewardIcon.SendMessage("SetUniqueIndex", (uint)boxBasic._index);
        }
    }
    
    private void OnSelectTrigger(uint _index)
    {
        if(FindObjectManager.instance != null)
        {
            PartyRaidBattleBasic party = PartyRaidData.GetPartyRaidBattleBasicByArray(_selectDungeonCount);
            if(party == null)
                return;
            PartyRaidBattleLevelBasic level = party.GetPartyRaidBattleLevelBasic(_selectDungeonLevelCount);
            if(level == null)
                return;

            // Opens the random box viewer only when the clicked index matches the current level's
            // success or fail box code.
            if(_index == level._successRandomBoxCode || _index == level._failRandomBoxCode) {
                FindObjectManager.instance.SetViewer(new ViewerCardInfo((int)ViewerCardInfoType.VCIT_RANDOMBOX, (int)_index, 1, 0, 0, null, null, "OnCompleteClose", false, 0));
            }
        }
    }
    
    /// <summary>
    /// Keys join a fixed prefix with the user index, so each user keeps their own last selections.
    /// The party name is not stored.
    /// </summary>
    private void SavePlayerPrefs()
    {
        var index = UserDataManager.UserData.GetUserIndex();
        PlayerPrefs.SetInt("_prc_dc_"+index, _selectDungeonCount);
        PlayerPrefs.SetInt("_prc_dlc_"+index, _selectDungeonLevelCount);
        PlayerPrefs.SetInt("_prc_mmc_"+index, _selectMaxMemberCount);
        PlayerPrefs.Save();
    }
    
    private void LoadPlayerPrefs()
    {
        var index = UserDataManager.UserData.GetUserIndex();
        _selectDungeonCount = PlayerPrefs.GetInt("_prc_dc_"+index, 0);
        _selectDungeonLevelCount = PlayerPrefs.GetInt("_prc_dlc_"+index, 1);
        // Defaults when nothing is saved: dungeon 0, level 1, and the maximum member count.
        _selectMaxMemberCount = PlayerPrefs.GetInt("_prc_mmc_"+index, _limitMaxMemberCount);
    }
}
