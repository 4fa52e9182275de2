/*
 * Keeps raid-party state on the client. PartyInvenBasic holds one party: SetFixedData stores the
 * room's fixed values and looks up the battle and level tables that IsEndWave, CheckPlayBossBGM
 * and RewardCutLineDamage read, ParseHpList fills the enemy HP list, and each countdown is kept as
 * a value plus the tick it was set, so it shrinks each time it is read. PartyRaidManager is a
 * static store with three dictionaries of such parties keyed by party index, filled in place
 * through get-or-create getters. Its list getters rebuild shared return lists on each call. It
 * also persists the current party index per user in PlayerPrefs and owns one seeded generator for
 * battle randomness.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartyInvenBasic
{
    public PartyInvenBasic()
    {
        // CurrentWave reads any value of 0 or less as 1, so a fresh party reports wave 1.
        _currentWave = 0;
        _rewardState = 0;
        _currentMemberCount = 1; // 방장은 무조건 있음.
    }

    // Index
    private uint _index = uint.MaxValue;
    /// <summary>
    /// Holds uint.MaxValue until SetFixedData or the setter assigns an index; the manager's list
    /// filters compare against this property.
    /// </summary>
    public uint Index
    {
        get { return _index; }
        set { _index = value; }
    }

    // 공격시퀀스.
    private int _attackSequence = 0;
    public int AttackSequence
    {
        get { return _attackSequence; }
        set { _attackSequence = value; }
    }

    // 조인타입.
    private int _joinType = 0;
    public int JoinType
    {
        get { return _joinType; }
        set { _joinType = value; }
    }

    // 새로고침 쿨타임.
    private long _remainTimeCheckTicks = 0;
    private int _remainTime = 0;
    /// <summary>
    /// Stores seconds at the moment of setting; the getter subtracts the whole seconds elapsed
    /// since then, at 10,000,000 ticks per second. Set to 60 and read 15.4 s later, it gives 60 -
    /// 15 = 45. It is not clamped, so after expiry it turns negative, and IsProgress and the invite
    /// filter test it with &gt; 0.
    /// </summary>
    public int RemainTime
    {
        get { return _remainTime - (int)((DateTime.Now.Ticks - _remainTimeCheckTicks) / (int)1e7); }
        set
        {
            _remainTime = value;
            _remainTimeCheckTicks = DateTime.Now.Ticks;
        }
    }

    // 던전 인덱스
    private int _dungeonIndex = 0;
    public int DungeonIndex
    {
        get { return _dungeonIndex; }
        set { _dungeonIndex = value; }
    }

    // 던전 난이도.
    private int _dungeonLevel = 0;
    public int DungeonLevel
    {
        get { return _dungeonLevel; }
        set { _dungeonLevel = value; }
    }

    // 전투 진행도.
    private int _progressRate = 0;
    public int ProgressRate
    {
        get { return _progressRate; }
        set { _progressRate = value; }
    }

    // 파티명.
    private int _partyNameCode = 0;
    public int PartyNameCode
    {
        get { return _partyNameCode; }
        set { _partyNameCode = value; }
    }

    // 최대인원.
    private int _maxMemberCount = 0;
    public int MaxMemberCount
    {
        get { return _maxMemberCount; }
        set { _maxMemberCount = value; }
    }

    // 현재인원.
    private int _currentMemberCount = 0;
    public int CurrentMemberCount
    {
        get { return _currentMemberCount; }
        set { _currentMemberCount = value; }
    }

    // 보상상태.
    private int _rewardState = 0;
    public int RewardState
    {
        get { return _rewardState; }
        set { _rewardState = value; }
    }

    // Wave.
    private int _currentWave = 0;
    public int CurrentWave
    {
        // Only the getter maps 0 and negatives to 1; the setter keeps the raw value, and
        // GetBattleDeckIndex reads the mapped one.
        get { return _currentWave <= 0 ? 1 : _currentWave; }
        set { _currentWave = value; }
    }

    // 파티별 Enemy Hp 저장...
    private List<PartyRaidEnemyInfo> _enemyHpList = new List<PartyRaidEnemyInfo>();
    /// <summary>
    /// Returns the same list that ParseHpList clears and refills, so a held reference sees every
    /// reparse.
    /// </summary>
    public List<PartyRaidEnemyInfo> EnemyHpList
    {
        get { return _enemyHpList; }
    }

    // 누적..데미지
    private float _totalDamage = 0f;
    public float TotalDamage
    {
        get { return _totalDamage; }
        set { _totalDamage = value; }
    }

    // 멤버 소환 쿨타임.
    private long _inviteRefreshCoolTimeTicks = 0;
    private int _inviteRefreshCoolTime = 0;
    /// <summary>
    /// Same value-plus-timestamp scheme as RemainTime, but Mathf.Max clamps the result at 0. Set to
    /// 30 and read 40 s later, it gives 0 rather than -10.
    /// </summary>
    public int InviteRefreshCoolTime
    {
        // Division binds tighter than subtraction, so whole elapsed seconds are taken from the
        // stored value before clamping.
        get { return (int)Mathf.Max(0f, (float)(_inviteRefreshCoolTime - (DateTime.Now.Ticks - _inviteRefreshCoolTimeTicks) / (int)1e7)); }
        set
        {
            _inviteRefreshCoolTimeTicks = DateTime.Now.Ticks;
            _inviteRefreshCoolTime = value;
        }
    }

    // 모집 새로고침 쿨타임.
    private long _advertiseRefreshCoolTimeTicks = 0;
    private int _advertiseRefreshCoolTime = 0;
    /// <summary>
    /// Works like InviteRefreshCoolTime but has its own timestamp, so the two countdowns run
    /// independently.
    /// </summary>
    public int AdvertiseRefreshCoolTime
    {
        get { return (int)Mathf.Max(0f, (float)(_advertiseRefreshCoolTime - (DateTime.Now.Ticks - _advertiseRefreshCoolTimeTicks) / (int)1e7)); }
        set
        {
            _advertiseRefreshCoolTimeTicks = DateTime.Now.Ticks;
            _advertiseRefreshCoolTime = value;
        }
    }

    // Basic
    private PartyRaidBattleBasic _partyRaidBattleBasic = null;
    /// <summary>
    /// Both battle-table fields stay null until SetFixedData. While they are null, IsEndWave
    /// reports true and RewardCutLineDamage reports 0.
    /// </summary>
    private PartyRaidBattleLevelBasic _partyRaidBattleLevelBasic = null;
    private List<PartyRaidMemberInfo> _memberInfoList = new List<PartyRaidMemberInfo>();
    public List<PartyRaidMemberInfo> MemberInfoList
    {
        get { return _memberInfoList; }
    }

    public int RewardCutLineDamage
    {
        get
        {
            // Before SetFixedData there is no level entry, so there is no cut line and the result
            // is 0.
            if (_partyRaidBattleLevelBasic == null)
                return 0;
            return _partyRaidBattleLevelBasic._rewardCutLineDamage;
        }
    }

    /// <summary>
    /// Buffer reused by GetDeckSimpleDataList; every call clears it, so a list returned earlier
    /// changes on the next call.
    /// </summary>
    private List<SimpleBattleData> _enemyDeckSimpleBattleDataList = new List<SimpleBattleData>();

    // 방생성시 고정 데이터.
    public void SetFixedData(uint _index, int _joinType, int _dungeonIndex, int _dungeonLevel, int _partyNameCode, int _maxMemberCount)
    {
        Index = _index;
        JoinType = _joinType;
        DungeonIndex = _dungeonIndex;
        DungeonLevel = _dungeonLevel;
        PartyNameCode = _partyNameCode;
        MaxMemberCount = _maxMemberCount;

        // The lookups use the DungeonIndex and DungeonLevel assigned just above, so these must
        // stay after the assignments; the level entry is taken from the battle entry.
        _partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByIndex(DungeonIndex);
        _partyRaidBattleLevelBasic = _partyRaidBattleBasic.GetPartyRaidBattleLevelBasic(DungeonLevel);
    }

    // HP 리스트 파싱.
    public void ParseHpList(string _deckHpList)
    {
        // Clears first, so a null, empty or malformed string leaves no enemies instead of stale
        // ones from an earlier parse.
        _enemyHpList.Clear();

        if (string.IsNullOrEmpty(_deckHpList) == true)
            return;

        // HP리스트 파싱.
        string[] splitDeckHpList = _deckHpList.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
        // Values come in pairs. An odd count is treated as malformed and the list stays empty. For
        // example, "101*5000*102*3000" yields PartyRaidEnemyInfo(101,5000) and
        // PartyRaidEnemyInfo(102,3000).
        if (splitDeckHpList.Length % 2 != 0)
            return;

        // i advances twice inside the constructor call, so each pass consumes one pair; C#
        // evaluates arguments left to right, which keeps each pair in order. Convert.ToInt32
        // throws on a non-numeric part.
        for (int i = 0; i <= splitDeckHpList.Length - 1; )
            _enemyHpList.Add(new PartyRaidEnemyInfo(Convert.ToInt32(splitDeckHpList[i++]), Convert.ToInt32(splitDeckHpList[i++])));
    }

    public bool IsEndWave()
    {
        if (_partyRaidBattleBasic == null)
            return true;

        // True when no wave follows the current one. With a maximum of 3, wave 2 gives 3 > 3,
        // which is false; wave 3 gives 4 > 3, which is true.
        int maxWaveCount = _partyRaidBattleBasic.GetMaxWaveCount(DungeonLevel);
        return CurrentWave + 1 > maxWaveCount;
    }

    // 보스전인지 체크.
    public void CheckPlayBossBGM()
    {
        // Requires SetFixedData to have run, because the battle entry is used directly here. The
        // boss BGM plays once the current wave reaches the maximum; with 3 waves, wave 3 triggers
        // it.
        int maxWaveCount = _partyRaidBattleBasic.GetMaxWaveCount(DungeonLevel);
        if (CurrentWave >= maxWaveCount)
            GameUtil.PlayAudio(SoundType.ST_BGM, _partyRaidBattleBasic._bossWaveBgm);
    }

    // Hp 리스트.
    public string GetDeckHpList()
    {
        return string.Empty;
    }

    // 적
    public List<BattleDeckCharBasic> GetBattleDeckCharList(int _wave = 0)
    {
        // Wave 0 means the current wave, as resolved by GetBattleDeckIndex.
        return BattleDeckData.GetBattleDeckCharList(GetBattleDeckIndex(_wave));
    }
    public List<SimpleBattleData> GetDeckSimpleDataList(int _wave = 0)
    {
        // Fills the shared buffer with one simple-battle entry per deck character of the chosen
        // wave, in deck order.
        _enemyDeckSimpleBattleDataList.Clear();

        List<BattleDeckCharBasic> battleDeckCharList = GetBattleDeckCharList(_wave);
        for (int i = 0, count = battleDeckCharList.Count; i < count; ++i)
            _enemyDeckSimpleBattleDataList.Add(GameUtil.CreateSimpletByBattleDeckCharBasic(battleDeckCharList[i]));
        return _enemyDeckSimpleBattleDataList;
    }

    // 진행중인지.
    public bool IsProgress()
    {
        // In progress only while the reward is still PRRS_READY and the countdown is above zero;
        // this is the same test the invite filter in GetMyPartyInvenBasicList uses.
        return RewardState == (int)PartyRaidRewardState.PRRS_READY && RemainTime > 0;
    }

    private int GetBattleDeckIndex(int _wave = 0)
    {
        // Packs dungeon, level and wave into one deck key. Dungeon 12, level 3 and wave 2 give
        // 12*100 + 3*10 + 2 = 1232. The parts stay distinct only while level and wave are single
        // digits.
        int battleDeckIndex = _dungeonIndex * 100 + _dungeonLevel * 10;
        // Wave 0 falls back to CurrentWave, which is at least 1.
        battleDeckIndex += _wave != 0 ? _wave : CurrentWave;

        return battleDeckIndex;
    }
}

// 파티 관리.
public static class PartyRaidManager
{

    // 내 파티 인덱스.
    private static uint _currentPartyIndex = uint.MaxValue;
    /// <summary>
    /// While the field holds the uint.MaxValue sentinel, reads the last value saved in PlayerPrefs
    /// under a key built from the user index. The value read is not cached, so each read repeats
    /// the lookup until something is set. PlayerPrefs.GetInt returns 0 for a missing key, so a user
    /// with nothing saved reads 0.
    /// </summary>
    public static uint CurrentPartyIndex
    {
        get
        {
            // 게임 실행후 한번만...
            if (_currentPartyIndex == uint.MaxValue)
                return (uint)PlayerPrefs.GetInt("_current_party_index_" + UserDataManager.UserData.GetUserIndex());
            return _currentPartyIndex;
        }
        set
        {
            _currentPartyIndex = value;
            // The setter writes the value and saves immediately, so it survives a restart; the
            // uint is stored through an int cast and read back the same way.
            PlayerPrefs.SetInt("_current_party_index_" + UserDataManager.UserData.GetUserIndex(), (int)_currentPartyIndex);
            PlayerPrefs.Save();
        }
    }

    // UI Display Wave.
    private static int _currentUIDisplayWave = 1;
    public static int CurrentUIDisplayWave
    {
        get { return _currentUIDisplayWave; }
        set { _currentUIDisplayWave = value; }
    }

    // 킥 처리 안내문구를 띄워야 할 타이밍이 수신 처리보다 빠를 때가 있어서.
    private static bool _isPartyExit = false;
    public static bool IsPartyExit
    {
        get { return _isPartyExit; }
        set { _isPartyExit = value; }
    }

    // Relay Type
    private static ChannelRelayType _currentRelayType = ChannelRelayType.CRT_MAX;
    public static ChannelRelayType CurrentRelayType
    {
        get { return _currentRelayType; }
        set { _currentRelayType = value; }
    }

    // Refresh CoolTime
    private static long _refreshCoolTimeTicks = 0;
    private static int _refreshCoolTime = 0;
    /// <summary>
    /// Same clamped countdown as the party cooldowns, but it is one static value shared by the
    /// whole manager.
    /// </summary>
    public static int RefreshCoolTime
    {
        get { return (int)Mathf.Max(0f, (float)(_refreshCoolTime - ((long)(DateTime.Now.Ticks - _refreshCoolTimeTicks) / (int)1e7))); }
        set
        {
            _refreshCoolTimeTicks = DateTime.Now.Ticks;
            _refreshCoolTime = value;
        }
    }

    private static uint _randomSeed = 0;
    private static WellRandom _wellRandom = new WellRandom();

    // 전투 시드세트.
    public static void CreateRandom(uint _seed)
    {
        // Stores the seed and reseeds the single shared generator, so every later GetRandom call
        // from any caller draws from this one sequence.
        _randomSeed = _seed;
        _wellRandom.SetSeed(_randomSeed);
    }

    public static int GetRandom(int _min, int _max)
    {
        return _wellRandom.GetRandom(_min, _max);
    }

    private static PartySearchTerms _partySearchTerms = null;
    private static Dictionary<uint, PartyInvenBasic> _myPartyInvenBasicTable = new Dictionary<uint, PartyInvenBasic>();			//나의 파티 데이터 테이블 : Dicrty<key = 파티 index, Value = PartyInvenBasic>
    private static Dictionary<uint, PartyInvenBasic> _myGuildPartyInvenBasicTable = new Dictionary<uint, PartyInvenBasic>();		//나의 길드 파티 데이터 테이블 : Dicrty<key = 파티 index, Value = PartyInvenBasic>
    private static Dictionary<uint, PartyInvenBasic> _joinablePartyInvenBasicTable = new Dictionary<uint, PartyInvenBasic>();		//참가 가능한 파티 데이터 테이블 : Dicrty<key = 파티 index, Value = PartyInvenBasic>

    // 인덱스.
    private static List<PartyInvenBasic> _returnMyPartyInvenList = new List<PartyInvenBasic>();
    /// <summary>
    /// The three return lists are reused buffers. Each list getter clears and refills its own list,
    /// so a caller holding an earlier result sees it change.
    /// </summary>
    private static List<PartyInvenBasic> _returnMyGuildPartyInvenList = new List<PartyInvenBasic>();
    private static List<PartyInvenBasic> _returnJoinablePartyInvenList = new List<PartyInvenBasic>();
    /// <summary>
    /// Separate from the party table: AddMyPartyIndex fills it, and the guild and joinable lists
    /// use it to hide parties that are already mine.
    /// </summary>
    private static List<uint> _myPartyIndexList = new List<uint>();

    public static void ReGameInit()
    {
        // Resetting to the sentinel makes the next CurrentPartyIndex read fall back to
        // PlayerPrefs. The UI wave, exit flag, relay type, refresh cooldown and seed are not reset
        // here.
        _currentPartyIndex = uint.MaxValue;
        _partySearchTerms = null;
        _myPartyIndexList.Clear();
        _myPartyInvenBasicTable.Clear();
        _myGuildPartyInvenBasicTable.Clear();
        _joinablePartyInvenBasicTable.Clear();
    }

    // 몬스터 각성권 체크.
    public static bool CheckMonsterHorn(PartyInvenBasic _partyInvenBasic)
    {
        // With no party, at least 1 daily play count is needed. With a party, the count must reach
        // that level's _usePartyRaidAp; for example, a cost of 2 with a count of 1 gives false.
        // Missing battle or level data gives false.
        if (_partyInvenBasic == null)
            return UserDataManager.DailyData.GetPartyRaidPlayCount() >= 1;
        else
        {
            PartyRaidBattleBasic partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);
            if (partyRaidBattleBasic == null)
                return false;

            PartyRaidBattleLevelBasic partyRaidBattleLevelBasic = partyRaidBattleBasic.GetPartyRaidBattleLevelBasic(_partyInvenBasic.DungeonLevel);
            if (partyRaidBattleLevelBasic == null)
                return false;

            return UserDataManager.DailyData.GetPartyRaidPlayCount() >= partyRaidBattleLevelBasic._usePartyRaidAp;
        }
    }

    // 파티 검색어.
    public static PartySearchTerms GetPartySearchTerms()
    {
        // The object is created once, but LoadPlayerPrefs runs on every call.
        if (_partySearchTerms == null)
            _partySearchTerms = new PartySearchTerms();

        _partySearchTerms.LoadPlayerPrefs();
        return _partySearchTerms;
    }
    public static void SetPartySearchTerms(int _playerCount, int _dungeonIndex, PartySortType _sortType, PartyPrivateType _privateType, PartyDungeonLevel _dungeonLevel)
    {
        // Uses the object created by GetPartySearchTerms, so that must be called first; ReGameInit
        // sets it back to null.
        _partySearchTerms.SavePlayerPrefs(_playerCount, _dungeonIndex, _sortType, _privateType, _dungeonLevel);
    }

    // 파티 관리 테이블.
    public static void ClearMyParty()
    {
        // Clears only my parties and their index list; the guild and joinable tables and
        // CurrentPartyIndex stay as they are.
        _myPartyIndexList.Clear();
        _myPartyInvenBasicTable.Clear();
    }

    public static void AddMyPartyIndex(uint _partyIndex)
    {
        // Skips duplicates, so each index appears once and a single Remove in
        // RemoveMyPartyInvenBascic clears it.
        if (_myPartyIndexList.Contains(_partyIndex) == true)
            return;
        _myPartyIndexList.Add(_partyIndex);
    }

    public static PartyInvenBasic GetMyPartyInvenBasic(uint _partyIndex)
    {
        // Get-or-create: an unknown index adds an empty PartyInvenBasic and returns it for the
        // caller to fill in place, so even a read grows the table.
        if (_myPartyInvenBasicTable.ContainsKey(_partyIndex) == false)
            _myPartyInvenBasicTable.Add(_partyIndex, new PartyInvenBasic());
        return _myPartyInvenBasicTable[_partyIndex];
    }

    public static List<PartyInvenBasic> GetMyPartyInvenBasicList(bool _isInvite = false)
    {
        _returnMyPartyInvenList.Clear();

        if (_myPartyInvenBasicTable == null || _myPartyInvenBasicTable.Count == 0)
            return _returnMyPartyInvenList;

        // 초대일때는 진행중인것 보상받지 않은것만.
        Dictionary<uint, PartyInvenBasic>.Enumerator enumerator = _myPartyInvenBasicTable.GetEnumerator();
        while (enumerator.MoveNext() == true)
        {
            // In invite mode, only parties still at PRRS_READY with RemainTime above zero pass,
            // which is the same condition as IsProgress.
            if (_isInvite == true)
            {
                if (enumerator.Current.Value.RewardState != (int)PartyRaidRewardState.PRRS_READY)
                    continue;

                if (enumerator.Current.Value.RemainTime <= 0)
                    continue;
            }

            _returnMyPartyInvenList.Add(enumerator.Current.Value);
        }
        return _returnMyPartyInvenList;
    }

    public static PartyInvenBasic GetMyGuildPartyInvenBasic(uint _partyIndex)
    {
        // Same get-or-create pattern as GetMyPartyInvenBasic, but for the guild table.
        if (_myGuildPartyInvenBasicTable.ContainsKey(_partyIndex) == false)
            _myGuildPartyInvenBasicTable.Add(_partyIndex, new PartyInvenBasic());
        return _myGuildPartyInvenBasicTable[_partyIndex];
    }
    public static List<PartyInvenBasic> GetMyGuildPartyInvenBasicList()
    {
        _returnMyGuildPartyInvenList.Clear();

        if (_myGuildPartyInvenBasicTable == null || _myGuildPartyInvenBasicTable.Count == 0)
            return _returnMyGuildPartyInvenList;

        // Both filters compare each party's Index property rather than its dictionary key; an
        // entry never given SetFixedData keeps Index uint.MaxValue.
        Dictionary<uint, PartyInvenBasic>.Enumerator enumerator = _myGuildPartyInvenBasicTable.GetEnumerator();
        while (enumerator.MoveNext() == true)
        {
            // 현재 나의 파티는 보여주지 않는다.
            if (enumerator.Current.Value.Index == CurrentPartyIndex)
                continue;

            // 내 파티 목록에 포함되어 있는 길드 파티는 보여주지 않는다.
            if (_myPartyIndexList.Contains(enumerator.Current.Value.Index) == true)
                continue;

            _returnMyGuildPartyInvenList.Add(enumerator.Current.Value);
        }

        return _returnMyGuildPartyInvenList;
    }

    public static void ClearMyGuildPartyTable()
    {
        _myGuildPartyInvenBasicTable.Clear();
    }

    public static PartyInvenBasic GetJoinablePartyInvenBasic(uint _partyIndex)
    {
        // Same get-or-create pattern, for the table of joinable parties.
        if (_joinablePartyInvenBasicTable.ContainsKey(_partyIndex) == false)
            _joinablePartyInvenBasicTable.Add(_partyIndex, new PartyInvenBasic());
        return _joinablePartyInvenBasicTable[_partyIndex];
    }

    public static List<PartyInvenBasic> GetJoinablePartyInvenBasicList()
    {
        _returnJoinablePartyInvenList.Clear();

        if (_joinablePartyInvenBasicTable == null || _joinablePartyInvenBasicTable.Count == 0)
            return _returnJoinablePartyInvenList;

        // Uses the same two filters as the guild list: the current party and any index already in
        // my list are skipped.
        Dictionary<uint, PartyInvenBasic>.Enumerator enumerator = _joinablePartyInvenBasicTable.GetEnumerator();
        while (enumerator.MoveNext() == true)
        {
            // 현재 나의 파티는 보여주지 않는다.
            if (enumerator.Current.Value.Index == CurrentPartyIndex)
                continue;

            // 내 파티 목록에 포함되어 있는 파티는 보여주지 않는다.
            if (_myPartyIndexList.Contains(enumerator.Current.Value.Index) == true)
                continue;

            _returnJoinablePartyInvenList.Add(enumerator.Current.Value);
        }

        return _returnJoinablePartyInvenList;
    }

    public static void ClearJoinablePartyTable()
    {
        _joinablePartyInvenBasicTable.Clear();
    }

    public static void ExitCurrentParty(uint _index)
    {
        // Writing 0 goes through the setter, so it is saved to PlayerPrefs; the given index is
        // then dropped from my list and my table.
        CurrentPartyIndex = 0;
        RemoveMyPartyInvenBascic(_index);
    }

    public static void RemoveMyPartyInvenBascic(uint _index)
    {
        // The list and table are checked separately because an index can be in one without the
        // other; only a missing table entry logs a warning.
        if (_myPartyIndexList.Contains(_index) == true)
            _myPartyIndexList.Remove(_index);

        if (_myPartyInvenBasicTable.ContainsKey(_index) == true)
            _myPartyInvenBasicTable.Remove(_index);
        else
            GameUtil.LogWarning("Invaild Party Index : " + _index);
    }

    // 보상을 얻을 수 있는지
    public static bool IsGetReward()
    {
        // Returns true as soon as any of my parties has left PRRS_READY, so one finished party
        // among several running ones is enough; an empty table gives false.
        if (_myPartyInvenBasicTable == null || _myPartyInvenBasicTable.Count == 0)
            return false;

        Dictionary<uint, PartyInvenBasic>.Enumerator enumerator = _myPartyInvenBasicTable.GetEnumerator();
        while (enumerator.MoveNext() == true)
        {
            if (enumerator.Current.Value.RewardState != (int)PartyRaidRewardState.PRRS_READY)
                return true;
        }
        return false;
    }
}
