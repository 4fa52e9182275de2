/*
 * Holds static castle state: the focused stage, which is saved per user in PlayerPrefs; the
 * current score; a sync timer; a touch flag; and per-stage inventory and top-user tables. Each
 * stage passed to SetCastleTopData is queued, and SavePlayerPrefs writes the queued entries as
 * "owner,score,deck" strings keyed by stage and user index, along with a data version.
 * LoadPlayerPrefs reads those entries back only when the stored version matches; otherwise it
 * deletes them. Helpers map character types and special-term types to text codes, localized text
 * and widget info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DevilCastleManager
{
    /// <summary>
    /// Stage that was focused last, one-based.
    /// </summary>
    private static int _lastFocusStage = 1; // 지난번 읽었던 스테이지

    /// <summary>
    /// Reading clamps a stored value outside 1 through the last stage back to 1 in the field only:
    /// 0, or the last stage plus one, both read as 1.
    /// </summary>
    public static int LastFocusStage
    {
        get
        {
            if(_lastFocusStage <= 0 ||
               _lastFocusStage > DevilCastleData.GetLastStageNum())
            {
                _lastFocusStage = 1; // 1로 리셋
            }
            
            return _lastFocusStage;
        }
        
        set
        {
            _lastFocusStage = value;
            // Saved right away under a key that includes the user index.
            PlayerPrefs.SetInt(string.Format("_devilcastle_lastfocus_{0}", UserDataManager.UserData.GetUserIndex()), _lastFocusStage);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 현재 스코어
    /// </summary>
    /// <value>The current stage score.</value>
    private static int _currentStageScore = 0;
    public static int CurrentStageScore
    {
        get
        {
            return _currentStageScore;
        }
        
        set
        {
            _currentStageScore = value;
        }
    }

    // 마지막 정보를 가져온 ticks
    // 최대 10분 마다
    // 정기적으로 동기화해 줌
    private static long _syncTicks = 0;
    private static readonly int _updateSec = 600; // 10 min, 60 * 10
    /// <summary>
    /// The first call starts the timer and returns true. Later calls return true once at least 600
    /// seconds have passed, and then restart the timer.
    /// </summary>
    public static bool IsUpdateSync()
    {
        if(_syncTicks == 0)
        {
            _syncTicks = DateTime.Now.Ticks;
            return true;
        }

        // Ticks divided by 10,000,000 gives whole seconds, and negative gaps become 0: at 599 s
        // the result is false, at 600 s it is true.
        var time = Mathf.Max(0, (int)((DateTime.Now.Ticks - _syncTicks) / 10000000));
        if(time >= _updateSec)
        {
            _syncTicks = DateTime.Now.Ticks;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The list's scroll loop reads this flag to hold back snapping while the UI is touched.
    /// </summary>
    public static bool IsTouchUI
    {
        get; set;
    }

    /// <summary>
    /// 악마성 전척 인벤 데이터
    /// </summary>
    private static Dictionary<int, DevilCastleInvenBasic> _devilCastleInvenBasicTable = new Dictionary<int, DevilCastleInvenBasic>();

    /// <summary>
    /// Top user 테이블
    /// </summary>
    private static Dictionary<int, DevilCastleTopUserBasic> _topUserBasicTable = new Dictionary<int, DevilCastleTopUserBasic>();

    /// <summary>
    /// Top List 변경된 데이터 ( PlayerPrefs 저장용 )
    /// </summary>
    private static List<int> _topDataChangeStageList = new List<int>();

    /// <summary>
    /// play pref 데이터의 침범을 방지하기 위한 verion
    /// 클라이언트에서 관리하는 play pref 버전을 악마성 데이터의 것과 매치시켜준다.
    /// 악마성 데이터가 바뀌면 버전을 1키워주자.
    /// </summary>
    private static int _devilCastleDataVersion = 107;

    /// <summary>
    /// Empties only the two tables; the change queue and the focus stage stay as they are.
    /// </summary>
    public static void Clear()
    {
        _devilCastleInvenBasicTable.Clear();
        _topUserBasicTable.Clear();
    }
    
    /// <summary>
    /// Accepts stages 0 through the last stage. A duplicate stage is logged and dropped, so the
    /// first object inserted stays in the table and later changes must be made on that object.
    /// </summary>
    public static void InsertCastleInvenBasic(int _stage, DevilCastleInvenBasic _castleInvenBasic)
    {
        if(_stage < 0 || _stage > DevilCastleData.GetLastStageNum())
        {
            GameUtil.Log("DevilCastleManager - SetCastleClearData Out of Range _stage " + _stage);
            return;
        }
        
        if(_devilCastleInvenBasicTable.ContainsKey(_stage) == true)
        {
            GameUtil.Log("Already Insert Data _stage " + _stage);
            return;
        }
        
        _devilCastleInvenBasicTable.Add(_stage, _castleInvenBasic);
    }
    
    /// <summary>
    /// Uses the same range check. An existing entry is updated in place with its deck parsed again;
    /// a new stage gets a new entry.
    /// </summary>
    public static void SetCastleTopData(int _stage, uint _ownerIndex, int _clearScore, string _deckInfo)
    {
        if(_stage < 0 || _stage > DevilCastleData.GetLastStageNum())
        {
            GameUtil.Log("DevilCastleManager - SetCastleClearData Out of Range _stage " + _stage);
            return;
        }

        // 갱신할때 요
        _topDataChangeStageList.Add(_stage);

        if(_topUserBasicTable.ContainsKey(_stage) == true)
        {
            _topUserBasicTable[_stage]._ownerIndex = _ownerIndex;
            _topUserBasicTable[_stage]._clearScore = _clearScore;
            _topUserBasicTable[_stage].SetDeckList(_deckInfo);
        }
        else
        {
            _topUserBasicTable.Add(_stage, new DevilCastleTopUserBasic(_ownerIndex, _clearScore, _deckInfo));
        }
    }
    
    /// <summary>
    /// Returns null for a stage with no entry.
    /// </summary>
    public static DevilCastleInvenBasic GetCastleInvenBasic(int _stage)
    {
        if(_devilCastleInvenBasicTable.ContainsKey(_stage) == true)
        {
            return _devilCastleInvenBasicTable[_stage];
        }

        return null;
    }

    /// <summary>
    /// Returns null for a stage with no top user.
    /// </summary>
    public static DevilCastleTopUserBasic GetCastleTopUserBasic(int _stage)
    {
        if(_topUserBasicTable.ContainsKey(_stage) == true)
        {
            return _topUserBasicTable[_stage];
        }

        return null;
    }

    public static void LoadPlayerPrefs()
    {
        // GetInt gives 0 when the key is absent, and the LastFocusStage getter turns 0 into 1.
        _lastFocusStage = PlayerPrefs.GetInt(string.Format("_devilcastle_lastfocus_{0}", UserDataManager.UserData.GetUserIndex()));

        int maxStageNum = DevilCastleData.GetLastStageNum();

        // 쌓여진 버전과 DB 버전이랑 다르면? 전부 지우자
        var userIndex = UserDataManager.UserData.GetUserIndex();
        var savedVersion = PlayerPrefs.GetInt("_devilcastledataversion_" + userIndex.ToString());

        // A missing or different stored version deletes the top keys for stages 1 through the last
        // stage and returns before anything is loaded.
        if(savedVersion != _devilCastleDataVersion)
        {
            for(int i=1; i<=maxStageNum; ++i)
            {
                PlayerPrefs.DeleteKey(string.Format("_devilcastletop_{0}_{1}", i, userIndex));
            }

            PlayerPrefs.Save();

            return;
        }

        // Empty strings are skipped. Each entry is split on commas into owner index, score and
        // deck text, in the order SavePlayerPrefs writes them.
        for(int i=1; i<=maxStageNum; ++i)
        {
            var prefString = PlayerPrefs.GetString(string.Format("_devilcastletop_{0}_{1}", i, userIndex));
            if(string.IsNullOrEmpty(prefString) == true)
            {
                continue;
            }

            // ownerindex, score, deck
            var prefSplit = prefString.Split(',');

            int index = 0;

            _topUserBasicTable.Add(i,       // stage num
                                       new DevilCastleTopUserBasic( Convert.ToUInt32(prefSplit[index++]), // owner_index
                                       								Convert.ToInt32(prefSplit[index++]),    // score
                                                               		prefSplit[index++])); // deck
        }
    }

    /// <summary>
    /// Writes only the queued stages, then stores the version, then empties the queue.
    /// </summary>
    public static void SavePlayerPrefs()
    {
        var userIndex = UserDataManager.UserData.GetUserIndex();

        // 변경된 정보만 저장
        for(int i=0; i<_topDataChangeStageList.Count; ++i)
        {
			// A queued stage with no table entry is skipped.
			DevilCastleTopUserBasic top = GetCastleTopUserBasic(_topDataChangeStageList[i]);

            if(top != null)
            {
                PlayerPrefs.SetString(string.Format("_devilcastletop_{0}_{1}", _topDataChangeStageList[i], userIndex),
                    string.Format("{0},{1},{2}", top._ownerIndex, top._clearScore, top._deckInfo));
            }
        }

        // 키vaule가 다른놈이 있으면 버전 확인해보고 다르면 다 지워버리자.
        PlayerPrefs.SetInt("_devilcastledataversion_" + userIndex.ToString(), _devilCastleDataVersion);

        _topDataChangeStageList.Clear();
        PlayerPrefs.Save();
    }
    /// <summary>
    /// ui text data 로 뿌리기 위함
    /// </summary>
    /// <returns>The local text code by char type.</returns>
    /// <param name="_type">Type.</param>
    public static int GetLocalTextCodeByCharType(CharType _type)
    {
        // Returns a fixed local text code for each of the four character types, and 0 for any
        // other value.
        switch(_type)
        {
        case CharType.CT_ATTACK:
            return 29;

        case CharType.CT_DEFENSE:
            return 30;

        case CharType.CT_MAGIC:
            return 31;

        case CharType.CT_RECOVERY:
            return 32;
        }

        return 0;
    }

    /// <summary>
    /// 스페셜 텀즈용 설명
    /// </summary>
    /// <returns>The special terms text.</returns>
    /// <param name="_type">Type.</param>
    /// <param name="_value">Value.</param>
    /// <param name="_localTextCode">Local text code.</param>
    public static string GetSpecialTermsText(int _type, int _value, int _localTextCode)
    {
        // DCSTT_NONE returns the text unchanged. DCSTT_TYPE_LIMIT replaces '@' with the name text
        // of the character type. Every other type replaces '@' with the number, so a value of 3
        // becomes "3".
        switch((DevilCastleSpecialTermsType)_type)
        {
            case DevilCastleSpecialTermsType.DCSTT_NONE:
                return LocalTextData.GetLocalText(_localTextCode);

            case DevilCastleSpecialTermsType.DCSTT_TYPE_LIMIT:
                // The value is cast through byte before it is converted to CharType.
                int charTypeCode = GetLocalTextCodeByCharType((CharType)(byte)_value);
                return LocalTextData.GetLocalText(_localTextCode).Replace("@", LocalTextData.GetLocalText(charTypeCode));

            default:
                return LocalTextData.GetLocalText(_localTextCode).Replace("@", _value.ToString());
        }
    }

    public static GameWidgetDevilCastleInfo GetGameWidgetDevilCastleInfo(int _type, int _value)
    {
        // Defaults are a value of 0 with both flags off; the default branch returns this
        // unchanged.
        GameWidgetDevilCastleInfo info = new GameWidgetDevilCastleInfo(0, false, false, (DevilCastleSpecialTermsType)_type);

        switch((DevilCastleSpecialTermsType)_type)
        {
        case DevilCastleSpecialTermsType.DCSTT_TYPE_LIMIT:
        case DevilCastleSpecialTermsType.DCSTT_GRADE_LIMIT:
            info._value = _value;
            info._isCountEnable = false;
            // For type and grade limits, the icon shows whether BattlePlayManager reports the term
            // as met, and no count is shown.
            info._isIconEnable = BattlePlayManager.CheckSpecialTermsByType(_type, _value);
            break;

        case DevilCastleSpecialTermsType.DCSTT_CHAR_LIMIT:
            // For the character limit, the count is the owner's deck characters as reported by
            // GetDeckCharDataCount(true).
            info._value = BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true);
            info._isCountEnable = true;
            info._isIconEnable = true;
            break;

        case DevilCastleSpecialTermsType.DCSTT_COST_LIMIT:
            info._value = BattlePlayManager.GetOwnerPlayData().GetDeckCost();
            info._isCountEnable = true;
            info._isIconEnable = true;
            break;

        case DevilCastleSpecialTermsType.DCSTT_DEATH_LIMIT:
        case DevilCastleSpecialTermsType.DCSTT_TURN_LIMIT:
            // Death and turn limits start counting at 0.
            info._value = 0;
            info._isCountEnable = true;
            info._isIconEnable = true;
            break;

        default:
            break;
        }

        return info;
    }
}
