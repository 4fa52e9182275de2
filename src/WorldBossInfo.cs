/*
 * Holds world boss state received from the server: the boss's group, health and top scorer; one
 * player's group, points and previous-round results; the previous reward snapshot; ranking entries
 * with their own 30-minute refresh throttle; and per-boss lab top points. The classes are plain
 * containers filled through setters and reset by Clear. WorldBossInfo also compares the server
 * health with the live battle health to work out the damage dealt in this battle.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

//월드보스 보스 정보(세계에서 전송되는 정보)
public class WorldBossInfo
{
    /// <summary>
    /// Clear leaves the boss index as it is, so WorldBossManager.SetModeInfo can still tell whether
    /// the boss changed.
    /// </summary>
    uint	_bossIndex = 0;
    int		_group = 0;
    int		_bossCode = 0;
    int		_currentHealth = 0;
    int		_maxHealth = 0;
    uint	_finishOwnerIndex = 0;

    int		_topPoint = 0;
    uint	_topPointOwnerIndex = 0;
    string _topPointUserId = string.Empty;

    public WorldBossInfo()
    {

    }
    //- Property
    public uint BossIndex
    {
        set { _bossIndex = value; }
        get { return _bossIndex; }
    }

    public int Group
    {
        set { _group = value; }
        get { return _group; }
    }

    public int BossCode
    {
        set { _bossCode = value; }
        get { return _bossCode; }
    }

    public int CurrentHealth
    {
        set { _currentHealth = value; }
        get { return _currentHealth; }
    }

    public int MaxHealth
    {
        set { _maxHealth = value; }
        get { return _maxHealth; }
    }

    public uint FinishOwnerIndex
    {
        set { _finishOwnerIndex = value; }
        get { return _finishOwnerIndex; }
    }

    public int TopPoint
    {
        set { _topPoint = value; }
        get { return _topPoint; }
    }

    public uint TopPointOwnerIndex
    {
        set { _topPointOwnerIndex = value; }
        get { return _topPointOwnerIndex; }
    }

    public string TopPointUserID
    {
        set { _topPointUserId = value; }
        get { return _topPointUserId; }
    }

    public void Clear()
    {
        _group = 0;
        _bossCode = 0;
        _maxHealth = 0;
        _currentHealth = 0;
        _finishOwnerIndex = 0;
        _topPoint = 0;
        _topPointOwnerIndex = 0;
		_topPointUserId = string.Empty;
	}

    //체력 퍼센트 반환(현제체력 / 전체체력 [0,1])
    public float GetHealthRate()
    {
        // The ratio of current to max health, clamped below at 0: 250 of 1000 gives 0.25, and a
        // negative current health gives 0.
        return Mathf.Max(0, (float)_currentHealth / (float)_maxHealth);
    }

    //현재 체력 0 이하 여부
    public bool IsMissionComplete() { return _currentHealth <= 0; }

    //현재 보스가 입력받은 데미지
    public int GetWorldBossReceivedDamage()
    {
        //입력한 데미지 반환 찾기
        int _receivedDamage = 0;

        //월드보스 기본 데이터 찾기
        WorldBossBasic _bossBasic = WorldBossData.GetWorldBossBasic(_bossCode);
        // With no boss data, or a boss type other than 1, the result stays 0.
        if (_bossBasic == null)
        {
            return _receivedDamage;
        }

        //몬스터인 경우
        if (_bossBasic._bossType == 1)
        {
            // Scans the enemy side for characters whose code matches the boss character; if
            // several match, the last one sets the result.
            List<BattleCharData> battle_char_list = BattlePlayManager.GetEnemyBattleCharList();
            for (int i = 0, i_max = battle_char_list.Count; i < i_max; ++i)
            {
                if (battle_char_list[i] == null) continue;
                if (battle_char_list[i].GetChar() == null) continue;

                if (battle_char_list[i].GetChar()._code == _bossBasic._bossCharCode)
                {
                    BattleCharStat state = battle_char_list[i].GetTotalStat();
                    float CurrentHealth = state.GetCurrentHealth();

                    //0보다는 크고(죽지않았고), 0에 가깝다면 서버 1에 맞춰 (구조 변경 시간 없음)
                    if (CurrentHealth < 1.0f && CurrentHealth > 1.0E-06f)
                        CurrentHealth = 1.0f;

                    // Server health minus live battle health, truncated. Example: server 5000 and
                    // battle 3200.4 gives 1799; a battle health of 0.3 is first raised to 1, which
                    // gives 4999.
                    _receivedDamage = (int)((float)_currentHealth - CurrentHealth);
                }
            }
        }
        return _receivedDamage;
    }
}

//월드보스 유저 정보(한명의 유저 정보를 관리)
public class WorldBossUserInfo
{
    int _currentGroup = 0;
    int _prevTypeGroup = 0;
    int _prevTypeRank = 0;
    int _prevTypePoint = 0;
    bool _isRewardAcquire = false;
    int _totalPoint = 0;
    int _dailyPlayCount = 0;
    int _topPoint = 0;
    bool _isDataSync = false;
    int _pointRewardCount = 0;
    List<int> _dailyPlayPointList = new List<int>();

    public WorldBossUserInfo()
    {

    }

    public int CurrentGroup
    {
        set { _currentGroup = value; }
        get { return _currentGroup; }
    }

    public int PrevTypeGroup
    {
        set { _prevTypeGroup = value; }
        get { return _prevTypeGroup; }
    }

    public int PrevTypeRank
    {
        set { _prevTypeRank = value; }
        get { return _prevTypeRank; }
    }

    public int PrevTypePoint
    {
        set { _prevTypePoint = value; }
        get { return _prevTypePoint; }
    }

    public bool IsRewardAcquire
    {
        set { _isRewardAcquire = value; }
        get { return _isRewardAcquire; }
    }

    public int TotalPoint
    {
        set { _totalPoint = value; }
        get { return _totalPoint; }
    }

    public int DailyPlayCount
    {
        set { _dailyPlayCount = value; }
        // A negative stored count reads as 0.
        get { return Mathf.Max(0, _dailyPlayCount); }
    }

    public int TopPoint
    {
        set { _topPoint = value; }
        get { return _topPoint; }
    }
    public bool IsDataSync
    {
        set { _isDataSync = value; }
        get { return _isDataSync; }
    }

    public int PointRewardCount
    {
        set { _pointRewardCount = value; }
        get { return _pointRewardCount; }
    }
    
	//리스트를 리턴합니다!
	public List<int> DailyPlayPointList
    {
        // Returns the live list, not a copy, so changes made by callers affect this object.
        get { return _dailyPlayPointList; }
    }

       
    public void AddDailyPlayPoint(int _point)
    {
        // Appends with no limit and no duplicate check; only Clear empties the list.
        _dailyPlayPointList.Add(_point);
    }

    public void Clear()
    {
        // Leaves _prevTypeRank, _pointRewardCount and _isDataSync as they were;
        // WorldBossManager.SetUserInfo's one-time mission step depends on _isDataSync surviving
        // this call.
        _currentGroup = 0;
        _prevTypeGroup = 0;
        _prevTypePoint = 0;
        _isRewardAcquire = false;
        _totalPoint = 0;
        _dailyPlayCount = 0;
        _topPoint = 0;
        _dailyPlayPointList.Clear();
    }
}

//지난 보상 정보
public class WorldBossRewardInfo
{
    public int _prevRank = 0;
    public int _prevPoint = 0;
    public int _prevGroup = 0;
    public int _prevBossCode = 0;

    public WorldBossRewardInfo()
    {

    }

	public void SetRewardInfo(int _prevRank, int _prevPoint, int _prevGroup, int _prevBossCode)
	{
		// The parameters shadow the fields, hence the this. qualifiers.
		this._prevRank = _prevRank;
		this._prevPoint = _prevPoint;
		this._prevGroup = _prevGroup;
		this._prevBossCode = _prevBossCode;
	}

	public void Clear()
    {
        // Resets rank, point and group; the boss code keeps its last value.
        _prevRank = 0;
        _prevPoint = 0;
        _prevGroup = 0;
    }
}

//유저 랭킹 정보
public class WorldBossRankingData
{
    public uint _ownerIndex = 0;
    public int _totalPoint = 0;
    public int _playTotalCount = 0;
    public GamePlayerInfoCardBasic _gamePlayerInfoCardBasic = null;
    private long _syncTicks = 0;
    public WorldBossRankingData(uint _ownerIndex, int _totalPoint, int _playTotalCount)
    {
        this._ownerIndex = _ownerIndex;
        this._totalPoint = _totalPoint;
        this._playTotalCount = _playTotalCount;
        // The player card is looked up once, at construction; later point updates through the
        // manager do not refresh it.
        _gamePlayerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_ownerIndex);
    }

    public bool IsSync()
    {
        // The first call passes and stamps the time; later calls pass only after 1800 seconds (30
        // minutes) and then restart the window. Example: stamped at T, a call at T+1799 s returns
        // false and a call at T+1800 s returns true.
        if (_syncTicks == 0)
        {
            _syncTicks = System.DateTime.Now.Ticks;
            return true;
        }
        else
        {
            int deltaSeconds = (int)Mathf.Max(0, (System.DateTime.Now.Ticks - _syncTicks) / 10000000);
            if (deltaSeconds < 1800)
                return false;

            _syncTicks = System.DateTime.Now.Ticks;
            return true;
        }
    }
}

//실험실 정보
public class WorldBossLabInfo
{
    /// <summary>
    /// World and owner top points for one boss code; WorldBossManager.GetBossLabInfo finds entries
    /// by this code.
    /// </summary>
    int _bossCode = 0;
    int _worldTopPoint = 0;
    int _ownerTopPoint = 0;

    public WorldBossLabInfo()
    {

    }

    //- Property
    public int BossCode
    {
        set { _bossCode = value; }
        get { return _bossCode; }
    }

    public int WorldTopPoint
    {
        set { _worldTopPoint = value; }
        get { return _worldTopPoint; }
    }

    public int OwnerTopPoint
    {
        set { _ownerTopPoint = value; }
        get { return _ownerTopPoint; }
    }
}
