/*
 * Keeps the client-side state for festival and shop packages in static fields and answers UI
 * questions about it: whether a package is complete, has a claimable reward, can still be bought,
 * or is reserved. The two level-up package infos are created lazily by whichever accessor needs
 * them first. Their per-row reward states feed GetButtonState, which GetGridItemList, IsComplete
 * and IsGetReward all use to classify each free or cash reward. Per-index tables hold remaining
 * time, reservation flags, purchase bonuses, and auto-popup time and sequence, and setters called
 * from outside fill them. ReGameInit and InitAutoPopup clear separate groups of this state, and
 * neither clears the three bool flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//패키지 매니저
public static class PackageManager
{
    /// <summary>
    /// Like _levelupPackageInfo2, this is built on first access by SetState, GetState,
    /// GetPackageInfo or SetPurchase. ReGameInit sets it back to null, so the next access builds a
    /// fresh one.
    /// </summary>
    static LevelupPackageInfo _levelupPackageInfo1 = null;

    static LevelupPackageInfo _levelupPackageInfo2 = null;

	/// <summary>
	/// Integer package type codes taken by SetState, GetState and CheckGetRewardComplete; any other
	/// value is logged and not acted on.
	/// </summary>
	public const int LEVELUP1 = 1;
	public	const int LEVELUP2  = 2;

    /// <summary>
    /// Keyed by package index; IsReserve reaches the same entries by adding 1 to a package type.
    /// Reading a missing key through GetPackageReserve or IsReserve inserts false.
    /// </summary>
    static Dictionary<int, bool> _packageReserveTable = new Dictionary<int, bool>();
    /// <summary>
    /// ReGameInit leaves this and the sequence table alone; only InitAutoPopup empties them.
    /// </summary>
    static Dictionary<AutoPopupLocation, long> _autoPopupTimeTable = new Dictionary<AutoPopupLocation, long>();
    static Dictionary<AutoPopupLocation, int> _autoPopupSequenceTable = new Dictionary<AutoPopupLocation, int>();
    /// <summary>
    /// Goods index to bonus count. GetCurrencyPurchaseBonus inserts 0 for a goods index it has not
    /// seen.
    /// </summary>
    static Dictionary<int, int> _currencyPurchaseBonusTable = new Dictionary<int, int>();
    /// <summary>
    /// Package index to a PackageRemainTime object. After the first insert, SetPackageRemainTime
    /// updates that object in place.
    /// </summary>
    static Dictionary<int, PackageRemainTime> _packageRemainTimeTable = new Dictionary<int, PackageRemainTime>();

    static bool _isEscapeNewbiePackageReserve = false;           //뉴비패키지 예약 여부
    static bool _isPurchasePackage = false;                      //패키지 구매 여부

    /// <summary>
    /// Set true only by CheckScoutChar or through the setter; nothing in this class sets it back to
    /// false.
    /// </summary>
    static bool _isWakeUpPackageShow = false;                    //각성패키지 보여주기 여부

    public static bool IsEscapeNewbiePackageReserve
    {
        set { _isEscapeNewbiePackageReserve = value; }
        get { return _isEscapeNewbiePackageReserve; }
    }

    public static bool IsPurchasePackage
    {
        set { _isPurchasePackage = value; }
        get { return _isPurchasePackage; }
    }

    public static bool IsWakeUpPackageShow
    {
        set { _isWakeUpPackageShow = value; }
        get { return _isWakeUpPackageShow; }
    }

    /// <summary>
    /// Clears the level-up infos and the reserve, bonus and remaining-time tables. The auto-popup
    /// tables and the three bool flags keep their values.
    /// </summary>
    public static void ReGameInit()
    {
        _levelupPackageInfo1 = null;
        _levelupPackageInfo2 = null;
        _packageReserveTable.Clear();
        _currencyPurchaseBonusTable.Clear();
        _packageRemainTimeTable.Clear();
    }

    /// <summary>
    /// Returns 0 for an index that was never set, so an unknown package reads as having no time
    /// left.
    /// </summary>
    public static int GetPackageRemainTimeByIndex(int _index)
    {
        PackageRemainTime remainTime = null;
        if (_packageRemainTimeTable.TryGetValue(_index, out remainTime))
        {
            return remainTime.GetRemainTime();
        }
        return 0;
    }

    /// <summary>
    /// For a known index, the stored object is updated through SetRemainTime instead of being
    /// replaced; the first call for an index creates it.
    /// </summary>
    public static void SetPackageRemainTime(int _index, int _remainTime)
    {
        if (_packageRemainTimeTable.ContainsKey(_index))
        {
            _packageRemainTimeTable[_index].SetRemainTime(_remainTime);
        }
        else
        {
            _packageRemainTimeTable.Add(_index, new PackageRemainTime(_remainTime));
        }
    }

    /// <summary>
    /// Maps a package type to its festival index through FestivalData and returns 0 when the type
    /// has no festival entry.
    /// </summary>
    public static int GetPackageRemainTimeByPackageType(FestivalPackageType _type)
    {
        FestivalDataBasic basic = FestivalData.GetFestivalDataBasicByPackageType((int)_type);
        if (basic != null)
        {
            return GetPackageRemainTimeByIndex(basic._index);
        }
        return 0;
    }

    /// <summary>
    /// Reading has a side effect: a missing goods index is stored with a bonus of 0 before 0 is
    /// returned.
    /// </summary>
    public static int GetCurrencyPurchaseBonus(int _goodsIndex)
    {
        if (_currencyPurchaseBonusTable.ContainsKey(_goodsIndex))
        {
            return _currencyPurchaseBonusTable[_goodsIndex];
        }
        _currencyPurchaseBonusTable.Add(_goodsIndex, 0);
        return 0;
    }

    public static void SetCurrencyPurchaseBonus(int _goodsIndex, int _count)
    {
        if (_currencyPurchaseBonusTable.ContainsKey(_goodsIndex))
        {
            _currencyPurchaseBonusTable[_goodsIndex] = _count;
        }
        else
        {
            _currencyPurchaseBonusTable.Add(_goodsIndex, _count);
        }
    }

    //다시 보지 않기 체크
    public static bool GetNotReShow(int _festivalIndex)
    {
        // The value is stored per festival and per user, e.g. under NotReShow_7_42 for festival 7
        // and user 42. It holds the expiry string that SetNotReShow wrote.
        string retMessage = PlayerPrefs.GetString(string.Format("NotReShow_{0}_{1}", _festivalIndex.ToString(), UserDataManager.UserData.GetUserIndex()));

        // Nothing stored means the popup has not been suppressed.
        if (string.IsNullOrEmpty(retMessage)) return false;

        FestivalDataBasic basic = FestivalData.GetFestivalDataBasicByIndex(_festivalIndex);

        if (basic == null) return false;

        // Term 0 suppresses only while the stored string equals today's date string, so it lapses
        // once GetTodayDate changes. Term 1 suppresses while the stored next-Monday string still
        // sorts after today's string. Any other term never suppresses.
        switch(basic._popupShowTerm)
        {
            case 0: // 매일 5시 이후
                return retMessage.CompareTo(GlobalDateManager.GetTodayDate()) == 0;
            case 1: // 매주 월요일 5시 이후
                return retMessage.CompareTo(GlobalDateManager.GetTodayDate()) > 0;
        }

        return false;
    }

    /// <summary>
    /// Writes the expiry value that GetNotReShow compares against: today's date string for term 0,
    /// or next Monday's date at 05:00:00 for term 1. For any other term the value stays empty and
    /// nothing is saved.
    /// </summary>
    public static void SetNotReShow(int _festivalIndex)
    {
        FestivalDataBasic basic = FestivalData.GetFestivalDataBasicByIndex(_festivalIndex);
        if (basic == null) return;

        string retMessage = string.Empty;

        switch (basic._popupShowTerm)
        {
            case 0: // 매일 5시 이후
                retMessage = GlobalDateManager.GetTodayDate();
                break;
            case 1: // 매주 월요일 5시 이후
                System.DateTime dt = GetDateTimeByNextWeek(System.DayOfWeek.Monday);
                // Zero-padded month and day keep the value comparable as a string; month 3 and day
                // 2 are written as 03 and 02.
                retMessage = string.Format("{0}-{1:00}-{2:00} 05:00:00", dt.Year, dt.Month, dt.Day);
                break;
        }

        if (string.IsNullOrEmpty(retMessage)) return;

        PlayerPrefs.SetString(string.Format("NotReShow_{0}_{1}", _festivalIndex.ToString(), UserDataManager.UserData.GetUserIndex()), retMessage);
        // PlayerPrefs.Save writes to storage now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Counts the days forward from today to the given weekday. Example with GetTodayWeek returning
    /// 3 and Monday (1): (7 + 1 - 3) % 7 = 5 days. When today's value already equals Monday's, the
    /// remainder 0 becomes 7, so the result is a full week ahead rather than today.
    /// </summary>
    static DateTime GetDateTimeByNextWeek(DayOfWeek _week)
    {
        int days = 0;

        int d1 = 7;
        int d2 = GlobalDateManager.GetTodayWeek();
        days = d1 + (int)_week - d2;
        days %= d1;
        if (days == 0)
            days = d1;

        // Today's date string is split on '-' and ' ', and its first three parts are parsed as
        // year, month and day. This gives a DateTime at midnight.
        string[] tempString = GlobalDateManager.GetTodayDate().Split(new char[] { '-', ' ' });

        // With fewer than three parts, the fallback uses the device clock, which keeps the current
        // time of day instead of midnight.
        if (tempString.Length < 3) return System.DateTime.Now.AddDays(days);
        else
        {
            System.DateTime dt = new DateTime(int.Parse(tempString[0]), int.Parse(tempString[1]), int.Parse(tempString[2]));
            return dt.AddDays(days);
        }
    }

    /// <summary>
    /// Empties only the auto-popup time and sequence tables, which ReGameInit leaves alone.
    /// </summary>
    public static void InitAutoPopup()
    {
        _autoPopupTimeTable.Clear();
        _autoPopupSequenceTable.Clear();
    }

    #region 자동 팝업 로그

    //아이템 지급 위치에 따른 자동 팝업 시간 획득
    public static long GetAutoPopupTime(AutoPopupLocation _autoPopupLocation)
    {
        // Unlike the bonus and reserve lookups, a miss returns 0 without inserting an entry.
        if (_autoPopupTimeTable.ContainsKey(_autoPopupLocation))
        {
            return _autoPopupTimeTable[_autoPopupLocation];
        }
        return 0;
    }

    //아이템 지급 위치에 따른 자동 팝업 시간 세팅
    public static void SetAutoPopupTime(AutoPopupLocation _autoPopupLocation, long _time)
    {
        if (_autoPopupTimeTable.ContainsKey(_autoPopupLocation))
        {
            _autoPopupTimeTable[_autoPopupLocation] = _time;
        }
        else
        {
            _autoPopupTimeTable.Add(_autoPopupLocation, _time);
        }
    }

    //아이템 지급 위치에 따른 자동 팝업 시퀀스 획득
    public static int GetAutoPopupSequence(AutoPopupLocation _autoPopupLocation)
    {
        // As with the time table, an unknown location reads as sequence 0 and nothing is inserted.
        if (_autoPopupSequenceTable.ContainsKey(_autoPopupLocation))
        {
            return _autoPopupSequenceTable[_autoPopupLocation];
        }
        return 0;
    }

    //아이템 지급 위치에 따른 자동 팝업 시퀀스 세팅
    public static void SetAutoPopupSequence(AutoPopupLocation _autoPopupLocation, int _sequence)
    {
        if (_autoPopupSequenceTable.ContainsKey(_autoPopupLocation))
        {
            _autoPopupSequenceTable[_autoPopupLocation] = _sequence;
        }
        else
        {
            _autoPopupSequenceTable.Add(_autoPopupLocation, _sequence);
        }
    }

    #endregion

	//레벨업 보상 처리 (서버용)
    public static void SetState(int _packageType, int _index, int _state)
    {
        // The info is created here if needed, so a server update can arrive before any UI access.
        // The int state is cast straight to LevelupRewardState, so incoming values must follow
        // that enum's numbering.
        if (_packageType == LEVELUP1)
        {
            if (_levelupPackageInfo1 == null)
            {
                _levelupPackageInfo1 = new LevelupPackageInfo(FestivalPackageType.FPT_LEVELUP1);
            }

            _levelupPackageInfo1.SetState(_index, (LevelupRewardState)_state);
        }
        else if (_packageType == LEVELUP2)
        {
            if (_levelupPackageInfo2 == null)
            {
                _levelupPackageInfo2 = new LevelupPackageInfo(FestivalPackageType.FPT_LEVELUP2);
            }

            _levelupPackageInfo2.SetState(_index, (LevelupRewardState)_state);
        }
        else
        {
            // Unknown types are only logged; nothing is stored.
            GameUtil.Log("Invaild PackageType " + _packageType);
        }
    }

    public static int GetState(int _packageType, int _index)
    {
        if (_packageType == LEVELUP1)
        {
            if (_levelupPackageInfo1 == null)
            {
                _levelupPackageInfo1 = new LevelupPackageInfo(FestivalPackageType.FPT_LEVELUP1);
            }

            return (int)_levelupPackageInfo1.GetState(_index);
        }
        else if (_packageType == LEVELUP2)
        {
            if (_levelupPackageInfo2 == null)
            {
                _levelupPackageInfo2 = new LevelupPackageInfo(FestivalPackageType.FPT_LEVELUP2);
            }

            return (int)_levelupPackageInfo2.GetState(_index);
        }
        else
        {
            GameUtil.Log("Invaild PackageType " + _packageType);
        }

        // Reached only for a type other than LEVELUP1 and LEVELUP2; both known types return the
        // info's state cast to int.
        return -1;
    }

    //예약 처리
    public static void SetPackageReserve(int _index, bool _isReserve)
    {
        if (_packageReserveTable.ContainsKey(_index))
        {
            _packageReserveTable[_index] = _isReserve;
        }
        else
        {
            _packageReserveTable.Add(_index, _isReserve);
        }
    }

    public static bool GetPackageReserve(int _index)
    {
        bool returnBool = false;
        // A missing index is stored as false, so reading also fills the table.
        if(_packageReserveTable.TryGetValue(_index, out returnBool))
        {
            return returnBool;
        }

        _packageReserveTable.Add(_index, false);
        return false;
    }
    
    //레벨업 보상 처리(모두 수령 완료 확인)
    public static bool CheckGetRewardComplete(int _packageType)
    {
        if (_packageType == LEVELUP1)
        {
            // Goes through GetPackageInfo, so the info is created if needed before it is asked
            // whether every reward was taken.
            return GetPackageInfo(FestivalPackageType.FPT_LEVELUP1).CheckGetRewardComplete();
        }
        else if (_packageType == LEVELUP2)
        {
            return GetPackageInfo(FestivalPackageType.FPT_LEVELUP2).CheckGetRewardComplete();
        }
        else
        {
            GameUtil.Log("Invaild PackageType " + _packageType);
        }

        return false;
    }

    //이성 정찰에 따른 체크
    public static void CheckScoutChar(uint _charIndex)
    {
        // The wake-up package flag is raised only if the FPT_POPUP1 festival exists, GetNotReShow
        // does not suppress its popup, the flag is not already set, and the scouted character is
        // found.
        FestivalDataBasic festivalBasic = FestivalData.GetFestivalDataBasicByPackageType((int)FestivalPackageType.FPT_POPUP1);

        if (festivalBasic == null) return;

        if (GetNotReShow(festivalBasic._index)) return;

        if (_isWakeUpPackageShow) return;

        CharInvenBasic basic = CharInvenManager.GetCharInvenByIndex(_charIndex);

        if (basic == null) return;

        // The star comparison is inclusive: with a threshold of 5, a 5-star character sets the
        // flag.
        if (basic.GetStar() >= FestivalData.GetAutoPopupCharStar())
        {
            _isWakeUpPackageShow = true;
        }
    }

	//레벨업 보상 품목 총수
	public static int GetLevelupPackageRewardCount(FestivalPackageType _type)
	{
		return LevelupPackageData.GetLevelUpPackageCount(_type);
	}

    //레벨업 패키지 정보
    public static LevelupPackageInfo GetPackageInfo(FestivalPackageType _type)
    {
        // Returns null for any type other than the two level-up types. GetGridItemList, IsComplete
        // and IsGetReward use the result without a null check, so they must be given level-up
        // types only.
        if (_type == FestivalPackageType.FPT_LEVELUP1)
        {
            if (_levelupPackageInfo1 == null)
            {
                _levelupPackageInfo1 = new LevelupPackageInfo(FestivalPackageType.FPT_LEVELUP1);
            }
            return _levelupPackageInfo1;
        }
        else if (_type == FestivalPackageType.FPT_LEVELUP2)
        {
            if (_levelupPackageInfo2 == null)
            {
                _levelupPackageInfo2 = new LevelupPackageInfo(FestivalPackageType.FPT_LEVELUP2);
            }
            return _levelupPackageInfo2;
        }
        return null;
    }

    //구매 여부 지정(SERVER RESPONSE)
    public static void SetPurchase(FestivalPackageType _type, bool _purchase)
    {
        // Types other than the two level-up packages fall through the switch and change nothing.
        switch (_type)
        {
            case FestivalPackageType.FPT_LEVELUP1:
                if (_levelupPackageInfo1 == null)
                {
                    _levelupPackageInfo1 = new LevelupPackageInfo(FestivalPackageType.FPT_LEVELUP1);
                }
                _levelupPackageInfo1.IsPurchase = _purchase;
                break;
            case FestivalPackageType.FPT_LEVELUP2:
                if (_levelupPackageInfo2 == null)
                {
                    _levelupPackageInfo2 = new LevelupPackageInfo(FestivalPackageType.FPT_LEVELUP2);
                }
                _levelupPackageInfo2.IsPurchase = _purchase;
                break;
        }
    }

    //그리드에 뿌려질 item 정보 및 상태값 획득
    public static List<LevelupGridItemBasic> GetGridItemList(FestivalPackageType _packageType, LevelupPackageRewardButtonType _btnType)
    {
        LevelupPackageInfo info = GetPackageInfo(_packageType);
        List<LevelupPackageBasic> basicList = LevelupPackageData.GetBasicList(_packageType);
        List<LevelupGridItemBasic> gridItemList = new List<LevelupGridItemBasic>();

        // Row position i, not the row's _index, selects the reward state from info, so the state
        // at position i is paired with the data row at position i.
        for (int i = 0; i < basicList.Count; i++)
        {
            LevelupRewardState rewardState = info.GetState(i);

            if (_btnType == LevelupPackageRewardButtonType.LPRBT_FREE)
            {
                // Rows with no free item are skipped, so the grid can hold fewer entries than
                // basicList, and a grid position need not equal i.
                if (basicList[i]._freeItemType != 0)
                {
                    LevelupPackageRewardButtonState buttonState = GetButtonState(basicList[i],
                        LevelupPackageRewardButtonType.LPRBT_FREE, rewardState, info.IsPurchase);
                    
                    LevelupGridItemBasic gridItemBasic = new LevelupGridItemBasic(
                        basicList[i]._index,
                        LevelupPackageRewardButtonType.LPRBT_FREE,
                        buttonState,
                        basicList[i]._requireUserLevel,
                        basicList[i]._freeItemType,
                        basicList[i]._freeItemCode,
                        basicList[i]._freeItemCount,
                        basicList[i]._freeItemNameString
                        );

                    gridItemList.Add(gridItemBasic);
                }
            }
            else if (_btnType == LevelupPackageRewardButtonType.LPRBT_CASH)
            {
                // The cash side mirrors the free side, using the cash item fields and the same
                // purchase flag.
                if (basicList[i]._cashItemType != 0)
                {
                    LevelupPackageRewardButtonState buttonState = GetButtonState(basicList[i],
                        LevelupPackageRewardButtonType.LPRBT_CASH, rewardState, info.IsPurchase);

                    LevelupGridItemBasic gridItemBasic = new LevelupGridItemBasic(
                        basicList[i]._index,
                        LevelupPackageRewardButtonType.LPRBT_CASH,
                        buttonState,
                        basicList[i]._requireUserLevel,
                        basicList[i]._cashItemType,
                        basicList[i]._cashItemCode,
                        basicList[i]._cashItemCount,
                        basicList[i]._cashItemNameString
                        );

                    gridItemList.Add(gridItemBasic);
                }
            }
        }

        return gridItemList;
    }

    //패키지 클리어 여부 확인
    public static bool IsComplete(FestivalPackageType _packageType)
    {
        EventDateData eventDateData = null;
        FestivalDataBasic basic = null;

        // Each case returns false as soon as one completion condition fails. Only a break reaches
        // the final true, and unlisted types are never complete.
        switch (_packageType)
        {
            case FestivalPackageType.FPT_NEWBIE_ATTENDANCE:
                if (UserDataManager.UserData == null) return false;
                // A pending newbie attendance reward keeps the package incomplete even when the
                // count has reached the maximum.
                if (FestivalManager.Instance.IsNewbieAttendanceReward) return false;
                if (UserDataManager.UserData.NewbieAttendanceRewardCount < ContinuousAttendanceData.GetMaxAttendanceCount()) return false;
                break;
            case FestivalPackageType.FPT_LEVELUP1:
            case FestivalPackageType.FPT_LEVELUP2:
                LevelupPackageInfo info = GetPackageInfo(_packageType);
                List<LevelupPackageBasic> basicList = LevelupPackageData.GetBasicList(_packageType);
                // Both sides of every row must be COMPLETE. GetButtonState reports a side with no
                // item as COMPLETE, so empty sides never block completion, but a user below a
                // row's level gets LIMIT_LEVEL and keeps the package incomplete.
                for (int i = 0; i < basicList.Count; i++)
                {
                    if (GetButtonState(basicList[i], LevelupPackageRewardButtonType.LPRBT_FREE,
                        info.GetState(i), info.IsPurchase) != LevelupPackageRewardButtonState.LPRBS_COMPLETE)
                    {
                        return false;
                    }
                    else if (GetButtonState(basicList[i], LevelupPackageRewardButtonType.LPRBT_CASH,
                        info.GetState(i), info.IsPurchase) != LevelupPackageRewardButtonState.LPRBS_COMPLETE)
                    {
                        return false;
                    }
                }
                break;
            case FestivalPackageType.FPT_FIRST:
                basic = FestivalData.GetFestivalDataBasicByPackageType((int)_packageType);
                // Complete once the cached remaining time is 0 or less; the table is read here
                // without being refreshed.
                if (GetPackageRemainTimeByIndex(basic._index) > 0) return false;
                break;
            case FestivalPackageType.FPT_DAILYMISSION_EVENTBANNER:
                if (UserDataManager.UserData == null) return false;
                // Complete once the reward order has reached the rotation start, e.g. order 10
                // with a start of 10.
                if (UserDataManager.UserData.DailyMissionRewardOrder < MissionMileageData.GetRotationStart()) return false;
                break;
            case FestivalPackageType.FPT_POWERUP_ATTENDANCE:                
                // Complete for any attendance flag except AF_NONE.
                if (UserDataManager._attendanceSetData.GetAttendanceFlag() == AttendanceFlag.AF_NONE) return false;
                break;
            case FestivalPackageType.FPT_RETURN_ATTENDANCE:
                // Complete for any attendance flag except AF_RETURN.
                if (UserDataManager._attendanceSetData.GetAttendanceFlag() == AttendanceFlag.AF_RETURN) return false;
                break;

            case FestivalPackageType.FPT_CHRISTMAS:
            case FestivalPackageType.FPT_DAY_MEMORY:
            case FestivalPackageType.FPT_COSTUME:
            case FestivalPackageType.FPT_NEW_YEAR:
            case FestivalPackageType.FPT_EVENT_1:
                basic = FestivalData.GetFestivalDataBasicByPackageType((int)_packageType);

                // Missing festival data breaks out of the switch, so the package counts as
                // complete.
                if (basic == null) break;

                eventDateData = EventDateManager.GetEventDateData(basic._eventType, basic._eventCode);
                // Refreshes the cached remaining time from the event date data before testing it.
                // A missing event entry stores 0, which makes the package complete. IsGetReward's
                // FPT_DAY_MEMORY case reads the value stored here.
                SetPackageRemainTime(basic._index, eventDateData == null ? 0 : eventDateData.GetEventRemainSec());

                if (GetPackageRemainTimeByIndex(basic._index) > 0) return false;
                break;

            case FestivalPackageType.FPT_MISSION_CLEAR_EVENT:
                
                //미션 이벤트 수령 여부 확인
                basic = FestivalData.GetFestivalDataBasicByPackageType((int)_packageType);

                if (basic == null) break;

                // The mission code comes from _magicValue1. An inventory entry must be in
                // MIS_COMPLETE. With no inventory entry, the package is incomplete only while
                // MissionData still has the mission.
                MissionInvenBasic missionBasic = MissionManager.GetMissionBasicByCode(basic._magicValue1);

                if (missionBasic != null)
                {
                    if (missionBasic.GetMissionInvenState() != MissionInvenState.MIS_COMPLETE)
                    {
                        return false;
                    }
                }
                else
                {
                    MissionDataBasic missionDataBasic = MissionData.GetMissionDataBasicByCode(basic._magicValue1);
                    if(missionDataBasic != null)
                    {
                        return false;
                    }
                }

                break;

            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Reports whether a claimable reward is waiting. Unhandled types, and handled cases whose test
    /// fails, return false.
    /// </summary>
    public static bool IsGetReward(FestivalPackageType _packageType, FestivalDataBasic _basic = null)
    {
        switch (_packageType)
        {
            case FestivalPackageType.FPT_ROULETTE:
                // Needs at least one retention use left and its countdown at exactly 0 seconds.
                if (UserDataManager.DailyData.GetTimeRetentionCount() > 0 &&
                    UserDataManager.DailyData.GetTimeRetentionRemainSeconds() == 0)
                {
                    return true;
                }
                break;
            //레벨업 보상 리스트를 불러올때 타입 구분이 필요
            case FestivalPackageType.FPT_LEVELUP1:
            case FestivalPackageType.FPT_LEVELUP2:
                List<LevelupPackageBasic> basicList = LevelupPackageData.GetBasicList(_packageType);
                LevelupPackageInfo info = GetPackageInfo(_packageType);
                // Returns true as soon as either side of any row is claimable.
                for (int i = 0; i < basicList.Count; i++)
                {
                    if (GetButtonState(basicList[i], LevelupPackageRewardButtonType.LPRBT_FREE,
                        info.GetState(i), info.IsPurchase) == LevelupPackageRewardButtonState.LPRBS_GET_REREWARD)
                    {
                        return true;
                    }
                    else if (GetButtonState(basicList[i], LevelupPackageRewardButtonType.LPRBT_CASH,
                        info.GetState(i), info.IsPurchase) == LevelupPackageRewardButtonState.LPRBS_GET_REREWARD)
                    {
                        return true;
                    }
                }
                break;

            //다르마업 이벤트 패키지, 남은 시간 동안 구매가 가능할 때, 구매 가능한 잔여 수량을 보상 유무로 판단
            case FestivalPackageType.FPT_DAY_MEMORY:
                if (_basic == null) return false;

                // Uses the cached remaining time for _basic._index, which IsComplete refreshes for
                // this type. The goods are then looked up from the festival entry for the package
                // type, not from _basic.
                if (GetPackageRemainTimeByIndex(_basic._index) > 0)
                {
                    FestivalDataBasic basic = FestivalData.GetFestivalDataBasicByPackageType((int)_packageType);
                    if (basic != null)
                    {
                        GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(basic._freeGoodsIndex1);
                        if (goodsBasic != null)
                        {
                            int goodsLimitCount = goodsBasic._goodsLimitCount;

                            int getLimitCount = ShopBuyLimitManager.GetLimitCount(goodsBasic._goodsLimitCountField);

                            // True while the bought count is under the limit, e.g. a limit of 1
                            // with 0 bought.
                            if (goodsLimitCount > getLimitCount)
                            {
                                // 맛보기 지급
                                return true;
                            }
                        }
                    }
                }
                break;
        }

        return false;
    }
    
    /// <summary>
    /// Returns true when the first goods index is 0, or when any of the three linked goods can
    /// still be bought under its limit. Goods entries that are not found are skipped.
    /// </summary>
    public static bool IsPurchase(FestivalPackageType _packageType)
    {
        FestivalDataBasic basic = FestivalData.GetFestivalDataBasicByPackageType((int)_packageType);

        if (basic._goodsIndex1 == 0) return true;

        GoodsDataBasic goodsBasic1 = ShopGoodsData.GetGoodsBasicByIndex(basic._goodsIndex1);

        if (goodsBasic1 != null)
        {
            int goodsLimitCount1 = goodsBasic1._goodsLimitCount;

            int getLimitCount1 = ShopBuyLimitManager.GetLimitCount(goodsBasic1._goodsLimitCountField);

            // A limit of 3 with 2 bought returns true; with 3 bought, the check moves on to the
            // next goods.
            if (goodsLimitCount1 > getLimitCount1) return true;
        }

        GoodsDataBasic goodsBasic2 = ShopGoodsData.GetGoodsBasicByIndex(basic._goodsIndex2);

        if (goodsBasic2 != null)
        {
            int goodsLimitCount2 = goodsBasic2._goodsLimitCount;

            int getLimitCount2 = ShopBuyLimitManager.GetLimitCount(goodsBasic2._goodsLimitCountField);

            if (goodsLimitCount2 > getLimitCount2) return true;
        }

        GoodsDataBasic goodsBasic3 = ShopGoodsData.GetGoodsBasicByIndex(basic._goodsIndex3);

        if (goodsBasic3 != null)
        {
            int goodsLimitCount3 = goodsBasic3._goodsLimitCount;

            int getLimitCount3 = ShopBuyLimitManager.GetLimitCount(goodsBasic3._goodsLimitCountField);

            if (goodsLimitCount3 > getLimitCount3) return true;
        }

        return false;
    }

    //이벤트 예약여부 확인 (추후 구조를 바꿀 수도 있으니, Manager에서 처리하도록 함.)
    public static bool IsReserve(FestivalPackageType _packageType)
    {
        // Package type values map to reserve-table indices by adding 1, e.g. type value 4 reads
        // index 5, the same key SetPackageReserve and GetPackageReserve use.
        int _index = (int)_packageType + 1;
        if (_packageReserveTable.ContainsKey(_index))
        {
            return _packageReserveTable[_index];
        }

        _packageReserveTable.Add(_index, false);
        return false;
    }

    

    /// <summary>
    /// Classifies one side (free or cash) of one level-up row, and the order of checks matters. A
    /// side with no item is COMPLETE first. Next, a user below the required level gets LIMIT_LEVEL.
    /// Then an unbought cash side, with not every reward taken, gets REQUIRE_PURCHASE. Only after
    /// that does the claimed state choose between COMPLETE and GET_REREWARD.
    /// </summary>
    static LevelupPackageRewardButtonState GetButtonState(LevelupPackageBasic _basic, LevelupPackageRewardButtonType _btnType, LevelupRewardState _rewardState, bool _isPurchase)
    {
        if (_btnType == LevelupPackageRewardButtonType.LPRBT_FREE && _basic._freeItemType == 0)
        {
            return LevelupPackageRewardButtonState.LPRBS_COMPLETE;
        }
        else if (_btnType == LevelupPackageRewardButtonType.LPRBT_CASH && _basic._cashItemType == 0)
        {
            return LevelupPackageRewardButtonState.LPRBS_COMPLETE;
        }

        UserDataBasic userBasic = UserDataManager.UserData;

        if (userBasic.GetLevel() < _basic._requireUserLevel)
        {
            return LevelupPackageRewardButtonState.LPRBS_LIMIT_LEVEL;
        }
        else if (_rewardState < LevelupRewardState.LRS_ALL)
        {
            // Reached only when the level is met and not every reward is taken; that test relies
            // on LRS_ALL sorting above the partial states in the enum's numbering.
            if (_btnType == LevelupPackageRewardButtonType.LPRBT_CASH && _isPurchase == false)
            {
                return LevelupPackageRewardButtonState.LPRBS_REQUIRE_PURCHASE;
            }
        }

        if (_rewardState == LevelupRewardState.LRS_ALL)
        {
            return LevelupPackageRewardButtonState.LPRBS_COMPLETE;
        }
        else
        {
            // A partial state completes only its own side. With LRS_CASH the free side still
            // returns GET_REREWARD, and with LRS_FREE the cash side does too, as long as it was
            // bought.
            if (_btnType == LevelupPackageRewardButtonType.LPRBT_FREE && _rewardState == LevelupRewardState.LRS_FREE)
            {
                return LevelupPackageRewardButtonState.LPRBS_COMPLETE;
            }
            else if (_btnType == LevelupPackageRewardButtonType.LPRBT_CASH && _rewardState == LevelupRewardState.LRS_CASH)
            {
                return LevelupPackageRewardButtonState.LPRBS_COMPLETE;
            }
        }

        return LevelupPackageRewardButtonState.LPRBS_GET_REREWARD;
    }
}
