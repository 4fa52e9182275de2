/*
 * Holds one player's account-level state in UserDataBasic and per-day counters in UserDailyData.
 * The account state covers currencies, level and experience, refilling counters with countdown
 * timers, tutorial progress and display choices. Values arrive through the Set methods. The
 * ...ByClient methods apply changes locally, and most of them then call
 * GameUtil.WebEventIssueCheck. Each countdown stores a seconds value together with the
 * DateTime.Now tick at which it was set, and its Get...RemainSeconds method subtracts the
 * wall-clock seconds elapsed since then. Device-local choices go to PlayerPrefs under keys that
 * end with the user index, so SetUserIndex has to run before any Load or Save method.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Account-wide player state. Currency and level fields are plain values that the caller sets, and
/// PlayerPrefs-backed fields are read only when their Load method is called.
/// </summary>
public class UserDataBasic
{
    int _createAccountDay = 0;
    string _userID = string.Empty;
    /// <summary>
    /// Appended to every PlayerPrefs key this class reads or writes. While it is still 0, all saves
    /// and loads hit the keys of index 0.
    /// </summary>
    uint _userIndex;
    /// <summary>
    /// Experience toward the next level only. AddExpByClient carries any overflow into the next
    /// level, and the value is forced to 0 at the maximum level.
    /// </summary>
    uint _userExp;
    uint _userLeaderChar;
    int _userLeaderFrame;
    int _userGold;
    int _userEscortGold;
    int _userMedal;
    int _userMovement;
    int _userDuelSword;
    int _userJewelry;
    /// <summary>
    /// Purchased gems, kept apart from the free ones in _userJewelry. AddJewelryByClient spends
    /// these first.
    /// </summary>
    int _userJewelry_Cash;
    int _userHonorPoint;

    int _userTotalThanksPoint;

    int _userNewStarDuelSword = 0; // 최신 DuelSword 개수

    short _userLevel = 1;
    byte _maxDeckSlot = 18; //초기 데쓰 슬롯 18
    int _maxCharInventory = 50;
    int _maxEquipInventory = 50;
    int _maxSoulItemInventory = 50;

    byte _addSaveSlotCount = 0; //추가 덱 슬롯 갯수
    int _userMovementSeconds = 0; //차감 시간 보간
    long _userMovementReduceTicks = 0; //차감된 시간.
    int _userDuelSwordSeconds = 0; //차감 시간 보간
    long _userDuelSwordReduceTicks = 0; //차감된 시간.

    int _userNewStarDuelSwordSeconds = 0; //최신 차감 시간 보간
    long _userNewStarDuelSwordReduceTicks = 0; //최신 차감된 시간

    /// <summary>
    /// Together with the two fields below, this holds the account type and a countdown of its
    /// remaining seconds, anchored at _userDataTypeCurrentTicks.
    /// </summary>
    int _userDataType = 0;
    int _userDataTypeRemainSeconds = 0;
    long _userDataTypeCurrentTicks = 0;

    int _newbieState = 0;

    int _illustCharCode;
    int _illustDesignCode;
    int _achievementScore;

    int _newbieAttendanceRewardCount = 0;
    int _newbieAttendanceCurrentCount = 0;

    float _cumulativePay = 0;

    string _infoComment = string.Empty;
    int _infoCostumeCode = 0;

    string _idleModeIllustPrefab = string.Empty;
    string _idleModeIllustIcon = string.Empty;
    string _idleModeIllustIconName = string.Empty;
    int _idleModeTheme;
    /// <summary>
    /// Starts at 1, but LoadIdleModeData replaces it with 0 when no saved value exists.
    /// </summary>
    int _idleModeSelectTimeIndex = 1;

    int _dailyMissionRewardOrder;

    int _devilCastleClearStage;

    string _storyTalkBookSeason1Clip = string.Empty;
    string _storyTalkBookSeason2Clip = string.Empty;

    public UserDataBasic()
    {

    }

    /// <summary>
    /// Clears only the account day, achievement score, profile comment, profile costume and story
    /// clip selections. Currencies, level and the other fields keep their values.
    /// </summary>
    public void ReGameInit()
    {
        this._createAccountDay = 0;
        this._achievementScore = 0;
        this._infoCostumeCode = 0;
        this._infoComment = string.Empty;

        this._storyTalkBookSeason1Clip = string.Empty;
        this._storyTalkBookSeason2Clip = string.Empty;
    }
    public int NewbieAttendanceRewardCount
    {
        get { return _newbieAttendanceRewardCount; }
        set
        {
            _newbieAttendanceRewardCount = value;
        }
    }

    public int NewbieAttendanceCurrentCount
    {
        get { return _newbieAttendanceCurrentCount; }
        set
        {
            _newbieAttendanceCurrentCount = value;
        }
    }
    
    public float CumulativePay
    {
        get { return _cumulativePay; }
        set { _cumulativePay = value; }
    }

    public int DailyMissionRewardOrder
    {
        get { return _dailyMissionRewardOrder; }
        set { _dailyMissionRewardOrder = value; }
    }

    public int DevilCastleClearStage
    {
        get { return _devilCastleClearStage; }
        set { _devilCastleClearStage = value; }
    }
    
    /// <summary>
    /// Writes both attendance counters under keys that end with the user index, and flushes them to
    /// disk with PlayerPrefs.Save.
    /// </summary>
    public void SaveNewbieAttendancePlayerPrefs()
    {
        PlayerPrefs.SetInt("_newbieCurrentCount_" + _userIndex.ToString(), _newbieAttendanceCurrentCount);
        PlayerPrefs.SetInt("_newbieRewardCount_" + _userIndex.ToString(), this._newbieAttendanceRewardCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a user with nothing saved loads both
    /// counters as 0.
    /// </summary>
    public void LoadNewbieAttendancePlayerPrefs()
    {
        string _key = "_newbieCurrentCount_" + _userIndex.ToString();
        _newbieAttendanceCurrentCount = PlayerPrefs.GetInt(_key);

        _key = "_newbieRewardCount_" + _userIndex.ToString();
        _newbieAttendanceRewardCount = PlayerPrefs.GetInt(_key);
    }


    /// <summary>
    /// Largest number of tutorial ids stored under one PlayerPrefs key. Longer lists are spread
    /// over keys numbered 1, 2, 3 and so on.
    /// </summary>
    const int SAVE_SPLIT_SIZE = 30;
    /// <summary>
    /// Ids of completed tutorials, held as strings. Duplicates are not filtered out.
    /// </summary>
    List<string> _tutorial = new List<string>();
    public void LoadCollectionTutorialPlayerPrefs()
    {
        // Rebuilds the list from the numbered chunk keys, starting again from empty. Entries
        // already in memory are dropped.
        _tutorial.Clear();

        int _loadSize = 0;
        while (true)
        {
            // Chunk numbers start at 1, matching the (_index + 1) that
            // SaveCollectionTutorialPlayerPrefs writes. A missing or empty chunk ends the load.
            _loadSize++;
            string _loadkey = "_collectionTutorialList_" + _loadSize.ToString() + "_" + _userIndex.ToString();
            string _loadTutorialString = PlayerPrefs.GetString(_loadkey);
            if (string.IsNullOrEmpty(_loadTutorialString))
                break;

            string[] _loadStringArray = _loadTutorialString.Split(',');
            for (int i = 0; i < _loadStringArray.Length; i++)
            {
                if (string.IsNullOrEmpty(_loadStringArray[i]))
                    continue;

                _tutorial.Add(_loadStringArray[i]);
            }
            // Every saved entry ends with a comma, so a chunk of 30 ids splits into 31 parts and
            // the loop goes on to the next key. A chunk of 5 ids splits into 6 parts and stops
            // here. A chunk of 29 ids gives exactly 30 parts, so the loop reads one more key,
            // finds it empty and stops there.
            if (_loadStringArray.Length < SAVE_SPLIT_SIZE)
                break;
        }
    }

    public void SaveCollectionTutorialPlayerPrefs()
    {
        // Finds the chunk that holds the newest entry. With 31 ids, (31 - 1) / 30 = 1, so key 2
        // receives only the id at index 30. With 30 ids, 29 / 30 = 0 and key 1 receives indices 0
        // to 29. An empty list writes an empty string to key 1.
        int _index = Mathf.Max(0, _tutorial.Count - 1)/ SAVE_SPLIT_SIZE;
        string _key = "_collectionTutorialList_" + (_index + 1).ToString() + "_" + _userIndex.ToString();

        string typeTutorial = ",";
        string _param = string.Empty;
        // Only this last chunk is rewritten. Earlier chunks keep whatever was saved when they were
        // last written, so the list must only grow by appending, as AddTutorial does.
        for (int i = _index * SAVE_SPLIT_SIZE; i < _tutorial.Count; i++)
        {
            _param += _tutorial[i] + typeTutorial;
        }
        PlayerPrefs.SetString(_key, _param);
        PlayerPrefs.Save();
        GameUtil.Log(_key + " : " + _param);
    }
    #region UserIndex
    public void SetUserIndex(uint _index)
    {
        _userIndex = _index;
    }
    public uint GetUserIndex()
    {
        return _userIndex;
    }
    #endregion

    #region ID
    public void SetID(string _iid)
    {
        _userID = _iid;
    }
    public string GetID()
    {
        return _userID;
    }
    #endregion

    #region LeaderChar
    public void SetLeaderChar(uint _index)
    {
        _userLeaderChar = _index;
    }
    public void SetLeaderFrame(int _code)
    {
        _userLeaderFrame = _code;
    }
    public uint GetLeaderChar()
    {
        return _userLeaderChar;
    }
    public int GetLeaderFrame()
    {
        return _userLeaderFrame;
    }
    #endregion

    #region User Data Type(체험판)
    /// <summary>
    /// The account type and its countdown are set from outside. Nothing in this class uses the type
    /// to change behaviour.
    /// </summary>
    public void SetUserDataType(int _type)
    {
        _userDataType = _type;
    }
    public int GetUserDataType()
    {
        return _userDataType;
    }
    public void SetUserDataTypeRemainSeconds(int _seconds)
    {
        _userDataTypeRemainSeconds = _seconds;
        // Records the moment of setting, so the getter can take away the time elapsed since then.
        _userDataTypeCurrentTicks = DateTime.Now.Ticks;
    }
    public int GetUserDataTypeRemainSeconds()
    {
        // One DateTime tick is 100 ns, so dividing by 10,000,000 gives whole seconds. For example,
        // 600 seconds set and read 125.7 s later gives 600 - 125 = 475. The result floors at 0
        // once the time runs out.
        return (int)Mathf.Max(0, _userDataTypeRemainSeconds - (DateTime.Now.Ticks - _userDataTypeCurrentTicks) / 10000000);
    }
    #endregion

    // 재화
    #region Currency Common
    public int GetCurrencyCountByElementType(int _type)
    {
        // Maps an element-type code to its balance. Jewelry uses the combined free and cash total,
        // and any type not listed here returns 0.
        int _value = 0;
        switch ((ElementType)_type)
        {
            case ElementType.ET_GOLD:
                {
                    _value = _userGold;
                }
                break;
            case ElementType.ET_JEWELRY:
                {
                    _value = GetJewelry();
                }
                break;
            case ElementType.ET_ESCORTSTONE:
                {
                    _value = _userEscortGold;
                }
                break;
            case ElementType.ET_MEDAL:
                {
                    _value = _userMedal;
                }
                break;
            case ElementType.ET_HONORPOINT:
                {
                    _value = _userHonorPoint;
                }
                break;
        }
        return _value;
    }
    #endregion

    #region Gold Int
    public void AddGoldByClient(int _add)
    {
        _userGold += _add;
        // Negative amounts still change the balance and trigger WebEventIssueCheck, but only gains
        // count toward collection missions. The honor point and medal methods follow the same
        // pattern.
        if (_add > 0)
        {
            MissionManager.CompleteMission((int)MissionConditionType.MISSION_COND_TYPE_ELEMENT_COLLECT, (int)ElementType.ET_GOLD, _add);
        }
        GameUtil.WebEventIssueCheck();
    }
    public void SetGold(int _set)
    {
        _userGold = _set;
    }

    public int GetGold()
    {
        return _userGold;
    }
    #endregion

    #region EscorteGold Int
    public void AddEscortGoldByClient(int _add)
    {
        _userEscortGold += _add;
        if (_add > 0)
        {
            MissionManager.CompleteMission((int)MissionConditionType.MISSION_COND_TYPE_ELEMENT_COLLECT, (int)ElementType.ET_ESCORTSTONE, _add);
        }
        GameUtil.WebEventIssueCheck();
    }
    public void SetEscortGold(int _set)
    {
        _userEscortGold = _set;
    }
    public int GetEscortGold()
    {
        return _userEscortGold;
    }
    #endregion

    #region HonorPoint Int
    public void AddHonorPointByClient(int _add)
    {
        _userHonorPoint += _add;
        if (_add > 0)
        {
            MissionManager.CompleteMission((int)MissionConditionType.MISSION_COND_TYPE_ELEMENT_COLLECT, (int)ElementType.ET_HONORPOINT, _add);
        }
        GameUtil.WebEventIssueCheck();
    }
    public void SetHonorPoint(int _set)
    {
        _userHonorPoint = _set;
    }
    public int GetHonorPoint()
    {
        return _userHonorPoint;
    }
    #endregion

    #region Medal Int
    public void AddMedalByClient(int _add)
    {
		_userMedal += _add;

		if (_add > 0)
		{
            MissionManager.CompleteMission ((int)MissionConditionType.MISSION_COND_TYPE_ELEMENT_COLLECT, (int)ElementType.ET_MEDAL, _add);
		}
        GameUtil.WebEventIssueCheck();
	}
    public void SetMedal(int _set)
    {
        _userMedal = _set;
    }
    public int GetMedal()
    {
        return _userMedal;
    }
    #endregion

    #region Level & EXP Int
    public void AddExpByClient(uint _exp, bool _isMissionReward = false)
    {
        // At the maximum level, experience is discarded and the amount passed in is ignored.
        if (GetLevel() >= UserLevelupInfoData.GetUserMaxLevel())
        {
            _userExp = 0;
            return;
        }

        // The threshold belongs to the current level. It is read before the level changes, so the
        // subtraction below removes exactly the amount that level needed.
        uint _maxExp = UserLevelupInfoData.GetLevelMaxExp(GetLevel());
        _userExp += _exp;
        if (_userExp >= _maxExp)
        {
            SetLevel((short)(GetLevel() + 1));
            _userExp -= _maxExp;

            if (LevelUpWindow.Instance != null)
            {
                // SetLevel has already raised the level, so the window receives the previous
                // level.
                LevelUpWindow.Instance.StartLevelUp((short)(GetLevel() - 1), _isMissionReward);
            }
            MissionManager.CompleteMission((int)MissionConditionType.MISSION_COND_TYPE_LEVEL, GetLevel(), 1);

            // 레벨 업 -> 보너스 무브 지급 ( 일일 미션 보상으로 홈으로 바로 돌아가는 경우에, 깜박이는 표시 이슈 )

            int _bonusMove = UserLevelupInfoData.GetLevelBonusMovement(GetLevel());
            // The bonus movement is granted through AddMovementByClient, so the movement refill
            // timer is reset if movement was already at the cap for the new level.
            AddMovementByClient(_bonusMove);
            // Calls itself with 0 to handle overflow that crosses several levels. Example: at
            // level 3 with a 100 threshold and 80 exp, adding 150 gives 230, which becomes level 4
            // with 130. If level 4 needs 120, the recursive call makes level 5 with 10. It also
            // zeroes the exp if level 5 is the maximum.
            AddExpByClient(0, _isMissionReward);
            GameUtil.WebEventIssueCheck();
        }
    }

    public uint GetExp()
    {
        return _userExp;
    }
    public void SetExp(uint _exp)
    {
        // Any experience set at the maximum level is forced to 0, the same rule AddExpByClient
        // keeps.
        if (UserLevelupInfoData.GetUserMaxLevel() <= GetLevel())
        {
            _exp = 0;
        }
        _userExp = _exp;
    }
    public void SetLevel(short _level)
    {
        // Levels above the table maximum are clamped down to it. Lower values, including 0 or
        // negative ones, pass through unchanged.
        if (UserLevelupInfoData.GetUserMaxLevel() < _level)
            _level = (short)UserLevelupInfoData.GetUserMaxLevel();

        _userLevel = _level;
    }
    public short GetLevel()
    {
        // Clamps again on read, so the result stays within the maximum even if the table maximum
        // drops below the stored level.
        return (short)Mathf.Min(UserLevelupInfoData.GetUserMaxLevel(), _userLevel);
    }
    #endregion

    #region Movement Int
    public void AddMovementByClient(int _add)
    {
        // The check uses the count from before the addition. The timer resets only if movement was
        // already at or above the level's cap, not when this addition first reaches the cap.
        if (_userMovement >= UserLevelupInfoData.GetLevelMovement(GetLevel()))
        {

            SetMovementSeconds(0);
        }

        _userMovement += _add;            
        GameUtil.WebEventIssueCheck();
    }
    public void SetMovement(int _move)
    {
        _userMovement = _move;
    }
    public int GetMovement()
    {
        return _userMovement;
    }
    public void SetMovementSeconds(int _seconds)
    {
        // Stores the elapsed seconds minus 10. With a 5-minute interval, SetMovementSeconds(0)
        // makes the getter return 300 - (0 + -10) = 310 right away, and 290 after 20 seconds.
        // Passing 100 gives 300 - 90 = 210 at once.
        _userMovementSeconds = _seconds - 10;
        _userMovementReduceTicks = DateTime.Now.Ticks;
    }
    public int GetMovementRemainSeconds()
    {
        // Whole seconds since SetMovementSeconds was last called, computed from DateTime ticks, so
        // the countdown follows device wall-clock time.
        int _interpolation = (int)((DateTime.Now.Ticks - _userMovementReduceTicks) / 10000000);

        return Mathf.Max(0, GameDefaultData.Data._movementReduceMin * 60 - (_interpolation + _userMovementSeconds));
    }
    #endregion

    #region DuelSword Int
    public void AddDuelSwordByClient(int _add)
    {
        // Same timer rules as movement, but capped by the duel-mode maximum rather than a
        // per-level table.
        if (_userDuelSword >= DuelModeData.GetData()._maxDuelSword)
        {
            SetDuelSwordSeconds(0);
        }

        _userDuelSword += _add;
        GameUtil.WebEventIssueCheck();
    }
    public void SetDuelSword(int _sword)
    {
        _userDuelSword = _sword;
    }
    public int GetDuelSword()
    {
        return _userDuelSword;
    }
    public void SetDuelSwordSeconds(int _seconds)
    {
        _userDuelSwordSeconds = _seconds - 10;
        _userDuelSwordReduceTicks = DateTime.Now.Ticks;
    }
    public int GetDuelSwordRemainSeconds()
    {
        int _interpolation = (int)((DateTime.Now.Ticks - _userDuelSwordReduceTicks) / 10000000);

        // Uses the same -10 offset from SetDuelSwordSeconds, with the interval taken in minutes
        // from DuelModeData and floored at 0.
        return Mathf.Max(0, DuelModeData.GetData()._duelSwordReduceMin * 60 - (_interpolation + _userDuelSwordSeconds));
    }

    #endregion

    #region New Star Duel Int
    public void AddNewStarDuelSwordByClient(int _add)
    {
        // Uses its own cap, interval and tick anchor from NewStarDuelData, separate from the
        // regular duel swords.
        if (_userNewStarDuelSword >= NewStarDuelData.GetData()._maxNewStarDuelSword)
        {
            SetNewStarDuelSwordSeconds(0);
        }

        _userNewStarDuelSword += _add;
        GameUtil.WebEventIssueCheck();
    }
    public void SetNewStarDuelSword(int _sword)
    {
        _userNewStarDuelSword = _sword;
    }
    public int GetNewStarDuelSword()
    {
        return _userNewStarDuelSword;
    }
    public void SetNewStarDuelSwordSeconds(int _seconds)
    {
        _userNewStarDuelSwordSeconds = _seconds - 10;
        _userNewStarDuelSwordReduceTicks = DateTime.Now.Ticks;
    }
    public int GetNewStarDuelSwordRemainSeconds()
    {
        int _interpolation = (int)((DateTime.Now.Ticks - _userNewStarDuelSwordReduceTicks) / 10000000);

        return Mathf.Max(0, NewStarDuelData.GetData()._newStarDuelSwordReduceMin * 60 - (_interpolation + _userNewStarDuelSwordSeconds));
    }

    #endregion

    #region Jewelry(Cash / Free) Int
    public void AddJewelryByClient(int _add,bool _jewelryCash = false)
    {
        // Gains go to the cash or free balance depending on the flag, and either kind counts
        // toward the jewelry collection mission.
        if (_add > 0)
        {
            if (_jewelryCash)
            {
                _userJewelry_Cash += _add;
            }
            else
            {
                _userJewelry += _add;
            }
            MissionManager.CompleteMission((int)MissionConditionType.MISSION_COND_TYPE_ELEMENT_COLLECT, (int)ElementType.ET_JEWELRY, _add);
        }
        else
        {
            // Zero and negative amounts take from cash first, then from free. Example: with 30
            // cash and 100 free, adding -50 leaves cash at -20, so free becomes 80 and cash 0. The
            // free balance is not floored, so it can go negative.
            _userJewelry_Cash += _add;
            if (_userJewelry_Cash < 0)
            {
                _userJewelry += _userJewelry_Cash;
                _userJewelry_Cash = 0;
            }
        }
        GameUtil.WebEventIssueCheck();
    }
    public void SetJewelryFree(int _set)
    {
        _userJewelry = _set;
    }
    public void SetJewelryCash(int _set)
    {
        _userJewelry_Cash = _set;
    }

    public int GetJewelryFree()
    {
        return _userJewelry;
    }
    public int GetJewelryCash()
    {
        return _userJewelry_Cash;
    }
    public int GetJewelry()
    {
        // The spendable total used by GetCurrencyCountByElementType.
        return _userJewelry + _userJewelry_Cash;
    }
    #endregion

    #region Ettc
    public byte GetMaxDeckSlot()
    {
        return _maxDeckSlot;
    }
    public void SetMaxDeckSlot(byte _slot)
    {
        _maxDeckSlot = _slot;
    }
    public byte GetMaxSaveSlot()
    {
        // The default slot count from NewbieContentsData plus purchased extra slots, truncated to
        // a byte.
        return (byte)(NewbieContentsData.GetDefaultDeckSlot() + _addSaveSlotCount); // 데쓰 덱 슬롯 갯수
    }
    public void SetAddSaveSlot(byte _set)
    {
        _addSaveSlotCount = _set;
    }
    public byte GetAddSaveSlot()
    {
        return _addSaveSlotCount;
    }

    public int GetMaxDeckCost()
    {
        // Looks up the cost limit from the level table using the stored _userLevel field.
        return UserLevelupInfoData.GetLevelMaxCost(_userLevel);
    }

    /// <summary>
    /// 만들고 있는 인벤의 최대치를 여기서 없데이트를 해서 던져야 한다.
    /// </summary>
    public void SetMaxCharInventory(int _max)
    {
        _maxCharInventory = _max;
    }
    public int GetMaxCharInventory()
    {
        return _maxCharInventory;
    }
    public void SetMaxEquipInventory(int _max)
    {
        _maxEquipInventory = _max;
    }
    public int GetMaxEquipInventory()
    {
        return _maxEquipInventory;
    }
    public void SetMaxSoulItemInventory(int _max)
    {
        _maxSoulItemInventory = _max;
    }
    public int GetMaxSoulItemInventory()
    {
        return _maxSoulItemInventory;
    }

    /// <summary>
    /// 현재 튜토리얼 하고 있는 상태인지 체크 
    /// </summary>        
    public void SetNewbieState(int _state)
    {
        _newbieState = _state;
    }
    public int GetNewbieState()
    {
        return _newbieState;
    }

    public void AddTutorial(int _tutorialIndex)
    {
        string _addTutorial = String.Empty;
        // Ids are kept as decimal strings, the same form _isTutorial searches for and the chunked
        // PlayerPrefs lists hold.
        _addTutorial += Convert.ToString(_tutorialIndex);
        _tutorial.Add(_addTutorial);
        // Each addition immediately rewrites the last chunk in PlayerPrefs.
        SaveCollectionTutorialPlayerPrefs();
    }
    public bool _isTutorial(int _tutorialIndex)
    {
        // A linear search of the in-memory list. It returns false for every id until
        // LoadCollectionTutorialPlayerPrefs or AddTutorial has filled the list.
        return _tutorial.Contains(_tutorialIndex.ToString());
    }
    #region 플랫폼관련(OwnerData)
    int _platformLoginType = -1;
    string _ownerPlatformGameId = string.Empty;
    string _ownerAccessToken = string.Empty;

    public void InitPlatformInfo()
    {
        // Resets only the login type to -1. The access token and platform game id keep their
        // values.
        _platformLoginType = -1;
    }
    public void SetPlatformLoginData(int _platformType, string _token)
    {
        _platformLoginType = _platformType;
        _ownerAccessToken = _token;
    }
    public void SetPlatformGameId(string _id)
    {
        _ownerPlatformGameId = _id;
    }
    public int GetPlatformLoginType()
    {
        return _platformLoginType;
    }
    public string GetPlatformGameId()
    {
        return _ownerPlatformGameId;
    }
    public string GetAccessToken()
    {
        return _ownerAccessToken;
    }
    #endregion

    #region Thanks Point
    public void SetTotalThanksPoint(int _set)
    {
        _userTotalThanksPoint = _set;
    }
    public int GetTotalThanksPoint()
    {
        return _userTotalThanksPoint;
    }
    #endregion

    public void SetCreateAccountDay(int _day)
    {
        _createAccountDay = _day;
    }

    public int GetCreateAccountDay()
    {
        return _createAccountDay;
    }

    public int GetIllustCharCode()
    {
        return _illustCharCode;
    }
    public int GetIllustDesignCode()
    {
        return _illustDesignCode;
    }
    public void LoadMainIllustSelect()
    {
        // Missing keys load as 0. The two keys have no separator before the user index.
        _illustCharCode = PlayerPrefs.GetInt("_MainIllustCharCode" + _userIndex.ToString());
        _illustDesignCode = PlayerPrefs.GetInt("_MainIllustCostumeCode" + _userIndex.ToString());
    }
    public void SaveMainIllustDesignCode(int _charCode, int _designCode)
    {
        _illustCharCode = _charCode;
        _illustDesignCode = _designCode;

        // Updates the fields and PlayerPrefs together and flushes, so a later LoadMainIllustSelect
        // returns these codes.
        PlayerPrefs.SetInt("_MainIllustCharCode" + _userIndex.ToString(), _illustCharCode);
        PlayerPrefs.SetInt("_MainIllustCostumeCode" + _userIndex.ToString(), _illustDesignCode);
        PlayerPrefs.Save();
    }

    public void SetAchievementScore(int _score)
    {
        _achievementScore = _score;
    }
    public void AddAchievementScore(int _score)
    {
        _achievementScore += _score;
    }

    public int GetAchievementScore()
    {
        return _achievementScore;
    }
    public void SetInfoCostumeCode(int _code)
    {
        _infoCostumeCode = _code;
    }
    public int GetInfoCostumeCode()
    {
        return _infoCostumeCode;
    }

    public void SetInfoComment(string _text)
    {
        _infoComment = _text;
    }
    public string GetInfoComment()
    {
        return _infoComment;
    }

    public int GetIdleModeSelectTimeIndex()
    {
        return _idleModeSelectTimeIndex;
    }
    public void SetIdleModeSelectTimeIndex(int _index)
    {
        _idleModeSelectTimeIndex = _index;
    }

    public string GetIdleModeIllustPrefab()
    {
        return _idleModeIllustPrefab;
    }
    public string GetIdleModeIllustIcon()
    {
        return _idleModeIllustIcon;
    }
    public string GetIdleModeIllustIconName()
    {
        return _idleModeIllustIconName;
    }

    public int GetIdleModeTheme()
    {
        return _idleModeTheme;
    }

    public void SaveIdleModeTimeIndex()
    {
        PlayerPrefs.SetInt("_IdleModeTimeIndex" + _userIndex.ToString(), _idleModeSelectTimeIndex);
        PlayerPrefs.Save();
    }
    public void LoadIdleModeData()
    {
        // Missing string keys load as empty strings and missing int keys as 0.
        _idleModeIllustPrefab = PlayerPrefs.GetString("_IdleModeIllustPrefab" + _userIndex.ToString());
        _idleModeIllustIcon = PlayerPrefs.GetString("_IdleModeIllustIcon" + _userIndex.ToString());
        _idleModeIllustIconName = PlayerPrefs.GetString("_IdleModeIllustIconName" + _userIndex.ToString());
        // This key is spelled the same as in SaveIdleModeTheme. Both must change together or saved
        // themes stop loading.
        _idleModeTheme = PlayerPrefs.GetInt("_IdleMOdeTheme" + _userIndex.ToString());
        _idleModeSelectTimeIndex = PlayerPrefs.GetInt("_IdleModeTimeIndex" + _userIndex.ToString());
    }

    public void SaveIdleModeIllust(string _IllustPrefab, string _IllustIcon, string _IllustIconName)
    {
        _idleModeIllustPrefab = _IllustPrefab;
        _idleModeIllustIcon = _IllustIcon;
        _idleModeIllustIconName = _IllustIconName;

        PlayerPrefs.SetString("_IdleModeIllustPrefab" + _userIndex.ToString(), _idleModeIllustPrefab);
        PlayerPrefs.SetString("_IdleModeIllustIcon" + _userIndex.ToString(), _idleModeIllustIcon);
        PlayerPrefs.SetString("_IdleModeIllustIconName" + _userIndex.ToString(), _idleModeIllustIconName);
        PlayerPrefs.Save();
    }
    public void SaveIdleModeTheme(int _theme)
    {
        _idleModeTheme = _theme;
        // Persists the theme under the same key that LoadIdleModeData reads.
        PlayerPrefs.SetInt("_IdleMOdeTheme" + _userIndex.ToString(), _idleModeTheme);
        PlayerPrefs.Save();
    }

    public string GetStoryTalkBookSeason1Clip()
    {
        return _storyTalkBookSeason1Clip;
    }
    public void SetStoryTalkBookSeason1Clip(string _selectStoryTalk)
    {
        _storyTalkBookSeason1Clip = _selectStoryTalk;
    }
    public string GetStoryTalkBookSeason2Clip()
    {
        return _storyTalkBookSeason2Clip;
    }
    public void SetStoryTalkBookSeason2Clip(string _selectStoryTalk)
    {
        _storyTalkBookSeason2Clip = _selectStoryTalk;
    }

    public void LoadStoryTalkBookSeason1Clip()
    {
        // The Set methods above change only memory. A selection reaches PlayerPrefs only through
        // SaveStoryTalkBookClip.
        _storyTalkBookSeason1Clip = PlayerPrefs.GetString("_StoryTalkBookSeason1Clip" + _userIndex.ToString());
    }
    public void LoadStoryTalkBookSeason2Clip()
    {
        _storyTalkBookSeason2Clip = PlayerPrefs.GetString("_StoryTalkBookSeason2Clip" + _userIndex.ToString());
    }
    public void SaveStoryTalkBookClip(int campaignSeason)
    {
        // Writes only the field for the given season. For any other value nothing is written,
        // though PlayerPrefs.Save still runs.
        if (campaignSeason == (int)CampaignSeason.CS_1)
        {
            PlayerPrefs.SetString("_StoryTalkBookSeason1Clip" + _userIndex.ToString(), _storyTalkBookSeason1Clip);
        }
        if (campaignSeason == (int)CampaignSeason.CS_2)
        {
            PlayerPrefs.SetString("_StoryTalkBookSeason2Clip" + _userIndex.ToString(), _storyTalkBookSeason2Clip);
        }
        PlayerPrefs.Save();
    }
    #endregion
}
/// <summary>
/// Counters that reset each day, along with a time-limited mode countdown. SetDefaultDailyData
/// refills them from the static data tables.
/// </summary>
public class UserDailyData
{
    int _userEnergy;
    int _userThanksGivePoint;
    int _userDeleteFriendCount;
    int _userTerritoryClearCount;
    int _userTimeRetentionCount;
    int _userTimeRetentionSeconds;
    long _userTimeRetentionTicks;
    int _userGrowthModeWinLimitCount; // 체험판에서 실제로 플레이 할 수 없는 갯수
    int _userGrowthModeWinLimitReserveCount; // 어드밴스드 체험판에서 체험판이 끝나고 어드밴스드로 진입할 갯수
    int _userPartyRaidPlayCount;
    int _userfreeScoutCount;
    int _userArenaSword;

    #region init
    public UserDailyData()
    {
    }
    #endregion
    public void SetDefaultDailyData()
    {
        // Refills every counter from its table value and sets the time-retention countdown to 0,
        // so its remaining time reads 0 until a new value is set. Arena swords and party raid
        // plays are left unchanged.
        SetEnergy(EscortBattleInfoData.Info._dailyChargeEscortEnergy);
        SetThanksGivePoint(GameDefaultData.Data._thanksPointRechargeCount);
        SetDeleteFriendCount(FriendInfoData.Data._friendMaxDeleteOneDay);
        SetTerritoryClearCount(TerritorialData.GetBasicList()._territorialMovementCount);
        SetTimeRetentionSeconds(0);
        SetTimeRetentionCount(TimeRetentionData.Data._dailyChargeCount);
        // Assigned directly rather than through setters. These two come from the same
        // ModePlayLimitData record.
        _userGrowthModeWinLimitCount = ModePlayLimitData.Data._growthModePlayCount;
        _userGrowthModeWinLimitReserveCount = ModePlayLimitData.Data._growthModePlayCountInit;
        SetFreeScoutCount(GameDefaultData.Data._freeScoutCount);
    }

    #region Energy Int
    public void AddEnergyByClient(int _add)
    {
        // Has no upper or lower bound, so spending more energy than is held leaves a negative
        // value.
        _userEnergy += _add;
        GameUtil.WebEventIssueCheck();
    }
    public void SetEnergy(int _set)
    {
        _userEnergy = _set;
    }
    public int GetEnergy()
    {
        return _userEnergy;
    }
    #endregion

    /// <summary>
    /// Today's arena swords, the entries that AI arena battles cost.
    /// </summary>
    public int GetArenaSword()
    {
        return _userArenaSword;
    }
    public void SetArenaSword(int _set)
    {
        _userArenaSword = _set;
    }


    #region ThanksGivePoint Int
    public void AddThanksGivePoint(int _add)
    {
        _userThanksGivePoint += _add;
    }
    public void SetThanksGivePoint(int _set)
    {
        _userThanksGivePoint = _set;
    }
    public int GetThanksGivePoint()
    {
        return _userThanksGivePoint;
    }
    #endregion

    #region DeleteFriendCount Int
    public void CompleteDeleteFriend()
    {
        // Floors at 0, so extra deletions past the daily allowance leave the count at 0.
        _userDeleteFriendCount = Mathf.Max(0, _userDeleteFriendCount - 1);
    }
    public void SetDeleteFriendCount(int _set)
    {
        _userDeleteFriendCount = _set;
    }
    public int GetDeleteFriendCount()
    {
        return _userDeleteFriendCount;
    }
    #endregion

    /// <summary>
    /// AFK 성역 클리어 (횟수일체형)
    /// </summary>
    #region TerritoryClearCount Int
    public void SetTerritoryClearCount(int _set)
    {
        _userTerritoryClearCount = _set;
    }
    public int GetTerritoryClearCount()
    {
        return _userTerritoryClearCount;
    }
    public void MinusTerritoryClearCount()
    {
        _userTerritoryClearCount = Mathf.Max(0, _userTerritoryClearCount - 1);
    }
    #endregion

    /// <summary>
    /// 시간제 모드
    /// </summary>
    #region TimeRetentionCount Int
    public void SetTimeRetentionCount(int _set)
    {
        _userTimeRetentionCount = _set;
    }
    public int GetTimeRetentionCount()
    {
        return _userTimeRetentionCount;
    }
    #endregion
    #region TimeR etentionSeconds & time Remain Seconds
    public void SetTimeRetentionSeconds(int _seconds)
    {
        _userTimeRetentionSeconds = _seconds;
        // Anchors the countdown to the current wall-clock tick, as in UserDataBasic.
        _userTimeRetentionTicks = DateTime.Now.Ticks;
    }
    public int GetTimeRetentionRemainSeconds()
    {
        // Divides ticks by 10,000,000 as a float and truncates. For example, 3600 seconds set and
        // read 90.4 s later gives 3510. The result floors at 0.
        return Mathf.Max(0, _userTimeRetentionSeconds - (int)((DateTime.Now.Ticks - _userTimeRetentionTicks) / 10000000.0f));
    }
    #endregion

    /// <summary>
    /// 입문. 성장 모드
    /// </summary>
    #region GrowthModeWinLimitCount Int
    public int GetGrowthModeWinLimitCount()
    {
        return _userGrowthModeWinLimitCount;
    }
    public void SetGrowthModeWinLimitCount(int _set)
    {
        _userGrowthModeWinLimitCount = _set;
    }
    public void MinusGrowthModeWinLimitCount()
    {
        // Each of the Minus methods in this class lowers its count by one and stops at 0.
        _userGrowthModeWinLimitCount = Mathf.Max(0, _userGrowthModeWinLimitCount - 1);
    }
    #endregion

    #region GrowthModeWinLimitReserveCount int
    public int GetGrowthModeWinLimitReserveCount()
    {
        return _userGrowthModeWinLimitReserveCount;
    }
    public void SetGrowthModeWinLimitReserveCount(int _set)
    {
        _userGrowthModeWinLimitReserveCount = _set;
    }
    public void MinusGrowthModeWinLimitReserveCount()
    {
        _userGrowthModeWinLimitReserveCount = Mathf.Max(0, _userGrowthModeWinLimitReserveCount - 1);
    }
    #endregion

    #region PartyRaidPlayCount Int
    public int GetPartyRaidPlayCount()
    {
        return _userPartyRaidPlayCount;
    }
    public void SetPartyRaidPlayCount(int _set)
    {
        _userPartyRaidPlayCount = _set;
    }
    public void AddPartyRaidPlayCount(int _add)
    {
        // Has no cap, so additions can push the count past any daily limit set elsewhere.
        _userPartyRaidPlayCount += _add;
    }
    public void MinusPartyRaidPlayCount()
    {
        _userPartyRaidPlayCount = Mathf.Max(0, _userPartyRaidPlayCount - 1);
    }
    #endregion

    #region FreeScoutCount Int
    public int GetFreeScoutCount()
    {
        return _userfreeScoutCount;
    }
    public void SetFreeScoutCount(int _set)
    {
        _userfreeScoutCount = _set;
    }
    public void AddFreeScoutCount(int _add)
    {
        _userfreeScoutCount += _add;
    }
    public void MinusFreeScoutCount()
    {
        // Floors at 0 like the other daily counters, so a free scout used when none remain leaves
        // the count at 0.
        _userfreeScoutCount = Mathf.Max(0, _userfreeScoutCount - 1);
    }
    #endregion
}
