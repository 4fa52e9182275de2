/*
 * Collects character pick counts per tab, character type and week, ranks them, and hands sorted
 * lists to the UI. InitTable must run for a tab before SetPopularCharRank or
 * SetPopularCharPrevRank, which drop data for tabs not in the tables. Current-week counts must be
 * fed before earlier weeks, because earlier weeks only update existing records. ProcessRanking
 * then ranks the previous-period records before the current ones, since each current record looks
 * up its previous rank by unique code. All state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One character's previous-period pick count, ranked in place by ProcessRanking: _allRank across
/// all types and _typeRank within its type. Both stay 0 until ranked.
/// </summary>
public class PopularCharPrevRank
{
    public PopularCharPrevRank(int _charUniqueCode, int _selectCount)
    {
        this._charUniqueCode    = _charUniqueCode;
		this._selectCount       = _selectCount;
    }

	public int _allRank         = 0;
    public int _typeRank        = 0;
    public int _selectCount     = 0;
	public int _charUniqueCode  = 0;
}

/// <summary>
/// One character's record for a tab, holding pick counts indexed by PopularCharWeekType plus
/// current and previous ranks; a previous rank of 0 means no earlier record was found.
/// </summary>
public class PopularCharBasic
{
    public PopularCharBasic(PopularCharWeekType _weekType, int _charUniqueCode, int _selectCount)
    {
        this._charUniqueCode = _charUniqueCode;
        // Only the week type given here gets a count; the other weeks stay 0 until SetCount runs.
        this._selectCount[(int)_weekType] = _selectCount;
    }

    public void SetCount(PopularCharWeekType _weekType, int _selectCount)
    {
        this._selectCount[(int)_weekType] = _selectCount;
    }
    
    // Rank 변경을 체크하기 위해 데이터를 저장
    public bool             _isFirst;

	public int              _charUniqueCode;

    public int              _prevTypeRank                                       = 0;
    public int              _currentTypeRank                                    = 0;

	public int              _prevAllRank                                        = 0;
	public int              _currentAllRank                                     = 0;

	public int[]            _selectCount                                        = new int[(int)PopularCharWeekType.PCWT_MAX];
}

public static class PopularCharManager
{
    /// <summary>
    /// Shared with the UI: PCST_ALL makes rows show overall ranks, and PopularCharItemList casts
    /// this value to a CharType when fetching its list.
    /// </summary>
    private static PopularCharSortType _sortType = PopularCharSortType.PCST_ALL;
    public static PopularCharSortType SortType { get { return _sortType; } set { _sortType = value; } }

    // 콜렉션 랭킹 개수
    private static int _worldBossAttackCurCollection    = 0;
    /// <summary>
    /// Together with the current-week attack total above, these hold the world-boss pick totals per
    /// week. SetCollectionRank fills them, and GetCollectionRank returns them as gauge
    /// denominators.
    /// </summary>
    private static int _worldBossAttack1WeekCollection  = 0;
    private static int _worldBossDefenceCurCollection   = 0;
    private static int _worldBossDefence1WeekCollection = 0;

    // 랭킹 변경 체크에 필요한 데이터
    // 캐릭터 타입별로 비교 및 이번주/저번주차 정보 모두 담을 수 있는 공간
    private static Dictionary<PopularCharTabType, Dictionary<CharType, List<PopularCharBasic>>> _popularCharTable = new Dictionary<PopularCharTabType, Dictionary<CharType, List<PopularCharBasic>>>();

    /// <summary>
    /// Reused by every GetPopularCharList call, which clears it first, so all callers share one
    /// list object.
    /// </summary>
    private static List<PopularCharBasic> _thisWeekList                 = new List<PopularCharBasic>();

    // 전체결전랭킹, 캐릭터타입별 정보 모두 가진 Table
    private static Dictionary<PopularCharTabType, Dictionary<CharType, List<PopularCharPrevRank>>> _prevRankTable = new Dictionary<PopularCharTabType, Dictionary<CharType, List<PopularCharPrevRank>>>();

    /// <summary>
    /// Adds empty per-type tables for the tab if they are missing; existing data for the tab is
    /// kept.
    /// </summary>
    public static void InitTable(PopularCharTabType _tabType)
    {
        if (!_popularCharTable.ContainsKey(_tabType))
        {
            _popularCharTable.Add(_tabType, new Dictionary<CharType, List<PopularCharBasic>>());
        }

        if (!_prevRankTable.ContainsKey(_tabType))
        {
            _prevRankTable.Add(_tabType, new Dictionary<CharType, List<PopularCharPrevRank>>());
        }
    }

    public static void Clear()
    {
        _prevRankTable.Clear();
        _popularCharTable.Clear();
    }

    /// <summary>
    /// After removal, the tab must go through InitTable again before new counts are accepted.
    /// </summary>
    public static void Clear(PopularCharTabType _tabType)
	{
        if (_prevRankTable.ContainsKey(_tabType))
        {
            _prevRankTable.Remove(_tabType);
        }

        if (_popularCharTable.ContainsKey(_tabType))
		{
			_popularCharTable.Remove(_tabType);
		}
	}

    public static bool IsData(PopularCharTabType _tabType)
    {
        Dictionary<CharType, List<PopularCharBasic>> _charTypeDic = null;

        if (_popularCharTable.TryGetValue(_tabType, out _charTypeDic))
        {
            return _charTypeDic.Count > 0;
        }

        // A tab that was never initialized also reports true; an initialized tab reports true only
        // once some character type has data.
        return true;
    }

    public static int GetCollectionRank(PopularCharTabType _tapType, PopularCharWeekType _weekType)
    {
        // Duel tabs use one default value for every week, and world-boss tabs use the stored
        // totals for the current week and one week back. Any other pairing returns -1, which the
        // gauge treats as empty.
        switch (_tapType)
        {
        case PopularCharTabType.PCTT_DUEL:
        case PopularCharTabType.PCTT_NEWSTAR_DUEL:
            return GameDefaultData.Data._duelCollectionRank;
        case PopularCharTabType.PCTT_WORLDBOSS_ATTACK:
            if (PopularCharWeekType.PCWT_CURRENT == _weekType)
            {
                return _worldBossAttackCurCollection;
            }
            else if (PopularCharWeekType.PCWT_BEFORE_1WEEK == _weekType)
            {
                return _worldBossAttack1WeekCollection;
            }
            break;
        case PopularCharTabType.PCTT_WORLDBOSS_DEFENCE:
            if (PopularCharWeekType.PCWT_CURRENT == _weekType)
            {
                return _worldBossDefenceCurCollection;
            }
            else if (PopularCharWeekType.PCWT_BEFORE_1WEEK == _weekType)
            {
                return _worldBossDefence1WeekCollection;
            }
            break;
        }

        return -1;
    }

    public static void SetPopularCharRank(PopularCharTabType _tabType, CharType _charType, PopularCharWeekType _weekType, int _charUniqueCode, int _selectCount)
	{
        Dictionary<CharType, List<PopularCharBasic>> _charTypeDic = null;

        if (_popularCharTable.TryGetValue(_tabType, out _charTypeDic))
        {
            if (false == _charTypeDic.ContainsKey(_charType))
            {
                _charTypeDic.Add(_charType, new List<PopularCharBasic>());
            }

            // Current-week data creates a new record without checking for an existing one, so
            // feeding the same character twice yields two records. Earlier weeks only update the
            // record found by unique code and are dropped if none exists yet.
            if (PopularCharWeekType.PCWT_CURRENT == _weekType)
            {
                _charTypeDic[_charType].Add(new PopularCharBasic(_weekType, _charUniqueCode, _selectCount));
            }
            else
            {
                PopularCharBasic _popularCharBasic = _charTypeDic[_charType].Find(obj => obj._charUniqueCode == _charUniqueCode);

                if(null != _popularCharBasic)
                {
                    _popularCharBasic.SetCount(_weekType, _selectCount);
                }
            }
        }
    }

    public static void SetPopularCharPrevRank(PopularCharTabType _tapType, CharType _charType, int _charUniqueCode, int _selectCount)
	{
        Dictionary<CharType, List<PopularCharPrevRank>> _charTypeDic = null;

        if (_prevRankTable.TryGetValue(_tapType, out _charTypeDic))
        {
            if (false == _charTypeDic.ContainsKey(_charType))
            {
                _charTypeDic.Add(_charType, new List<PopularCharPrevRank>());
            }

            // Every call appends, with no duplicate check.
            _charTypeDic[_charType].Add(new PopularCharPrevRank(_charUniqueCode, _selectCount));
        }
    }

    public static List<PopularCharBasic> GetPopularCharList(PopularCharTabType _tapType, CharType _charType)
    {
        // Clearing here also empties any list a caller kept from an earlier call, since it is the
        // same object.
        _thisWeekList.Clear();

        Dictionary<CharType, List<PopularCharBasic>> _charTypeDic = null;

        if (_popularCharTable.TryGetValue(_tapType, out _charTypeDic))
        {
            // CT_MAX stands for all types: every type's records are merged and ordered by overall
            // rank, while a single type is ordered by its type rank. Ties put the larger unique
            // code first. An uninitialized tab or an absent type gives an empty list.
            if(CharType.CT_MAX == _charType)
            {
                // 전체 캐릭터 리스트로 출력

                for (CharType i = CharType.CT_ATTACK; i < CharType.CT_MAX; ++i)
                {
                    if (true == _charTypeDic.ContainsKey(i))
                    {
                        for (int j = 0; j < _charTypeDic[i].Count; ++j)
                        {
                            _thisWeekList.Add(_charTypeDic[i][j]);
                        }
                    }
                }

                _thisWeekList.Sort ((x, y) =>
                {
                    int result = x._currentAllRank.CompareTo(y._currentAllRank);
                    if (0 == result)
                    {
                        return y._charUniqueCode.CompareTo(x._charUniqueCode);
                    }
                    else
                    {
                        return result;
                    }
                });
                
            }
            else if (true == _charTypeDic.ContainsKey(_charType))
            {
                // 캐릭터 타입별 리스트로 출력
                for (int i = 0; i < _charTypeDic[_charType].Count; ++i)
                {
                    _thisWeekList.Add(_charTypeDic[_charType][i]);
                }

                _thisWeekList.Sort((x, y) =>
                {
                    int result = x._currentTypeRank.CompareTo(y._currentTypeRank);
                    if (0 == result)
                    {
                        return y._charUniqueCode.CompareTo(x._charUniqueCode);
                    }
                    else
                    {
                        return result;
                    }
                });
            }
        }

        return _thisWeekList;
    }

    // 전주에 뽑힌 캐릭터인지 체크하기 위해 처음으로 뽑힌 캐릭터인지 확인
    public static void CheckFirstData(PopularCharTabType _tapType)
    {
        Dictionary<CharType, List<PopularCharBasic>> _charTypeDic = null;

        if (_popularCharTable.TryGetValue(_tapType, out _charTypeDic))
        {
            for (CharType i = CharType.CT_ATTACK; i < CharType.CT_MAX; ++i)
            {
                if (true == _charTypeDic.ContainsKey(i))
                {
                    for (int j = 0; j < _charTypeDic[i].Count; ++j)
                    {
                        // A character with no picks one week and two weeks back is marked first.
                        // The flag is only set here, never cleared, and GetRankChangeText then
                        // shows the character as unchanged.
                        if (0 == _charTypeDic[i][j]._selectCount[(int)PopularCharWeekType.PCWT_BEFORE_1WEEK] &&
                            0 == _charTypeDic[i][j]._selectCount[(int)PopularCharWeekType.PCWT_BEFORE_2WEEK])
                        {
                            _charTypeDic[i][j]._isFirst = true;
                        }
                    }
                }
            }
        }
    }

    public static void SetCollectionRank(PopularCharTabType _tapType)
    {
        switch (_tapType)
        {
        case PopularCharTabType.PCTT_WORLDBOSS_ATTACK:
        case PopularCharTabType.PCTT_WORLDBOSS_DEFENCE:
            {
                Dictionary<CharType, List<PopularCharBasic>> _charTypeDic = null;

                if (_popularCharTable.TryGetValue(_tapType, out _charTypeDic))
                {
                    int _cur    = 0;
                    int _before = 0;

                    // Sums picks across every type for the current week and one week back; for
                    // example, counts of 10 and 25 this week give a current total of 35.
                    foreach(KeyValuePair<CharType, List<PopularCharBasic>> _keyValue in _charTypeDic)
                    {
                        List<PopularCharBasic>  _charList   = _keyValue.Value;

                        for (int j = 0, jMax = _charList.Count; j < jMax; ++j)
                        {
                            _cur += _charList[j]._selectCount[(int)PopularCharWeekType.PCWT_CURRENT];
                            _before += _charList[j]._selectCount[(int)PopularCharWeekType.PCWT_BEFORE_1WEEK];
                        }
                    }

                    if(PopularCharTabType.PCTT_WORLDBOSS_ATTACK == _tapType)
                    {
                        _worldBossAttackCurCollection = _cur;
                        _worldBossAttack1WeekCollection = _before;
                    }
                    else
                    {
                        _worldBossDefenceCurCollection = _cur;
                        _worldBossDefence1WeekCollection = _before;
                    }
                }
            }
            break;
        }
    }

    public static void ProcessRanking(PopularCharTabType _tabType)
    {
        // Previous ranks must exist before current ranking, because ProcessAllRanking and
        // ProcessCharTypeRanking copy them by unique code; the same order holds inside the
        // per-type loop.
        ProcessPrevAllRanking(_tabType);
        ProcessAllRanking(_tabType);

        for (CharType _charType = CharType.CT_ATTACK; _charType < CharType.CT_MAX; ++_charType)
        {
            ProcessPrevCharTypeRanking(_tabType, _charType);
            ProcessCharTypeRanking(_tabType, _charType);
        }

        GameUtil.Log("End ProcessRanking");
    }

    // 현재차를 먼저 정렬하면서 지난주의 등수를 구해주는 작업
    private static void ProcessAllRanking(PopularCharTabType _tabType)
    {
        List<PopularCharBasic> _popularCharList = new List<PopularCharBasic>();

        // 지금 사용하지 않지만 혹시 모르니 CharType도 체크해줌
        Dictionary<CharType, List<PopularCharBasic>> _charTypeDic = null;

        if (_popularCharTable.TryGetValue(_tabType, out _charTypeDic))
        {
            // Merges every type into one list so the overall rank spans all characters of the tab.
            for(CharType _charType = CharType.CT_ATTACK; _charType < CharType.CT_MAX; ++_charType)
            {
                if (true == _charTypeDic.ContainsKey(_charType))
                {
                    for (int i = 0; i < _charTypeDic[_charType].Count; ++i)
                    {
                        _popularCharList.Add(_charTypeDic[_charType][i]);
                    }
                }
            }
        }

        // 선발 횟수로만 정렬
        // 앞의 인덱스에서는 이번주, 뒤의 인덱스는 저번주에 대한 랭킹 처리
        int _weekIndex              = (int)PopularCharWeekType.PCWT_CURRENT;

        // Sorted by current-week picks, highest first, with ties going to the larger unique code.
        // For example, counts 10, 10 and 5 with codes 3, 7 and 2 give code 7 rank 1, code 3 rank
        // 2, and code 2 rank 3.
        _popularCharList.Sort ((x, y) =>
        {
            int result = y._selectCount[_weekIndex].CompareTo(x._selectCount[_weekIndex]);
            if (0 == result)
            {
                return y._charUniqueCode.CompareTo(x._charUniqueCode);
            }
            else
            {
                return result;
            }
        });

        // Rank처리와 이전 주차의 랭킹데이터 가져옴
        int _maxElem                = _popularCharList.Count;
        for(int i = 0; i < _maxElem; ++i)
        {
            // Ranks are written into the shared records, so the table itself holds the result. A
            // previous rank of 0 means the character was not in the previous data, which the row
            // shows as new unless the character is marked first.
            _popularCharList[i]._currentAllRank = i + 1;

			_popularCharList[i]._prevAllRank    = GetPrevAllRankByCharUniCode(_tabType, _popularCharList[i]._charUniqueCode);
        }	
    }

    private static void ProcessPrevAllRanking(PopularCharTabType _tabType)
    {
        // 이전주차의 데이터가 있어서 통합 랭킹을 만든 후 처리함
        // 전체 랭킹 리스트
        List<PopularCharPrevRank> _prevRankList = new List<PopularCharPrevRank>();
        Dictionary<CharType, List<PopularCharPrevRank>> _charTypeDic = null;

        if (_prevRankTable.TryGetValue(_tabType, out _charTypeDic))
        {
            // Merges every type's previous records so _allRank spans all characters of the tab.
            for(CharType _charType = CharType.CT_ATTACK; _charType < CharType.CT_MAX; ++_charType)
            {
                if (true == _charTypeDic.ContainsKey(_charType))
                {
                    for (int i = 0; i < _charTypeDic[_charType].Count; ++i)
                    {
                        _prevRankList.Add(_charTypeDic[_charType][i]);
                    }
                }
            }
        }

        // Uses the same ordering as the current ranking, but on the single previous count; the
        // list holds references, so _allRank lands on the stored objects.
        _prevRankList.Sort ((x, y) =>
        {
            int result = y._selectCount.CompareTo(x._selectCount);
            if (0 == result)
            {
                return y._charUniqueCode.CompareTo(x._charUniqueCode);
            }
            else
            {
                return result;
            }
        });

        // 이전 주차 All Rank 처리
        int _maxElem                = _prevRankList.Count;
		for (int i = 0; i < _maxElem; ++i)
		{
			_prevRankList[i]._allRank = i + 1;
		}
    }

    // 캐릭터 타입별로 정렬
    private static void ProcessCharTypeRanking(PopularCharTabType _tabType, CharType _charType)
    {
        List<PopularCharBasic> _popularCharList = new List<PopularCharBasic>();

        // 지금 사용하지 않지만 혹시 모르니 CharType도 체크해줌
        Dictionary<CharType, List<PopularCharBasic>> _charTypeDic = null;

        // An uninitialized tab or a type without records leaves an empty list, and nothing
        // changes.
        if (_popularCharTable.TryGetValue(_tabType, out _charTypeDic) && true == _charTypeDic.ContainsKey(_charType))
        {
            for (int i = 0; i < _charTypeDic[_charType].Count; ++i)
            {
                _popularCharList.Add(_charTypeDic[_charType][i]);
            }
        }

        // 선발 횟수로만 정렬
        // 앞의 인덱스에서는 이번주, 뒤의 인덱스는 저번주에 대한 랭킹 처리
        int _weekType                   = (int)PopularCharWeekType.PCWT_CURRENT;

        _popularCharList.Sort ((x, y) =>
        {
            int result = y._selectCount[_weekType].CompareTo(x._selectCount[_weekType]);
            if (0 == result)
            {
                return y._charUniqueCode.CompareTo(x._charUniqueCode);
            }
            else
            {
                return result;
            }
        });

        int _maxElem                = _popularCharList.Count;
        for(int i = 0; i < _maxElem; ++i)
        {
            _popularCharList[i]._currentTypeRank    = i + 1;

			// The previous type rank is looked up across all types by unique code.
			_popularCharList[i]._prevTypeRank       = GetPrevTypeRankByCharUniCode(_tabType, _popularCharList[i]._charUniqueCode);
        }
    }

    // 전체 결전 랭킹 중 캐릭터 타입별로 어느정도 차지하는지 알기 위한 작업
    private static void ProcessPrevCharTypeRanking(PopularCharTabType _tabType, CharType _charType)
    {
        List<PopularCharPrevRank> _prevRankList = new List<PopularCharPrevRank>();
        Dictionary<CharType, List<PopularCharPrevRank>> _charTypeDic = null;

        if (_prevRankTable.TryGetValue(_tabType, out _charTypeDic) && true == _charTypeDic.ContainsKey(_charType))
        {
            for (int i = 0; i < _charTypeDic[_charType].Count; ++i)
            {
                _prevRankList.Add(_charTypeDic[_charType][i]);
            }
        }

        // Ranks within one type only, so _typeRank restarts at 1 for each type.
        _prevRankList.Sort ((x, y) =>
        {
            int result = y._selectCount.CompareTo(x._selectCount);
            if (0 == result)
            {
                return y._charUniqueCode.CompareTo(x._charUniqueCode);
            }
            else
            {
                return result;
            }
        });

        int _maxElem                = _prevRankList.Count;

		for (int i = 0; i < _maxElem; ++i)
		{
			_prevRankList[i]._typeRank = i + 1;
        }
    }

    // 캐릭터의 유니크코드로 이전주차사용값을 찾아서 전체 순위 인덱스 반환
	private static int GetPrevAllRankByCharUniCode(PopularCharTabType _tabType, int _charUniqueCode)
	{
        Dictionary<CharType, List<PopularCharPrevRank>> _charTypeDic = null;

        if (_prevRankTable.TryGetValue(_tabType, out _charTypeDic))
        {
            // Returns the rank of the first record with this unique code in dictionary enumeration
            // order, or 0 when the tab or the code is absent.
            foreach(var _keyValue in _charTypeDic)
            {
                for(int i = 0, iMax = _keyValue.Value.Count; i < iMax; ++i)
                {
			        if (_keyValue.Value[i]._charUniqueCode == _charUniqueCode)
			        {
                        return _keyValue.Value[i]._allRank;
                    }
                }
            }
		}

		return 0;
	}

    // 캐릭터의 유니크코드로 이전주차사용값을 찾아서 캐릭터타입 순위 인덱스 반환
    private static int GetPrevTypeRankByCharUniCode(PopularCharTabType _tabType, int _charUniqueCode)
    {
        Dictionary<CharType, List<PopularCharPrevRank>> _charTypeDic = null;

        if (_prevRankTable.TryGetValue(_tabType, out _charTypeDic))
        {
            // Same search as the all-rank lookup, but it returns _typeRank; the result is 0 when
            // nothing matches.
            foreach(var _keyValue in _charTypeDic)
            {
                for (int i = 0, iMax = _keyValue.Value.Count; i < iMax; ++i)
                {
                    if (_keyValue.Value[i]._charUniqueCode == _charUniqueCode)
                    {
                        return _keyValue.Value[i]._typeRank;
                    }
                }
            }
        }

        return 0;
    }
}
