/*
 * Shows one arena team's usable characters as a two-row grid of icon objects and lets the owner's
 * team put them into or take them out of the deck during its turn. Awake builds the icons and
 * loads a sorted list: the owner's inventory characters, the enemy's battle data, or in observer
 * mode the blue or red user's data chosen by _teamType. StartTurn and EndTurn, received by
 * message, move the panel, reset the selection and start or stop a per-frame countdown coroutine.
 * Selections arrive as OnSelectTrigger and grid choices as OnChangeDeckCharGridIndex; both read
 * and clear _currentSelectIndex, then UpdateCharIcon repaints every icon from the cached lists,
 * talking to the battle-ready window only through SendMessage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaBattleUsableCharContain : MonoBehaviour {
    public TeamType _teamType;
    public GameObject _objectBattleReadyExtendWindow;
    public Transform _transformCharIconParent;
    public GameObject _objectTurnRemainTime;
    public GameObject _objectTurnStartFlash;
    
    public GameObject _objectBackground;
    
    public Animation _frameAnimation;
    
    public GameObject[] _objectAnimEffArray;
    
    public Vector3 _myTurnPos = Vector3.zero;
    
    public Vector3 _enemyTurnPos = Vector3.zero;
    
    public string _myTeamImagePath;    
    public string _enemyTeamImagePath;

    public string _blueNormalAnimationName;    
    public string _blueWarningAnimationName;    
    public string _redNormalAnimationName;    
    public string _redWarningAnimationName;

    /// <summary>
    /// Selected owner inventory index; 0 means nothing is selected, and SetCurrentSelectIndex turns
    /// that value into a cancel message.
    /// </summary>
    private uint _currentSelectIndex;
    
    // For Layout
    public Vector3 _iconStartPos;    
    public int _firstLineIconCount;    
    public float _iconGap;    
    public Vector3 _iconScale;

    private Transform _transform;
    
    /// <summary>
    /// One icon per allowed registration slot, created once in Awake; slots past the loaded list
    /// are shown empty.
    /// </summary>
    private List<GameObject> _usableCharIconList = new List<GameObject>();
    private List<CharInvenBasic> _ownerUsableCharList = new List<CharInvenBasic>();
    
    /// <summary>
    /// Sorted SimpleBattleData for the enemy, or in observer mode for this panel's team; it stays
    /// null if ArenaBattleManager.instance was missing, and UpdateCharIcon then returns early.
    /// </summary>
    private List<SimpleBattleData> _enemyUsableCharList;
    /// <summary>
    /// Deck list fetched by the last UpdateCharIcon; IsCharRelease searches it for the grid index,
    /// so it must have been refreshed first.
    /// </summary>
    private List<BattleCharData> _battleCharDataList;

    private void Awake() {
        // Outside arena play the component does nothing here, leaving _transform and the icon list
        // unset.
        if(BattlePlayManager.IsArena() == false)
            return;

        _transform = transform;
        
        for(int i = 0, max = ArenaBattleInfoData.Info._maxRegisterCharCount; i < max; ++i) {
            GameObject instance = (GameObject)Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaBattleUsableCharIcon", typeof(GameObject)) as GameObject, 
                                                            Vector3.zero, Quaternion.identity);
           
            Transform instanceTransform = instance.transform;
            instanceTransform.parent = _transformCharIconParent;
            instanceTransform.localScale = _iconScale;
            
            // Icons fill a first row of _firstLineIconCount, then a second row one gap lower and
            // shifted half a gap right; with a count of 5 and a gap of 100, i = 2 gives (200, 0)
            // and i = 7 gives (250, 100), measured from _iconStartPos with y going down.
            float posX = (i % _firstLineIconCount) * _iconGap + (i < _firstLineIconCount ? 0f : _iconGap * 0.5f);
            float posY = i < _firstLineIconCount ? 0f : _iconGap;
            
            instanceTransform.localPosition = new Vector3(_iconStartPos.x + posX,
                                                                    _iconStartPos.y - posY,
                                                                    0f);
            
            // Each icon starts empty and is given this container as the event target it passes on
            // to its inner character icon.
            instance.SendMessage("SetEmpty");
            instance.SendMessage("SetEventTrigger", gameObject);
            _usableCharIconList.Add(instance);
        }
        
        // Observer mode picks the list and background by the panel's own colour; otherwise the
        // panel matching the owner team gets the owner's list and the other one the enemy's.
        if(BattlePlayManager.IsArenaTournamentObserverMode()) {
            SetCharListByTeamType();
            _objectBackground.SendMessage("ChangeSpriteByPath", _teamType == TeamType.TEAM_BLUE ? _myTeamImagePath : _enemyTeamImagePath);
        } else {
            if (_teamType == BattlePlayManager.GetOwnerTeam()) {
                SetOwnerCharList();
                _objectBackground.SendMessage("ChangeSpriteByPath", _myTeamImagePath);
            }
            else {
                SetEnemyCharList();
                _objectBackground.SendMessage("ChangeSpriteByPath", _enemyTeamImagePath);
            }
        }

        // Effects stay hidden until StartTurn turns them on.
        SetAnimEffObject(false);
    }

    /// <summary>
    /// Drops any selection and repaints; used at both turn start and turn end.
    /// </summary>
    void ResetCharContain() {
        _currentSelectIndex = 0;
        UpdateCharIcon();
    }

    void SetCurrentSelectIndex(uint _uniqueIndex) {
        _currentSelectIndex = _uniqueIndex;
        
        if(_uniqueIndex == 0) {
            _objectBattleReadyExtendWindow.SendMessage("OnCharChangeCancel");
        } else {
            _objectBattleReadyExtendWindow.SendMessage("OnCharChangeSelect", _uniqueIndex);
        }
    }

    /// <summary>
    /// Places the selected inventory character into deck grid _selectGrid; nothing happens without
    /// owner data, a valid selection or an in-range grid. An empty grid while the deck is at its
    /// limit gives a failure message, otherwise CharDeckIn decides.
    /// </summary>
    void OnChangeDeckCharGridIndex(int _selectGrid) {
        BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
        if(ownerPlayData == null)
            return;
        
        CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_currentSelectIndex);
        if(charInvenBasic == null)
            return;
        
        List<BattleCharData> battleCharDataList = ownerPlayData.GetBattleCharDataList();
        if(_selectGrid < 0 || _selectGrid >= battleCharDataList.Count)
            return;

        // Cleared only on a successful deck-in, so both failure outcomes end with the
        // disabled-touch sound once.
        bool isPlayAudio = true;
        
        if (battleCharDataList[_selectGrid].GetChar() == null && BattlePlayManager.IsMaxDeckCharCountLimit(false))
            _objectBattleReadyExtendWindow.SendMessage("MessageDeckInCharCountFailed");
        else if (ownerPlayData.CharDeckIn(charInvenBasic, _selectGrid)) {
            isPlayAudio = false;
            
            _currentSelectIndex = 0;
            _objectBattleReadyExtendWindow.SendMessage("OnCharChangeCancel");
            UpdateCharIcon();
            
            _objectBattleReadyExtendWindow.SendMessage("SetGameWidgetArena", true);
            _objectBattleReadyExtendWindow.SendMessage("OnOwnerCharDeckIn", _selectGrid);
            _objectBattleReadyExtendWindow.SendMessage("UpdateSetEffectList", BattlePlayManager.GetOwnerTeam());
            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckAddCharacter);
        }

        if(isPlayAudio == true)
            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
    }

    /// <summary>
    /// Sends the window a switch request only while a character is selected.
    /// </summary>
    void ChangeCharChangeSelect() {
        if(_currentSelectIndex != 0)
            _objectBattleReadyExtendWindow.SendMessage("ChangeCharChangeSelect", 1);
    }
    
    void SetOwnerCharList() {
        _ownerUsableCharList.Clear();

        List<uint> usableCharUniqueList = ArenaManager.GetUsableCharList();
        for(int i = 0, max = usableCharUniqueList.Count; i < max; ++i) {
            CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(usableCharUniqueList[i]);
            if(charInven == null)
                continue;
            
            // Computes the attack-type sort score first so the sort below can read it through
            // GetSortTotalScore.
            SortUtil.CharInvenCreteSortTotalScore(charInven, CharSortType.CIST_ATTACK, null);
            _ownerUsableCharList.Add(charInven);
        }
        
        // Comparing y to x sorts descending: scores 30, 50, 40 end up as 50, 40, 30.
        _ownerUsableCharList.Sort((x, y) => y.GetSortTotalScore().CompareTo(x.GetSortTotalScore()));
    }

    void SetEnemyCharList() {
        if(ArenaBattleManager.instance == null)
            return;
        
        _enemyUsableCharList = ArenaManager.GetEnemyUsableCharList();

        // Same descending order by attack score, computed on each comparison from the battle data.
        _enemyUsableCharList.Sort((x, y) => SortUtil.GetSortScore(y, CharSortType.CIST_ATTACK).CompareTo(SortUtil.GetSortScore(x, CharSortType.CIST_ATTACK)));
    }

    void SetCharListByTeamType() {
        if(ArenaBattleManager.instance == null)
            return;

        // The blue panel shows the blue user's list and any other team the red user's; the
        // returned list is then sorted in place.
        _enemyUsableCharList = _teamType == TeamType.TEAM_BLUE ?
                                ArenaObserverManager.BlueUserInfo.GetUsableCharList() : ArenaObserverManager.RedUserInfo.GetUsableCharList();

        _enemyUsableCharList.Sort((x, y) => SortUtil.GetSortScore(y, CharSortType.CIST_ATTACK).CompareTo(SortUtil.GetSortScore(x, CharSortType.CIST_ATTACK)));
    }

    void SetAnimEffObject(bool _isSet) {
        for(int i = 0, max = _objectAnimEffArray.Length; i < max; ++i) {
            _objectAnimEffArray[i].SetActive(_isSet);
        }
    }

    /// <summary>
    /// The index is a character code in observer and enemy views and an owner inventory index on
    /// the owner's panel, matching the unique index each ArenaBattleUsableCharIcon.SetCharIcon
    /// overload gives its icon. Off-turn the owner only sees character info; on-turn a selection is
    /// toggled.
    /// </summary>
    void OnSelectTrigger(uint _uniqueIndex) {
        if (BattlePlayManager.IsArenaTournamentObserverMode()) {
            _currentSelectIndex = 0;
            _objectBattleReadyExtendWindow.SendMessage("OnCharChangeCancel");

            _objectBattleReadyExtendWindow.SendMessage("OnArenaCharSelectShowInfo", GetEnemyDataByCharCode((int)_uniqueIndex));
        }
        else if (_teamType == BattlePlayManager.GetOwnerTeam()) {
            if (ArenaBattleManager.instance.IsMyTurn() == false) {
                CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_uniqueIndex);
                if (charInvenBasic == null)
                    return;

                // Wraps inventory fields in a SimpleBattleData so the info window receives the
                // same type it gets for enemy characters.
                _objectBattleReadyExtendWindow.SendMessage("OnArenaCharSelectShowInfo", new SimpleBattleData(charInvenBasic.GetCode(), charInvenBasic.GetLevel(), charInvenBasic.GetSkillLevel(), charInvenBasic.GetSlot1(),
                                                                                                     charInvenBasic.GetSlot2(), 0, 0, charInvenBasic.GetCostumeCode(), charInvenBasic.GetSoulItem1().GetFullCode(), charInvenBasic.GetSoulItem2().GetFullCode(), charInvenBasic.GetSoulItem3().GetFullCode(), false, 0u, 0));
            }
            else {
                // Characters the battle manager marks as fixed can be neither selected nor
                // released.
                if(ArenaBattleManager.instance.IsFixedBattleCharData(_uniqueIndex))
                    return;

                // Picking a new character first tries to release it if it is already in the deck;
                // a successful release uses up the selection, otherwise it becomes the selection.
                // Picking the selected one again clears it.
                if(_currentSelectIndex == 0) {
                    if(IsCharRelease(_uniqueIndex))
                        return;
                    
                    SetCurrentSelectIndex(_uniqueIndex);
                }
                else if(_currentSelectIndex != _uniqueIndex) {
                    if(IsCharRelease(_uniqueIndex))
                        return;
                    
                    SetCurrentSelectIndex(_uniqueIndex);
                }
                else {
                    SetCurrentSelectIndex(0);
                }
                
                // Repaints after every outcome so highlights follow _currentSelectIndex.
                UpdateCharIcon();
            }
        }
        else {
            _currentSelectIndex = 0;
            _objectBattleReadyExtendWindow.SendMessage("OnCharChangeCancel");

            _objectBattleReadyExtendWindow.SendMessage("OnArenaCharSelectShowInfo", GetEnemyDataByCharCode((int)_uniqueIndex));
        }
    }

    bool IsCharRelease(uint _uniqueIndex) {
        // Releases an owner character already in the deck, clearing the selection once it is found
        // there. Returns true only when CharDeckOut succeeds, after telling the window; a failed
        // deck-out plays the disabled sound and returns false, so OnSelectTrigger selects the
        // character instead.
        if(IsDeckChar(BattlePlayManager.GetOwnerBattleCharList(), _uniqueIndex, true)) {
            _currentSelectIndex = 0;

            int gridIndex = -1;
            // Keeps the last match; gridIndex stays -1 when the cached list has no entry with this
            // index.
            for(int i = 0, max = _battleCharDataList.Count; i < max; ++i) {
                if(_battleCharDataList[i].GetBattleInvenIndex() == _uniqueIndex)
                    gridIndex = _battleCharDataList[i].GetGridIndex();
            }

            BattlePlayData data = BattlePlayManager.GetPlayData(_teamType);
            if(data != null) {
                if(data.CharDeckOut(gridIndex)) {
                    _objectBattleReadyExtendWindow.SendMessage("OnOwnerCharDeckOut", gridIndex);
                    _objectBattleReadyExtendWindow.SendMessage("OnCharChangeCancel");
                    return true;
                }
                else
                    GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Linear search by character code; a miss logs a warning and returns a default
    /// SimpleBattleData rather than null.
    /// </summary>
    SimpleBattleData GetEnemyDataByCharCode(int _charCode) {
        for(int i = 0, max = _enemyUsableCharList.Count; i < max; ++i) {
            SimpleBattleData data = _enemyUsableCharList[i];
            if(data._code == _charCode)
                return _enemyUsableCharList[i];
        }
        
        GameUtil.LogWarning("GetEnemyDataByCharCode Not Found CharCode : " + _charCode);
        return new SimpleBattleData();
    }
    
    /// <summary>
    /// Repaints every icon slot from the list for the current view and refreshes
    /// _battleCharDataList along the way; slots past the list's count are set empty.
    /// </summary>
    void UpdateCharIcon() {
        if (BattlePlayManager.IsArenaTournamentObserverMode()) {
            if (_enemyUsableCharList == null)
                return;

            _battleCharDataList = BattlePlayManager.GetTeamBattleCharList(_teamType);

            for (int i = 0, max = _usableCharIconList.Count; i < max; ++i) {
                if (i < _enemyUsableCharList.Count) {
                    _usableCharIconList[i].SendMessage("SetTeamType", (int)_teamType);
                    _usableCharIconList[i].SendMessage("SetCharIcon", _enemyUsableCharList[i]);

                    if (IsDeckChar(_battleCharDataList, (uint) _enemyUsableCharList[i]._code, false))
                        _usableCharIconList[i].SendMessage("SetDisable", true);
                }
                else
                    _usableCharIconList[i].SendMessage("SetEmpty");
            }
        }
        else if (_teamType == BattlePlayManager.GetOwnerTeam()) {
            _battleCharDataList = BattlePlayManager.GetOwnerBattleCharList();

            for (int i = 0, max = _usableCharIconList.Count; i < max; ++i) {
                if (i < _ownerUsableCharList.Count) {
                    _usableCharIconList[i].SendMessage("SetTeamType", (int) _teamType);
                    _usableCharIconList[i].SendMessage("SetCharIcon", _ownerUsableCharList[i]);

                    // Priority per icon: fixed characters are disabled, then the current selection
                    // is highlighted, then deck members get highlight plus release text, otherwise
                    // both are cleared.
                    if (ArenaBattleManager.instance.IsFixedBattleCharData(_ownerUsableCharList[i].GetIndex()))
                        _usableCharIconList[i].SendMessage("SetDisable", true);
                    else if (_ownerUsableCharList[i].GetIndex() == _currentSelectIndex)
                        _usableCharIconList[i].SendMessage("SetSelect", true);
                    else if (IsDeckChar(_battleCharDataList, _ownerUsableCharList[i].GetIndex(), true)) {
                        _usableCharIconList[i].SendMessage("SetSelect", true);
                        _usableCharIconList[i].SendMessage("SetReleaseText", true);
                    }
                    else {
                        _usableCharIconList[i].SendMessage("SetSelect", false);
                        _usableCharIconList[i].SendMessage("SetReleaseText", false);
                    }
                }
                else
                    _usableCharIconList[i].SendMessage("SetEmpty");
            }
        }
        else {
            if(_enemyUsableCharList == null)
                return;
            
            _battleCharDataList = BattlePlayManager.GetEnemyBattleCharList();
            
            for(int i = 0, max = _usableCharIconList.Count; i < max; ++i) {
                if(i < _enemyUsableCharList.Count) {
                    _usableCharIconList[i].SendMessage("SetTeamType", (int)_teamType);
                    _usableCharIconList[i].SendMessage("SetCharIcon", _enemyUsableCharList[i]);
                    
                    // Enemy characters already placed are matched by character code and shown
                    // disabled.
                    if(IsDeckChar(_battleCharDataList, (uint)_enemyUsableCharList[i]._code, false))
                        _usableCharIconList[i].SendMessage("SetDisable", true);
                }
                else
                    _usableCharIconList[i].SendMessage("SetEmpty");
            }
        }
    }
    
    /// <summary>
    /// Owner lookups compare battle inventory indexes; other lookups compare the placed character's
    /// code, skipping grids with no character. A null list counts as not found.
    /// </summary>
    bool IsDeckChar(List<BattleCharData> _battleCharDataList, uint _searchIndex, bool _isOwner) {
        if(_battleCharDataList == null)
            return false;
        
        for(int i = 0, max = _battleCharDataList.Count; i < max; ++i) {
            if(_isOwner && _battleCharDataList[i].GetBattleInvenIndex() == _searchIndex)
                return true;
            
            if(_isOwner == false && _battleCharDataList[i].GetChar() != null && _battleCharDataList[i].GetChar()._code == (int)_searchIndex)
                return true;
        }
        
        return false;
    }

    /// <summary>
    /// Starts this team's turn: effects on, normal frame animation, panel moved to _myTurnPos,
    /// selection reset.
    /// </summary>
    void StartTurn() {
        SetAnimEffObject(true);
        PlayAnimation(false);
        
        _transform.localPosition = _myTurnPos;
        _objectTurnStartFlash.SetActive(true);
        
        ResetCharContain();

        // Stopping by name before starting keeps only one countdown running if StartTurn arrives
        // twice.
        StopCoroutine("ProcessTurnRemainTime");
        StartCoroutine("ProcessTurnRemainTime");
    }

    /// <summary>
    /// Reverses StartTurn and hides the countdown; the coroutine loops without end, so this stop is
    /// what ends it.
    /// </summary>
    void EndTurn() {
        SetAnimEffObject(false);
        _frameAnimation.Stop();

        _transform.localPosition = _enemyTurnPos;
        ResetCharContain();
        StopCoroutine("ProcessTurnRemainTime");
        _objectTurnRemainTime.SetActive(false);
    }

    /// <summary>
    /// Outside observer mode the owner's panel always uses the blue animations and the other panel
    /// the red ones; observer mode uses the panel's own team colour. An empty name plays nothing
    /// and skips the warning sound.
    /// </summary>
    void PlayAnimation(bool _isWarning) {
        string animationName = string.Empty;
        if (BattlePlayManager.IsArenaTournamentObserverMode()) {
            if (_teamType == TeamType.TEAM_BLUE)
                animationName = _isWarning == false ? _blueNormalAnimationName : _blueWarningAnimationName;
            else
                animationName = _isWarning == false ? _redNormalAnimationName : _redWarningAnimationName;
        }
        else if (_teamType == BattlePlayManager.GetOwnerTeam())
            animationName = _isWarning == false ? _blueNormalAnimationName : _blueWarningAnimationName;
        else
            animationName = _isWarning == false ? _redNormalAnimationName : _redWarningAnimationName;

        if(string.IsNullOrEmpty(animationName))
            return;

        _frameAnimation.Stop();
        _frameAnimation.Play(animationName);

        if(_isWarning == true)
            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMyTurnWarning);
    }
    
    /// <summary>
    /// Polls the battle manager every frame and updates the text only when the whole-number value
    /// changes.
    /// </summary>
    IEnumerator ProcessTurnRemainTime() {
        int _seconds = -1;
        _objectTurnRemainTime.SetActive(true);

        int _turnAlertSeconds = ArenaBattleInfoData.GetArenaBattleModeBasicList()._turnAlertSecond;

        while (true) {
            int _convertSeconds = (int) ArenaBattleManager.instance.GetStateMilliSeconds();

            if (_seconds != _convertSeconds) {
                // The warning fires once, on crossing the alert threshold from above: with an
                // alert of 10, going from 11 to 10 plays it; the starting -1 means a turn that
                // begins at or below 10 gets no warning.
                if (_seconds > _turnAlertSeconds && _convertSeconds <= _turnAlertSeconds)
                    PlayAnimation(true);

                _seconds = (int) ArenaBattleManager.instance.GetStateMilliSeconds();
                _objectTurnRemainTime.SendMessage("SetText", _seconds.ToString());
            }

            yield return null;
        }
    }
}
