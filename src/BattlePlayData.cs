/*
 * Holds one team's battle deck: a list of grid slots (BattleCharData) plus the deck owner's id,
 * level, index and leader character. Many Set... loaders clear and rebuild that slot list, most of
 * them as 18 slots matched to source entries by position, from a mode-specific source. Most
 * mutating methods then call SetNextDeckAbility, which renumbers turn order, recomputes set
 * bonuses and adds formation stats in that order. Edits to the owner's team also call DeckChange,
 * which compares the result with a saved deck in some deck-setting modes. The query methods read
 * the same slot list for costs, counts and deck rules.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlePlayData
{
    /// <summary>
    /// Fixed at construction and never reassigned; loaders stamp it on every slot, and DeckChange
    /// and the arena and duel loaders compare it with the owner or match team.
    /// </summary>
    private TeamType _teamType;
    /// <summary>
    /// The constructor sets 1. SetDefaultData stores whatever loaders pass: 1 for decks taken from
    /// a user (own, arena, duel, guild war and their histories) and 2 for SetHistoryBattle,
    /// simulation, escort, territory, campaign, special, devil castle, world boss and party raid
    /// decks.
    /// </summary>
    private byte _dataType;
    private string _iid;
    /// <summary>
    /// Read by GetMaxDeckCost. Several loaders store 0 or 1 here instead of a real level.
    /// </summary>
    private short _userLevel;
    /// <summary>
    /// InitSequence and GetDeckCostRemainCharCount compare this with the local user's index to
    /// decide whether the deck belongs to the player.
    /// </summary>
    private uint _uniqueIndex;
    /// <summary>
    /// Returned by GetDeckValue only while the slot list is empty.
    /// </summary>
    private int _serverDeckValue;

    /// <summary>
    /// One entry per grid cell. An empty cell is still an object whose GetChar() is null.
    /// SetDeckSequenceException resets each entry's grid index to its list position, so index and
    /// grid index agree after any ability rebuild.
    /// </summary>
    private List<BattleCharData> _battleCharDataList;
    /// <summary>
    /// Rebuilt by CharDeckSetData.GetDeckSetList inside SetDeckSetEffect, which passes this field
    /// by ref.
    /// </summary>
    private List<CharDeckSetBasic> _battleCharDeckSetList;
    /// <summary>
    /// After SetDeckSequenceException it holds every slot, empty ones included, in turn order.
    /// AutoSequence briefly fills it with occupied slots only before the rebuild replaces it.
    /// </summary>
    private List<BattleCharData> _battleCharDataSequenceList;
    private List<BattleCharData> _battleCharDataCostSeqList;
    /// <summary>
    /// Not assigned by the constructor; Initialize or one of the loaders sets it.
    /// </summary>
    private SimpleBattleData _leaderCharData;

    /// <summary>
    /// Creates the four lists empty with no slots. A loader must run before the grid-index based
    /// methods can do anything but return false or zero.
    /// </summary>
    public BattlePlayData(TeamType _team)
    {
        this._teamType = _team;
        this._iid = string.Empty;
        this._userLevel = 1;
        this._uniqueIndex = 0;
        this._battleCharDataList = new List<BattleCharData>();
        this._battleCharDeckSetList = new List<CharDeckSetBasic>();
        this._battleCharDataSequenceList = new List<BattleCharData>();
        this._battleCharDataCostSeqList = new List<BattleCharData>();
        this._dataType = 1;
    }

    /// <summary>
    /// Unlike InitBattleCharList, this also resets the owner id, level and index and replaces the
    /// leader with an empty one. _dataType and _teamType keep their values.
    /// </summary>
    public void Initialize()
    {
        this._iid = string.Empty;
        this._userLevel = 1;
        this._uniqueIndex = 0;
        this._battleCharDataList.Clear();
        this._battleCharDeckSetList.Clear();
        this._battleCharDataSequenceList.Clear();
        this._battleCharDataCostSeqList.Clear();
        this._leaderCharData = GameUtil.EmptySimpeCharData();
    }

    /// <summary>
    /// Empties only the lists and keeps the owner identity and leader. With no slots, later index
    /// checks fail and GetDeckValue falls back to _serverDeckValue.
    /// </summary>
    public void InitBattleCharList()
    {
        this._battleCharDataList.Clear();
        this._battleCharDeckSetList.Clear();
        this._battleCharDataSequenceList.Clear();
        this._battleCharDataCostSeqList.Clear();
    }

    public TeamType GetTeam()
    {
        return this._teamType;
    }

    public string GetID()
    {
        return this._iid;
    }

    public void SetID(string _id)
    {
        this._iid = _id;
    }

    public void SetDataType(byte _type)
    {
        this._dataType = _type;
    }

    public byte GetDataType()
    {
        return this._dataType;
    }

    /// <summary>
    /// Uses this deck's own stored level. IsDeckInsertCheckCost and GetDeckCostRemainCharCount read
    /// the local user's cap instead.
    /// </summary>
    public int GetMaxDeckCost()
    {
        return UserLevelupInfoData.GetLevelMaxCost(this._userLevel);
    }

    public short GetLevel()
    {
        return this._userLevel;
    }

    public void SetLevel(short _level)
    {
        this._userLevel = _level;
    }

    public SimpleBattleData GetLeaderChar()
    {
        return this._leaderCharData;
    }

    public void SetLeaderChar(SimpleBattleData _data)
    {
        this._leaderCharData = _data;
    }

    /// <summary>
    /// Changes the code on the current leader object in place instead of replacing it, so anything
    /// else holding that object sees the change.
    /// </summary>
    public void SetLeaderCharCode(int _code)
    {
        this._leaderCharData.SetCharCode(_code);
    }

    public uint GetUniqueIndex()
    {
        return this._uniqueIndex;
    }

    public List<BattleCharData> GetBattleCharDataList()
    {
        return this._battleCharDataList;
    }

    public List<BattleCharData> GetBattleCharDataSequenceList()
    {
        return this._battleCharDataSequenceList;
    }

    public List<CharDeckSetBasic> GetBattleCharDeckSetList()
    {
        return this._battleCharDeckSetList;
    }

    /// <summary>
    /// An out-of-range index counts as not alive. For an empty slot the answer depends only on what
    /// IsDie reports.
    /// </summary>
    public bool IsLiveCharByGridIndex(int _gridIndex)
    {
        if (_gridIndex < 0 || _gridIndex >= this._battleCharDataList.Count)
            return false;

        return !this._battleCharDataList[_gridIndex].IsDie();
    }

    /// <summary>
    /// Counts every slot whose IsDie is false and has no separate empty-slot check, so the result
    /// depends on how empty slots answer IsDie.
    /// </summary>
    public int GetLiveCharCount()
    {
        int _live = 0;

        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].IsDie() == true)
                continue;

            _live++;
        }

        return _live;
    }

    /// <summary>
    /// True as soon as one inventory-backed character of the player's own is marked as
    /// territory-assigned. Empty, friend, escort and non-inventory slots are ignored, and a missing
    /// inventory entry is skipped rather than failing.
    /// </summary>
    public bool IsDeckTerritoryDefenseChar()
    {
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            // An inventory index of 0 marks a slot whose character does not come from the player's
            // inventory.
            if (this._battleCharDataList[i].GetBattleInvenIndex() == 0)
                continue;

            if (this._battleCharDataList[i].IsBattleCharByFriend() == true ||
                this._battleCharDataList[i].IsBattleCharByEscort() == true)
                continue;

            CharInvenBasic _charInven = CharInvenManager.GetCharInvenByIndex(this._battleCharDataList[i].GetBattleInvenIndex());
            if (_charInven == null)
                continue;

            if (_charInven.IsTerritory() == true)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false at the first own inventory character whose star fails
    /// WorldBossData.IsRequireStar. With no qualifying characters it returns true.
    /// </summary>
    public bool IsWorldBossRequireStar()
    {
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            if (this._battleCharDataList[i].GetBattleInvenIndex() == 0)
                continue;

            if (this._battleCharDataList[i].IsBattleCharByFriend() == true ||
                this._battleCharDataList[i].IsBattleCharByEscort() == true)
                continue;

            CharInvenBasic _charInven = CharInvenManager.GetCharInvenByIndex(this._battleCharDataList[i].GetBattleInvenIndex());
            if (_charInven == null)
                continue;

            if (WorldBossData.IsRequireStar(_charInven.GetStar()) == false)
                return false;
        }

        return true;
    }

    /// <summary>
    /// True when every occupied, inventory-backed slot has the given type. Friend and escort slots
    /// are not excluded here, only those with inventory index 0. A deck with no such slot returns
    /// true.
    /// </summary>
    public bool IsDeckOneCharTypeAllSettting(int _charType)
    {
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            if (this._battleCharDataList[i].GetBattleInvenIndex() == 0)
                continue;

            if (this._battleCharDataList[i].GetChar()._type != _charType)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Sets the identity fields in one call. Team and leader are untouched; callers set the leader
    /// separately.
    /// </summary>
    public void SetDefaultData(byte _type, uint _idx, string _id, short _level)
    {
        this._dataType = _type;
        this._uniqueIndex = _idx;
        this._iid = _id;
        this._userLevel = _level;
    }

    /// <summary>
    /// True when no slot holds a character. Friend and escort characters count as present.
    /// </summary>
    public bool IsDeckEmptyData()
    {
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            return false;
        }

        return true;
    }

    /// <summary>
    /// With _passCountByOtherChar true, friend and escort characters are left out. For example, 5
    /// own characters plus a friend give 5 with true and 6 with false.
    /// </summary>
    public int GetDeckCharDataCount(bool _passCountByOtherChar)
    {
        int _setCount = 0;

        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            if (_passCountByOtherChar == true &&
                (this._battleCharDataList[i].IsBattleCharByFriend() == true ||
                this._battleCharDataList[i].IsBattleCharByEscort() == true))
                continue;

            _setCount++;
        }

        return _setCount;
    }

    /// <summary>
    /// Used to keep one inventory character out of two slots. Friend and escort slots are skipped
    /// because their characters are not the player's inventory.
    /// </summary>
    public bool IsDeckAlreadyInvenIndex(uint _invenIndex)
    {
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            if (this._battleCharDataList[i].IsBattleCharByFriend() == true ||
                this._battleCharDataList[i].IsBattleCharByEscort() == true)
                continue;

            if (this._battleCharDataList[i].GetBattleInvenIndex() == _invenIndex)
                return true;
        }

        return false;
    }

    /// <summary>
    /// The slot at _position is skipped, so replacing a character in place does not clash with
    /// itself. GetDeckCostRemainCharCount passes -1, which matches no slot and checks them all.
    /// </summary>
    public bool IsDeckAlreadyCharCode(int _position, int _uniqueCode)
    {
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (i == _position)
                continue;

            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            if (this._battleCharDataList[i].IsBattleCharByFriend() == true ||
                this._battleCharDataList[i].IsBattleCharByEscort() == true)
                continue;

            if (this._battleCharDataList[i].GetChar().GetUniqueCode() == _uniqueCode)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Both arguments are inventory indexes, and 0 means none. _arrayIndex is the character leaving
    /// and _invenIndex the one entering. With current cost 40, a leaving cost of 5, an entering
    /// cost of 8 and a cap of 45, 40 - 5 + 8 = 43 fits and returns true; an entering cost of 11
    /// gives 46 and false.
    /// </summary>
    public bool IsDeckInsertCheckCost(uint _invenIndex, uint _arrayIndex)
    {
        // In no-cost modes every insert passes and no inventory lookups are made.
        if (BattlePlayManager.IsNoneCostMode() == true)
            return true;

        int _addCost = 0;
        if (_invenIndex != 0)
            _addCost = CharInvenManager.GetCharInvenByIndex(_invenIndex).GetCharacterCost();

        int _subCost = 0;
        if (_arrayIndex != 0)
            _subCost = CharInvenManager.GetCharInvenByIndex(_arrayIndex).GetCharacterCost();

        int _currentCost = this.GetDeckCost();
        // The cap comes from the local user's data, not from this deck's stored level.
        int _maxCost = UserDataManager.UserData.GetMaxDeckCost();

        int _checkCost = _currentCost - _subCost + _addCost;
        if (_checkCost > _maxCost)
            return false;
        else
            return true;
    }

    /// <summary>
    /// True if any occupied slot has a group code strictly above the given value. Equal codes do
    /// not count.
    /// </summary>
    public bool CheckExcessGroupCode(int _groupCode)
    {
        for (int i = 0, count = this._battleCharDataList.Count; i < count; i++)
        {
            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            if (this._battleCharDataList[i].GetChar()._groupCode > _groupCode)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Counts occupied slots, friend and escort ones included, whose group code equals the value.
    /// </summary>
    public int GetGroupCodeUseCount(int _groupCode)
    {
        int _useCount = 0;

        for (int i = 0, count = this._battleCharDataList.Count; i < count; i++)
        {
            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            if (this._battleCharDataList[i].GetChar()._groupCode == _groupCode)
                _useCount++;
        }

        return _useCount;
    }

    /// <summary>
    /// Swaps two slot objects, so the characters move between cells. The left slot must not be
    /// arena-fixed. Returns false without changing anything when a check fails.
    /// </summary>
    public bool ChangeDeckCharPosition(int _leftGridIndex, int _rightGridIndex)
    {
        if (_leftGridIndex < 0 || _leftGridIndex >= this._battleCharDataList.Count)
            return false;
        if (_rightGridIndex < 0 || _rightGridIndex >= this._battleCharDataList.Count)
            return false;

        if (BattlePlayManager.IsArenaFixedChar(this._battleCharDataList[_leftGridIndex]) == true)
            return false;

        BattleCharData _leftChar = this._battleCharDataList[_leftGridIndex];
        BattleCharData _rightChar = this._battleCharDataList[_rightGridIndex];

        this._battleCharDataList[_leftGridIndex] = _rightChar;
        this._battleCharDataList[_rightGridIndex] = _leftChar;

        // Each swapped object is told its new cell right away; the ability rebuild below sets the
        // same values again.
        this._battleCharDataList[_leftGridIndex].SetGridIndex(_leftGridIndex);
        this._battleCharDataList[_rightGridIndex].SetGridIndex(_rightGridIndex);

        // Positions are read from the objects before the messages go out, so each moves to the
        // place the other held.
        Vector3 _leftLocalPosition = _leftChar.CharTransform.localPosition;
        Vector3 _rightLocalPosition = _rightChar.CharTransform.localPosition;

        // When the right cell was empty, both objects jump straight into place; with two
        // characters they get the MovePosition message instead.
        if (_rightChar.GetChar() == null)
        {
            _leftChar.GetCharObject().SendMessage("MovePositionByDirect", _rightLocalPosition);
            _rightChar.GetCharObject().SendMessage("MovePositionByDirect", _leftLocalPosition);
        }
        else
        {
            _leftChar.GetCharObject().SendMessage("MovePosition", _rightLocalPosition);
            _rightChar.GetCharObject().SendMessage("MovePosition", _leftLocalPosition);
        }

        // Set bonuses and formation stats depend on cells, so they must be rebuilt after any move,
        // and DeckChange then compares against the saved deck.
        this.SetNextDeckAbility();
        DeckChange();

        return true;
    }

    /// <summary>
    /// Only an occupied slot holding the player's own, non-arena-fixed character can be emptied.
    /// Friend and escort characters are removed through their own methods.
    /// </summary>
    public bool CharDeckOut(int _gridIndex)
    {
        if (_gridIndex < 0 || _gridIndex >= this._battleCharDataList.Count)
            return false;

        if (this._battleCharDataList[_gridIndex].GetChar() == null)
            return false;

        if (this._battleCharDataList[_gridIndex].IsBattleCharByFriend() == true)
            return false;

        if (this._battleCharDataList[_gridIndex].IsBattleCharByEscort() == true)
            return false;

        if (BattlePlayManager.IsArenaFixedChar(this._battleCharDataList[_gridIndex]) == true)
            return false;

        this._battleCharDataList[_gridIndex].DeckOut();

        this.SetNextDeckAbility();
        DeckChange();

        return true;
    }

    /// <summary>
    /// Puts an inventory character into a slot, replacing whatever inventory character is there.
    /// Friend, escort and arena-fixed slots refuse it. An empty slot is allowed.
    /// </summary>
    public bool CharDeckIn(CharInvenBasic _charInvenBasic, int _gridIndex)
    {
        if (_gridIndex < 0 || _gridIndex >= this._battleCharDataList.Count)
            return false;

        if (this._battleCharDataList[_gridIndex].IsBattleCharByFriend() == true)
            return false;

        if (this._battleCharDataList[_gridIndex].IsBattleCharByEscort() == true)
            return false;

        if (BattlePlayManager.IsArenaFixedChar(this._battleCharDataList[_gridIndex]) == true)
            return false;

        byte _sequence = 0;
        // A replaced inventory character hands its turn number to the newcomer. An empty or
        // non-inventory slot gives 0, meaning no turn chosen yet.
        if (this._battleCharDataList[_gridIndex].GetBattleInvenIndex() != 0)
        {
            _sequence = this._battleCharDataList[_gridIndex].GetSequence();

            this._battleCharDataList[_gridIndex].DeckOut();
        }

        this._battleCharDataList[_gridIndex].SetBattleChar(GameUtil.ConvertSimpleByCharInven(_charInvenBasic, _sequence));

        this.SetNextDeckAbility();
        DeckChange();

        return true;
    }

    /// <summary>
    /// A slot's union sets take priority over its normal sets, and only the first set code is
    /// returned. An empty slot or one with no sets gives 0.
    /// </summary>
    public int GetSetCodeByGridIndex(int _gridIndex)
    {
        if (_gridIndex < 0 || _gridIndex >= this._battleCharDataList.Count)
            return 0;

        if (this._battleCharDataList[_gridIndex].GetChar() == null)
            return 0;

        List<CharDeckSetBasic> _unionSetList = this._battleCharDataList[_gridIndex].GetUnionSetList();
        if (_unionSetList.Count > 0)
            return _unionSetList[0]._code;

        List<CharDeckSetBasic> _normalSetList = this._battleCharDataList[_gridIndex].GetNormalSetList();
        if (_normalSetList.Count > 0)
            return _normalSetList[0]._code;

        return 0;
    }

    /// <summary>
    /// Clears every slot's turn number so the player can pick the order again with SetNextSequence.
    /// </summary>
    public void InitSequence()
    {
        // Only the local user's own deck is reset; any other deck returns untouched.
        if (this.GetUniqueIndex() != UserDataManager.UserData.GetUserIndex())
            return;

        int _sequenceCount = 0;

        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            // Set to zero before the empty check, so empty slots are reset as well.
            this._battleCharDataList[i].SetSequence(0);

            BattleCharData _data = this._battleCharDataList[i];
            if (_data.GetChar() == null)
                continue;

            _sequenceCount++;
        }

        // Turn numbers are not rebuilt here, so the sequence list and next-turn links keep their
        // old values until CommitSequence or another ability rebuild runs.
        DeckChange();

        if (_sequenceCount > 0)
        {
            // The mission is reported only when at least one slot holds a character.
            MissionManager.CompleteMission(28, 0, 1);
        }
    }

    /// <summary>
    /// Orders characters by type band, then by character value inside the band. The rank becomes
    /// each character's turn number, and the full ability rebuild follows.
    /// </summary>
    public void AutoSequence()
    {
        // Each band is far larger than any character value seen here, so the band decides first.
        // Type 4 gets the lowest base and sorts first, then types 3, 1 and 2.
        int _add1 = 10000000;
        int _add2 = 20000000;
        int _add3 = 30000000;
        int _add4 = 40000000;

        this._battleCharDataSequenceList.Clear();
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            BattleCharData _data = this._battleCharDataList[i];
            if (_data.GetChar() == null)
                continue;

            switch (_data.GetChar()._type)
            {
                // 공격
                case 4: _data.SetGlobalSortValue((_add1) + _data.GetCharacterValue(false)); break;
                // 방어
                case 3: _data.SetGlobalSortValue((_add2) + _data.GetCharacterValue(false)); break;
                // 서포트
                case 1: _data.SetGlobalSortValue((_add3) + _data.GetCharacterValue(false)); break;
                // 스킬
                case 2: _data.SetGlobalSortValue((_add4) + _data.GetCharacterValue(false)); break;
                // Any other type gets 0, which sorts ahead of all four bands.
                default: _data.SetGlobalSortValue(0); break;
            }

            this._battleCharDataSequenceList.Add(_data);
        }

        if (this._battleCharDataSequenceList.Count == 0)
            return;

        // Sorting SortValue
        this._battleCharDataSequenceList.Sort(

            delegate (BattleCharData x, BattleCharData y)
            {
                // Ascending. A type 4 character of value 1500 gets 10001500 and a type 3 of value
                // 900 gets 20000900, so the type 4 goes first. List.Sort is not stable, so equal
                // values may come out in either order.
                return x.GetGlobalSortValue().CompareTo(y.GetGlobalSortValue());
            }
        );

        for (byte i = 0; i < this._battleCharDataSequenceList.Count; i++)
        {
            // Turns start at 1 in sorted order. Empty slots are not in this list and keep their
            // earlier number.
            this._battleCharDataSequenceList[i].SetSequence((byte)(i + 1));
        }

        // SetDeckSequenceException re-sorts all slots by their sequence sort value and renumbers
        // them, so the final turns come from that pass, fed by the numbers set above.
        this.SetNextDeckAbility();
        DeckChange();

        MissionManager.CompleteMission(28, 0, 1);
    }

    /// <summary>
    /// One more than the highest turn among occupied slots. With turns 1 and 3 in use the result is
    /// 4; with none it is 1.
    /// </summary>
    private byte GetNextSequence()
    {
        int _maxSequence = 0;

        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            BattleCharData _data = this._battleCharDataList[i];
            if (_data.GetChar() == null)
                continue;

            if (_data.GetSequence() > _maxSequence)
                _maxSequence = _data.GetSequence();
        }

        return (byte)(_maxSequence + 1);
    }

    /// <summary>
    /// Assigns the next free turn to an occupied slot that has none yet. Returns false for a bad
    /// index, an empty slot or a slot already numbered.
    /// </summary>
    public bool SetNextSequence(int _gridIndex)
    {
        if (_gridIndex < 0 || _gridIndex >= this._battleCharDataList.Count)
            return false;

        if (this._battleCharDataList[_gridIndex].GetChar() == null)
            return false;

        if (this._battleCharDataList[_gridIndex].GetSequence() != 0)
            return false;

        this._battleCharDataList[_gridIndex].SetSequence(GetNextSequence());
        // Only the slot's display is told; the sequence list and next-turn links are rebuilt later
        // by CommitSequence.
        this._battleCharDataList[_gridIndex].GetCharObject().SendMessage("SetSequenceShow");

        return true;
    }

    /// <summary>
    /// Swaps the turn numbers of two slots. Characters stay in their cells, and each slot's object
    /// gets the other's position for the change effect.
    /// </summary>
    public bool ChangeDeckCharSequence(int _leftGridIndex, int _rightGridIndex)
    {
        if (_leftGridIndex < 0 || _leftGridIndex >= this._battleCharDataList.Count)
            return false;
        if (_rightGridIndex < 0 || _rightGridIndex >= this._battleCharDataList.Count)
            return false;

        byte _leftSequence = this._battleCharDataList[_leftGridIndex].GetSequence();
        byte _rightSequence = this._battleCharDataList[_rightGridIndex].GetSequence();

        this._battleCharDataList[_leftGridIndex].SetSequence(_rightSequence);
        this._battleCharDataList[_rightGridIndex].SetSequence(_leftSequence);

        this._battleCharDataList[_leftGridIndex].GetCharObject().SendMessage("SetChangeSequence", this._battleCharDataList[_rightGridIndex].CharTransform.localPosition);
        this._battleCharDataList[_rightGridIndex].GetCharObject().SendMessage("SetChangeSequence", this._battleCharDataList[_leftGridIndex].CharTransform.localPosition);

        // The world sequence display is created only when the local sequence view is not in use.
        if (BattlePlayManager.IsSequenceLocalView() == false)
            BattlePlayManager.CreateWorldSequence();

        MissionManager.CompleteMission(28, 0, 1);
        DeckChange();

        return true;
    }

    /// <summary>
    /// Rebuilds the sequence list and next-turn links from the numbers chosen so far, without
    /// touching set bonuses or formation stats.
    /// </summary>
    public void CommitSequence()
    {
        this.SetDeckSequenceException();
    }

    /// <summary>
    /// Places the chosen friend's leader character in a slot that is empty or already holds a
    /// friend. Any friend already in the deck is removed first, so the deck keeps at most one
    /// friend slot.
    /// </summary>
    public bool FriendDeckIn(FriendCharItemData _friendCharItemData, int _gridIndex)
    {
        if (_gridIndex < 0 || _gridIndex >= this._battleCharDataList.Count)
            return false;

        if (this._battleCharDataList[_gridIndex].GetChar() != null && this._battleCharDataList[_gridIndex].IsBattleCharByFriend() == false)
            return false;

        // This runs before the type is set, so the friend being replaced in the target slot is
        // cleared as well.
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].IsBattleCharByFriend() == true)
            {
                this._battleCharDataList[i].DeckOut();
            }
        }

        // The friend type is set before the character is loaded into the slot.
        this._battleCharDataList[_gridIndex].SetBattleCharDataType(BattleCharDataType.BCDT_FRIEND);

        SimpleBattleData _simpleCharData = _friendCharItemData.GetLeaderChar();
        // The friend takes the turn after the current last one; a friend just removed no longer
        // counts toward the maximum.
        _simpleCharData.SetSequence(GetNextSequence());
        this._battleCharDataList[_gridIndex].SetBattleChar(_simpleCharData);

        // Abilities are rebuilt, but unlike CharDeckIn no DeckChange call follows.
        this.SetNextDeckAbility();

        return true;
    }

    /// <summary>
    /// Empties every friend slot and rebuilds abilities even when there was none.
    /// </summary>
    public void FriendDeckOut()
    {
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].IsBattleCharByFriend() == true)
            {
                this._battleCharDataList[i].DeckOut();
            }
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Swaps the first friend slot's character for a new one while keeping its turn number. With no
    /// friend slot nothing changes and nothing is rebuilt.
    /// </summary>
    public void FriendDeckUpdate(SimpleBattleData _leaderCharData)
    {
        BattleCharData _battleCharData = null;

        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].IsBattleCharByFriend() == true)
            {
                _battleCharData = this._battleCharDataList[i];

                // Old buffs are removed before the character is replaced. New batch buffs are
                // created only after the ability rebuild, so they see the new set and formation
                // stats.
                _battleCharData.RemoveAllBuff();
                _leaderCharData.SetSequence(_battleCharData.GetSequence());
                _battleCharData.SetBattleChar(_leaderCharData);
                break;
            }
        }

        if (_battleCharData != null)
        {
            this.SetNextDeckAbility();
            _battleCharData.CreateBatchBuffSet();
        }
    }

    /// <summary>
    /// Loads a saved custom deck. The friend is removed and its selection cleared, then every slot
    /// is emptied before the saved entries are applied by list index.
    /// </summary>
    public void SetCustomSaveDeck(CustomDeckBasic _customDeckBasic)
    {
        // FriendDeckOut runs before the general deck-out, so friend slots are handled through
        // their own path first.
        FriendDeckOut();
        BattlePlayManager.SetSelectFriendCharItemData(null);

        int i;

        for (i = 0; i < this._battleCharDataList.Count; i++)
        {
            this._battleCharDataList[i].DeckOut();
        }

        List<CharDeckBasic> _charDeckBasicList = _customDeckBasic.GetDeckList();

        for (i = 0; i < _charDeckBasicList.Count; i++)
        {
            // Saved entries past the last slot are skipped. Entries with inventory index 0 or a
            // missing inventory character leave their slot empty.
            if (i >= this._battleCharDataList.Count)
                continue;

            if (_charDeckBasicList[i].GetInvenIndex() == 0)
                continue;

            CharInvenBasic _charInven = CharInvenManager.GetCharInvenByIndex(_charDeckBasicList[i].GetInvenIndex());
            if (_charInven != null)
            {
                this._battleCharDataList[i].SetBattleChar(GameUtil.ConvertSimpleByCharInven(_charInven, _charDeckBasicList[i].GetSequence()));
            }
        }

        this.SetNextDeckAbility();
        DeckChange();
    }

    /// <summary>
    /// Fills a formation's cells automatically with recommended characters, within the deck cost
    /// cap and the deck count limit. Nothing is changed past the friend removal if the formation
    /// has no entry list.
    /// </summary>
    public void SetCustomAutoDeck(BattleDeckFormation _battleDeckFormation)
    {
        FriendDeckOut();
        BattlePlayManager.SetSelectFriendCharItemData(null);

        // The recommendation list is built before any GetRecommandEquipChar lookup below.
        CharInvenManager.CreateRecommandEquipCharList();

        int i, j;
        List<DeckFormationBasic> _deckFormationBasic_List = BattleDeckFormationData.GetDeckFormationBasicList(_battleDeckFormation._index);

        if (_deckFormationBasic_List != null)
        {
            // The escort target stays, and its cell takes no pick: only the escort's entry (CreateEscortTargetChar) places it.
            for (i = 0; i < this._battleCharDataList.Count; i++)
            {
                if (this._battleCharDataList[i].IsBattleCharByEscort() == false)
                    this._battleCharDataList[i].DeckOut();
            }

            int _useCharCount = 0;
            // Remaining cost budget, reduced by each pick. No-cost modes replace it with
            // int.MaxValue so cost never blocks a pick.
            int _useCost = UserDataManager.UserData.GetMaxDeckCost();
            int _maxDeckLimit = BattlePlayManager.GetMaxDeckCharCountLimit();

            if (BattlePlayManager.IsNoneCostMode() == true)
                _useCost = int.MaxValue;

            // Four passes. Pass i asks each formation cell for its i-th preferred type, so a cell
            // left empty in an early pass can still be filled by a later preference.
            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < _deckFormationBasic_List.Count; j++)
                {
                    DeckFormationBasic _deckFormationBasic = _deckFormationBasic_List[j];
                    if (_deckFormationBasic == null)
                        continue;

                    int _formation = _deckFormationBasic.GetFormation();
                    if (_formation < 0 || _formation >= this._battleCharDataList.Count)
                        continue;

                    // Cells already filled in an earlier pass and the escort target's cell are
                    // skipped.
                    if (this._battleCharDataList[_formation].GetBattleInvenIndex() != 0 || this._battleCharDataList[_formation].IsBattleCharByEscort() == true)
                        continue;

                    // A type of 0 or less means the cell has no preference at this rank.
                    int _formationCharType = _deckFormationBasic.GetFormationCharType(i);
                    if (_formationCharType <= 0)
                        continue;

                    if (BattlePlayManager.IsUsableCharType(_formationCharType) == false)
                        continue;

                    CharInvenBasic _charInvenBasic = CharInvenManager.GetRecommandEquipChar(_formationCharType, 0, _useCost);
                    // A pick is kept only if it fits the budget and the count limit. With 50 cost
                    // left, a cost 12 pick leaves 38 for later cells.
                    if (_charInvenBasic != null && (_useCost - _charInvenBasic.GetCharacterCost()) >= 0 && _useCharCount < _maxDeckLimit)
                    {
                        _useCharCount++;
                        _useCost -= _charInvenBasic.GetCharacterCost();

                        // The turn number is the formation entry's position in the list plus one,
                        // so entry 0 acts first.
                        this._battleCharDataList[_formation].SetBattleChar(GameUtil.ConvertSimpleByCharInven(_charInvenBasic, (byte)(j + 1)));

                        // A placed character loses its new flag.
                        if (_charInvenBasic.IsNew() == true)
                            _charInvenBasic.RemoveNew();
                    }
                }
            }

            this.SetNextDeckAbility();
            DeckChange();
        }
    }

    /// <summary>
    /// Brings the slots in line with an arena turn's deck list, where each entry names its cell by
    /// _position. Matched entries are removed from _battleDeck. Each slot still flagged async after
    /// the pass is added to _battleDeckOutList and emptied.
    /// </summary>
    public void SetArenaTurnDeck(List<SimpleBattleData> _battleDeck, ref List<int> _battleDeckOutList)
    {
        for (int i = 0, count = this._battleCharDataList.Count; i < count; i++)
        {
            for (int j = 0, count2 = _battleDeck.Count; j < count2; j++)
            {
                SimpleBattleData _data = _battleDeck[j];
                // The entry for this cell is kept as is only if code, level, skill level, both
                // slots, turn, costume and all three soul items match the current character.
                if (_data._position == i)
                {
                    if (this._battleCharDataList[i].GetChar() != null)
                    {
                        if (this._battleCharDataList[i].GetChar()._code == _battleDeck[j]._code)
                        {
                            if (this._battleCharDataList[i].GetLevel() == _battleDeck[j]._level)
                            {
                                if (this._battleCharDataList[i].GetSkillLevel() == _battleDeck[j]._skillLevel)
                                {
                                    if (this._battleCharDataList[i].GetSlot1() == _battleDeck[j]._slot1)
                                    {
                                        if (this._battleCharDataList[i].GetSlot2() == _battleDeck[j]._slot2)
                                        {
                                            if (this._battleCharDataList[i].GetSequence() == _battleDeck[j]._sequence)
                                            {
                                                if (this._battleCharDataList[i].GetCostumeCode() == _battleDeck[j]._costumeCode)
                                                {
                                                    SoulItemExtendsData _soulItemExtendsData = this._battleCharDataList[i].GetSoulItem1();
                                                    if (_soulItemExtendsData.GetFullCode() == _battleDeck[j]._charSoulItem1)
                                                    {
                                                        SoulItemExtendsData _soulItemExtendsData2 = this._battleCharDataList[i].GetSoulItem2();
                                                        if (_soulItemExtendsData2.GetFullCode() == _battleDeck[j]._charSoulItem2)
                                                        {
                                                            if (this._battleCharDataList[i].GetSoulItem3().GetFullCode() == _battleDeck[j]._charSoulItem3)
                                                            {
                                                                // A full match removes the entry and clears the
                                                                // async flag, so the slot is neither replaced nor
                                                                // emptied below.
                                                                _battleDeck.RemoveAt(j);
                                                                this._battleCharDataList[i].SetArenaAnsyncDeck(false);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Any mismatch, or an empty slot, gets the listed character, and its async
                    // flag is cleared as well.
                    if (this._battleCharDataList[i].GetChar() != null)
                        this._battleCharDataList[i].DeckOut();

                    this._battleCharDataList[i].SetBattleChar(_battleDeck[j]);
                    this._battleCharDataList[i].SetArenaAnsyncDeck(false);
                }
            }

            // Slots still flagged here had no entry this turn. Their index is reported to the
            // caller and the slot is emptied.
            if (this._battleCharDataList[i].IsArenaAnsyncDeck() == true)
            {
                _battleDeckOutList.Add(i);
                this._battleCharDataList[i].DeckOut();
            }
        }

        // Runs once after all slots change, so set bonuses and turn order reflect the whole new
        // deck.
        this.SetNextDeckAbility(); // Important
    }

    /// <summary>
    /// Async-arena form of SetArenaTurnDeck. A slot with an entry is kept if it is not flagged
    /// async, or if it is flagged and matches on code, level, skill level, both slots and turn.
    /// Otherwise it is replaced and flagged async. Matched entries are removed from _battleDeck.
    /// </summary>
    public void SetArenaAnsyncTurnDeck(ref List<SimpleBattleData> _battleDeck, ref List<int> _battleDeckOutList)
    {
        for (int i = 0, count = this._battleCharDataList.Count; i < count; i++)
        {
            // Stays true only when no entry names this cell, so only such slots can be emptied
            // below.
            bool _isDeckOut = true;

            for (int j = 0, count2 = _battleDeck.Count; j < count2; j++)
            {
                SimpleBattleData _data = _battleDeck[j];
                if (_data._position == i)
                {
                    if (this._battleCharDataList[i].GetChar() != null)
                    {
                        // A character not flagged async is kept without comparing any fields.
                        if (this._battleCharDataList[i].IsArenaAnsyncDeck() == false)
                        {
                            _battleDeck.RemoveAt(j);
                            _isDeckOut = false;
                            break;
                        }
                        else
                        {
                            if (this._battleCharDataList[i].GetChar() != null)
                            {
                                if (this._battleCharDataList[i].GetChar()._code == _battleDeck[j]._code)
                                {
                                    if (this._battleCharDataList[i].GetLevel() == _battleDeck[j]._level)
                                    {
                                        if (this._battleCharDataList[i].GetSkillLevel() == _battleDeck[j]._skillLevel)
                                        {
                                            if (this._battleCharDataList[i].GetSlot1() == _battleDeck[j]._slot1)
                                            {
                                                if (this._battleCharDataList[i].GetSlot2() == _battleDeck[j]._slot2)
                                                {
                                                    if (this._battleCharDataList[i].GetSequence() == _battleDeck[j]._sequence)
                                                    {
                                                        _battleDeck.RemoveAt(j);
                                                        _isDeckOut = false;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Reached on a mismatch or an empty slot. The new character is loaded and
                    // flagged async, which sets it apart from the turn-based method.
                    if (this._battleCharDataList[i].GetChar() != null)
                        this._battleCharDataList[i].DeckOut();

                    _isDeckOut = false;

                    this._battleCharDataList[i].SetBattleChar(_battleDeck[j]);
                    this._battleCharDataList[i].SetArenaAnsyncDeck(true);
                }
            }

            // A slot with no entry is emptied and reported only if it is flagged async; unflagged
            // slots stay as they are.
            if (_isDeckOut == true)
            {
                if (this._battleCharDataList[i].IsArenaAnsyncDeck() == true)
                {
                    _battleDeckOutList.Add(i);
                    this._battleCharDataList[i].DeckOut();
                }
            }
        }

        this.SetNextDeckAbility(); // Important
    }

    /// <summary>
    /// Loads one AI character into the cell its _position names. Out-of-range positions change
    /// nothing, but abilities are rebuilt on every call, once per character when SetArenaBattle
    /// loops over the AI deck.
    /// </summary>
    public void SetArenaAITurnDeck(SimpleBattleData _battleData)
    {
        for (int i = 0, count = this._battleCharDataList.Count; i < count; i++)
        {
            if (_battleData._position == i)
            {
                this._battleCharDataList[i].SetBattleChar(_battleData);
            }
        }

        this.SetNextDeckAbility(); // Important
    }

    /// <summary>
    /// Same placement as SetArenaAITurnDeck: one character into its named cell, then a full ability
    /// rebuild.
    /// </summary>
    public void SetDuelDeckChar(SimpleBattleData _battleData)
    {
        for (int i = 0, count = this._battleCharDataList.Count; i < count; i++)
        {
            if (_battleData._position == i)
            {
                this._battleCharDataList[i].SetBattleChar(_battleData);
            }
        }

        this.SetNextDeckAbility(); // Important
    }

    /// <summary>
    /// Empties every slot, then loads wave entries by cell. For each cell the first entry naming it
    /// wins, and cells with no entry stay empty.
    /// </summary>
    public void SetWaveDeck(List<BattleDeckCharBasic> _battleWaveDeckList)
    {
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            this._battleCharDataList[i].DeckOut();
        }

        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            for (int j = 0; j < _battleWaveDeckList.Count; j++)
            {
                if (_battleWaveDeckList[j]._position != i)
                    continue;

                this._battleCharDataList[i].SetBattleChar(GameUtil.CreateSimpletByBattleDeckCharBasic(_battleWaveDeckList[j]));
                break;
            }

            this._battleCharDataList[i].SetTeam(this._teamType);
            this._battleCharDataList[i].SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility(); // Important
    }

    /// <summary>
    /// Places one wave character. Code 0 and positions outside the slot list are ignored with no
    /// rebuild.
    /// </summary>
    public void SetWaveDeckChar(SimpleBattleData _battleData)
    {
        if (_battleData._code == 0)
            return;
        if (_battleData._position < 0 || _battleData._position >= this._battleCharDataList.Count)
            return;

        this._battleCharDataList[_battleData._position].SetBattleChar(_battleData);
        this._battleCharDataList[_battleData._position].SetTeam(this._teamType);
        this._battleCharDataList[_battleData._position].SetGridIndex(_battleCharDataList.Count - 1);

        this.SetNextDeckAbility(); // Important
    }

    /// <summary>
    /// The order matters. SetDeckSequenceException resets grid indexes, which the set step (union
    /// list order) and the formation step (formation lookup) read. SetDeckSetEffect resets each set
    /// stat, so formation stats must be added after it or they would be wiped.
    /// </summary>
    protected void SetNextDeckAbility()
    {
        this.SetDeckSequenceException();
        this.SetDeckSetEffect();
        this.SetDeckFormationStat();
    }

    /// <summary>
    /// Rebuilds turn order over all slots. Sequence sort values decide, grid index breaks ties, and
    /// the result is written back as turns 1..n linked in a ring.
    /// </summary>
    public void SetDeckSequenceException()
    {
        // The manager gets first say on the slot sequences before sorting.
        BattlePlayManager.SetDeckAutoSequenceException(this._battleCharDataList);

        this._battleCharDataSequenceList.Clear();
        for (int i = 0, count = this._battleCharDataList.Count; i < count; i++)
        {
            // Grid index is reset to list position here, which the tie-break below and the later
            // formation lookup depend on.
            this._battleCharDataList[i].SetGridIndex(i);
            this._battleCharDataSequenceList.Add(this._battleCharDataList[i]);
        }

        this._battleCharDataSequenceList.Sort(

            delegate (BattleCharData x, BattleCharData y)
            {
                // The slot count is passed in as a byte; how the sort value uses it is up to
                // BattleCharData.
                int _xValue = x.GetSequenceSortValue((byte)this._battleCharDataList.Count);
                int _yValue = y.GetSequenceSortValue((byte)this._battleCharDataList.Count);

                if (_xValue < _yValue)
                {
                    return -1;
                }
                else if (_xValue == _yValue)
                {
                    int _xGridIndex = x.GetGridIndex();
                    int _yGridIndex = y.GetGridIndex();

                    // Grid indexes are unique, so tied sort values still get a fixed order and the
                    // sort is deterministic.
                    return _xGridIndex.CompareTo(_yGridIndex);
                }
                else
                {
                    return 1;
                }
            }
        );

        // Each slot gets its rank plus one and a link to the next slot, and the last links back to
        // the first. With sort values 5, 2, 5 at grids 0, 1, 2 the order is grid 1, grid 0, grid
        // 2, numbered 1, 2, 3, and grid 2 links back to grid 1.
        for (byte i = 0; i < this._battleCharDataSequenceList.Count; i++)
        {
            BattleCharData _data = this._battleCharDataSequenceList[i];

            _data.SetSequence((byte)(i + 1));

            if (i == this._battleCharDataSequenceList.Count - 1)
            {
                _data.SetNextTurnChar(this._battleCharDataSequenceList[0]);
            }
            else
            {
                _data.SetNextTurnChar(this._battleCharDataSequenceList[i + 1]);
            }
        }
    }

    /// <summary>
    /// Recomputes deck-set bonuses. Every slot's union and normal set lists and set stat are
    /// cleared first. The active sets are then found, and each contributing character gets that
    /// set's effects, scaled by how many characters take part.
    /// </summary>
    protected void SetDeckSetEffect()
    {
        int i, j;

        for (i = 0; i < this._battleCharDataList.Count; i++)
        {
            BattleCharData _battleChar = this._battleCharDataList[i];

            List<BattleCharData> _unionCharList = _battleChar.GetUnionCharList();
            _unionCharList.Clear();

            List<CharDeckSetBasic> _unionSetList = _battleChar.GetUnionSetList();
            _unionSetList.Clear();

            List<CharDeckSetBasic> _normalSetList = _battleChar.GetNormalSetList();
            _normalSetList.Clear();

            BattleCharStat _setStat = _battleChar.GetSetStat();
            // A slot with no set stat keeps its cleared lists but skips the stat and health reset.
            if (_setStat == null)
                continue;

            _setStat.Initialize();
            // Health is recomputed after the reset so maximum health stops including bonuses from
            // the previous layout.
            _battleChar.InitHealth();
        }

        CharDeckSetData.GetDeckSetList(this._battleCharDataList, ref this._battleCharDeckSetList);

        for (i = 0; i < this._battleCharDeckSetList.Count; i++)
        {
            // Slot indexes of the characters counted for this set. Their count picks the effect
            // tier below.
            List<int> _equipCharList = CharDeckSetData.GetDeckArrayListBySetCode(this._battleCharDeckSetList[i]._code, this._battleCharDataList);
            int _equipCharCount = _equipCharList.Count;
            if (_equipCharCount <= 0)
                continue;

            for (j = 0; j < _equipCharList.Count; j++)
            {
                int _heroChar = _equipCharList[j];
                BattleCharData _battleChar = this._battleCharDataList[_heroChar];

                bool _isUnionSet = false;

                BattleCharStat _setStat = _battleChar.GetSetStat();
                if (_setStat != null)
                {
                    // The effect list depends on the set and the participant count. With no list
                    // for that count, this character gets neither effects nor a set entry.
                    List<CharDeckSetValue> _deckSetValueList = CharDeckSetData.GetSetEffectList(this._battleCharDeckSetList[i], _equipCharCount);
                    if (_deckSetValueList == null)
                        continue;

                    for (int k = 0, count2 = _deckSetValueList.Count; k < count2; k++)
                    {
                        switch ((CharDeckSetValueType)_deckSetValueList[k]._type)
                        {
                            case CharDeckSetValueType.CDSVT_DAMAGE_RATE: _setStat.AddDamageValue(_deckSetValueList[k]._value); break;
                            case CharDeckSetValueType.CDSVT_HELATH_RATE: _setStat.AddMaxHealth(_deckSetValueList[k]._value); break;
                            case CharDeckSetValueType.CDSVT_DODGE_RATE: _setStat.AddDodgeRate(_deckSetValueList[k]._value); break;
                            case CharDeckSetValueType.CDSVT_UNION_ATTACK:
                                {
                                    _isUnionSet = true;
                                    _battleChar.SetUnionAttackRate(_deckSetValueList[k]._value);
                                }
                                break;
                        }
                    }

                    // Health is recomputed again because a health-rate effect may have raised the
                    // maximum.
                    _battleChar.InitHealth();
                }

                // A set carrying a union-attack effect is recorded as a union set, along with the
                // other participants. Otherwise it is recorded as a normal set. A slot with no set
                // stat always ends up here in the normal branch.
                if (_isUnionSet == true)
                {
                    List<BattleCharData> _unionCharList = _battleChar.GetUnionCharList();
                    List<CharDeckSetBasic> _unionSetList = _battleChar.GetUnionSetList();

                    for (int l = 0; l < _equipCharList.Count; l++)
                    {
                        int _unionChar = _equipCharList[l];
                        if (_heroChar == _unionChar)
                            continue;

                        _unionCharList.Add(this._battleCharDataList[_unionChar]);
                    }

                    _unionSetList.Add(this._battleCharDeckSetList[i]);

                    // Negating y.CompareTo(x) gives the same result as x.CompareTo(y), so partners
                    // are ordered by ascending grid index.
                    _unionCharList.Sort(

                        delegate (BattleCharData x, BattleCharData y)
                        {
                            return -y.GetGridIndex().CompareTo(x.GetGridIndex());
                        }
                    );
                }
                else
                {
                    List<CharDeckSetBasic> _normalSetList = _battleChar.GetNormalSetList();
                    _normalSetList.Add(this._battleCharDeckSetList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Adds the cell-based formation bonuses on top of the freshly reset set stats. Friend and
    /// escort characters get none.
    /// </summary>
    protected void SetDeckFormationStat()
    {
        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].IsBattleCharByFriend() == true || this._battleCharDataList[i].IsBattleCharByEscort() == true)
                continue;

            BattleCharStat _battleCharStat = this._battleCharDataList[i].GetSetStat();
            if (_battleCharStat == null)
                continue;

            // Formation data is numbered from 1, so grid 4 looks up formation 5. A cell with no
            // formation entry gets nothing.
            FormationBasic _formationBasic = DeckFormationData.GetFormationBasicByGrid(this._battleCharDataList[i].GetGridIndex() + 1);
            if (_formationBasic == null)
                continue;

            _battleCharStat.AddDamageValue(_formationBasic._damageValueRate);
            _battleCharStat.AddSupportValue(_formationBasic._supportValueRate);
            _battleCharStat.AddMaxHealth(_formationBasic._healthRate);
            _battleCharStat.AddDodgeRate(_formationBasic._dodgeRate);
            _battleCharStat.AddCriticalRate(_formationBasic._criticalRate);
            _battleCharStat.AddCriticalEffectRate(_formationBasic._criticalEffectRate);
            _battleCharStat.AddDamageReduce(_formationBasic._damageReduce);

            // Health is recomputed once the health-rate bonus has been added.
            this._battleCharDataList[i].InitHealth();
        }
    }

    /// <summary>
    /// Rebuilds a past battle's deck as 18 cells. The owner is identified by the given user, and
    /// the leader comes from that user's info card. Cells with no entry stay empty.
    /// </summary>
    public void SetHistoryBattle(List<SimpleBattleData> _battleDeck, uint _userIndex, string _userID, short _userLevel)
    {
        this._battleCharDataList.Clear();
        this.SetDefaultData(2, _userIndex, _userID, _userLevel);

        GamePlayerInfoCardBasic _playerInfoCard = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_userIndex);
        this.SetLeaderChar(_playerInfoCard.GetLeaderCharData());

        // j is the cell index and runs 0 through 17. For each cell the first entry naming it wins.
        for (int i = 18, j = 0; j < i; j++)
        {
            BattleCharData _data = null;

            for (int k = 0; k < _battleDeck.Count; k++)
            {
                if (j == _battleDeck[k]._position)
                {
                    _data = new BattleCharData(_battleDeck[k]);
                    break;
                }
            }

            if (_data == null)
                _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Builds one slot per simulation entry in list order. The entries' positions are not used, so
    /// the slot count equals the list length. The current _userLevel is passed back in unchanged.
    /// </summary>
    public void SetSimulation(List<SimulationBasic> _simulationList)
    {
        this._battleCharDataList.Clear();
        this.SetDefaultData(2, 1, "HistoryBattle", _userLevel);

        for (int i = 0; i < _simulationList.Count; i++)
        {
            SimulationBasic _simulationBasic = _simulationList[i];

            BattleCharData _data = new BattleCharData(GameUtil.ConvertSimpleBySimulationBasic(_simulationBasic));
            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Builds the local user's deck with one slot per saved entry, in order, keeping saved turn
    /// numbers. A null entry or a missing inventory character gives an empty slot.
    /// </summary>
    public void SetPlayDataByOwner(List<CharDeckBasic> _deckList)
    {
        this._battleCharDataList.Clear();
        this.SetDefaultData(1, UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), UserDataManager.UserData.GetLevel());
        this.SetLeaderChar(GameUtil.GetOwnerLeaderSimpleData());

        for (int i = 0, j = _deckList.Count; i < j; i++)
        {
            BattleCharData _data;

            CharDeckBasic _charDeckBasic = _deckList[i];
            if (_charDeckBasic == null)
            {
                _data = new BattleCharData();
            }
            else
            {
                CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_charDeckBasic.GetInvenIndex());
                if (_charInvenBasic == null)
                {
                    _data = new BattleCharData();
                }
                else
                {
                    _data = new BattleCharData(GameUtil.ConvertSimpleByCharInven(_charInvenBasic, _charDeckBasic.GetSequence()));
                }
            }

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Builds a generated escort-battle enemy deck of 18 cells. The id is a localized prefix plus
    /// the point's name, and the leader is the strongest generated character.
    /// </summary>
    public void SetPlayDataByEscort(EscortBattlePointBasic _escortBattlePointBasic)
    {
        this._battleCharDataList.Clear();

        int _deckCount = 18;
        string _userID = LocalTextData.GetLocalText(1244) + _escortBattlePointBasic._name;
        this.SetDefaultData(2, 210000000, _userID, 1);

        // The seed adds the escort progress stage to the base random seed, so each stage gets its
        // own deck.
        List<SimpleBattleData> _randomBattleData = BattleDeckGeneratorData.GetGeneratorDeckList(1,
            EscortBattleManager.GetBattlePlayCreateValue(_escortBattlePointBasic),
            EscortBattleManager.GetRandomSeed() + EscortBattleManager.GetProgressStage(),
            _escortBattlePointBasic._battleDeckGenCharXmlIndex);

        BattleCharData _leader = null;

        for (int i = 0; i < _deckCount; i++)
        {
            BattleCharData _data = null;

            for (int k = 0; k < _randomBattleData.Count; k++)
            {
                if (i == _randomBattleData[k]._position)
                {
                    _data = new BattleCharData(_randomBattleData[k]);
                    break;
                }
            }

            if (_data == null)
            {
                _data = new BattleCharData();
            }
            else
            {
                // The leader is the highest character value. The comparison is strict, so with
                // equal values the earlier cell keeps it: values 800, 1200 and 1200 at cells 2, 5
                // and 9 make cell 5 the leader.
                if (_leader == null)
                {
                    _leader = _data;
                }
                else if (_leader.GetCharacterValue(false) < _data.GetCharacterValue(false))
                {
                    _leader = _data;
                }
            }

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        if (_leader != null)
        {
            this.SetLeaderChar(GameUtil.ConvertSimpleByBattleCharData(_leader));
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Puts the escort target into the empty cell nearest the end of the grid, marked as escort,
    /// with no inventory index and its stored current health. Abilities are rebuilt even if no cell
    /// was free.
    /// </summary>
    public void CreateEscortTargetChar()
    {
        int _maxDeckCount = this._battleCharDataList.Count;

        // The scan stops before cell 0, so that cell is never used. With 18 cells and cells 15 to
        // 17 filled, the target goes to cell 14.
        for (int i = (_maxDeckCount - 1); i > 0; i--)
        {
            if (this._battleCharDataList[i].GetChar() == null)
            {
                this._battleCharDataList[i].SetBattleInvenIndex(0);
                this._battleCharDataList[i].SetBattleCharDataType(BattleCharDataType.BCDT_ESCORT);
                this._battleCharDataList[i].SetEscortTargetCurrentHealth(EscortBattleManager.GetTargetCurrentHealth());

                this._battleCharDataList[i].SetBattleChar(
                    GameUtil.ConvertSimpleByCharCode(EscortBattleManager.GetTargetCharCode(),
                    (byte)EscortBattleManager.GetTargetLevel(), this.GetNextSequence()));
                break;
            }
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Returns the first occupied escort slot, or null when there is none.
    /// </summary>
    public BattleCharData GetEscortTargetChar()
    {
        for (int i = this._battleCharDataList.Count, j = 0; j < i; j++)
        {
            if (this._battleCharDataList[j].GetChar() == null)
                continue;
            if (this._battleCharDataList[j].IsBattleCharByEscort() == false)
                continue;

            return this._battleCharDataList[j];
        }

        return null;
    }

    /// <summary>
    /// Loads a territory's deck as an enemy owned by the current territory owner, then makes the
    /// first occupied cell's character the leader. The leader is left unchanged if no cell is
    /// occupied.
    /// </summary>
    public void SetTerritorialExpansion(TerritoryInvenBasic _invenBasic)
    {
        this.SetDefaultData(2,
            210000000,
            TerritorialManager.CurrentOwnerID, 0);

        this.SetTerritorialExpansionDeck(_invenBasic);

        for (int i = 0; i < this._battleCharDataList.Count; i++)
        {
            BattleCharData _battleChar = this._battleCharDataList[i];
            if (_battleChar.GetChar() == null)
                continue;

            this.SetLeaderChar(GameUtil.ConvertSimpleByBattleCharData(_battleChar));
            break;
        }
    }

    /// <summary>
    /// Builds 18 cells from the territory's deck list, first entry per cell. Each character is then
    /// linked back to the matching inventory character when a territory is active.
    /// </summary>
    public void SetTerritorialExpansionDeck(TerritoryInvenBasic _invenBasic)
    {
        this._battleCharDataList.Clear();

        List<SimpleBattleData> _battleDeckList = _invenBasic.GetDeckList();

        for (int i = 18, j = 0; j < i; j++)
        {
            BattleCharData _battleChar = null;

            for (int k = 0; k < _battleDeckList.Count; k++)
            {
                if (j == _battleDeckList[k]._position)
                {
                    _battleChar = new BattleCharData(_battleDeckList[k]);

                    if (_battleChar.GetChar() != null)
                    {
                        TerritoryInvenBasic _territoryInvenBasic = BattlePlayManager.GetTerritoryInvenBasic();
                        if (_territoryInvenBasic != null)
                        {
                            // Integer division of the character code by 10 gives the key used for
                            // the lookup; code 12345 gives 1234. When no inventory character is
                            // found, the slot keeps its default inventory index.
                            int _territoryUniqueCode = _battleChar.GetChar()._code / 10;

                            CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByTerritoryIndexAndUniqueCode(
                                _territoryInvenBasic.GetObjectIndex(), _territoryUniqueCode);

                            if (_charInvenBasic != null)
                            {
                                _battleChar.SetBattleInvenIndex(_charInvenBasic.GetIndex());
                            }
                        }
                    }

                    break;
                }
            }

            if (_battleChar == null)
                _battleChar = new BattleCharData();

            this._battleCharDataList.Add(_battleChar);
            _battleChar.SetTeam(this._teamType);
            _battleChar.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Builds a campaign enemy deck. The leader is the stage's enemy, the title is built from
    /// localized text, and 18 cells are loaded from the battle deck chosen by the selected chapter
    /// difficulty.
    /// </summary>
    public void SetCampaignExpansion(CampaignModeBattleBasic _battleBasic)
    {
        this._battleCharDataList.Clear();
        this.SetLeaderChar(GameUtil.ConvertSimpleByCharCode(_battleBasic._enemyCode, 1, 0));

        short _battleLevel = 0;
        string _stageName = LocalTextData.GetLocalText(6893);

        // The localized template holds @ and # placeholders, filled with the season text and a
        // second localized string.
        _stageName = _stageName.Replace("@", CampaignModeData.Data(_battleBasic._seasonType).GetSeasonLocalText());
        _stageName = _stageName.Replace("#", LocalTextData.GetLocalText(1190));

        // Chapter 3, stage 5 gives the template followed by 3 - 5.
        string _finalText = _stageName +
            _battleBasic._chapterIndex.ToString() + " - " + 
            CampaignModeData.Data(
                _battleBasic._seasonType
                ).GetChapterStageNumberByNumber(_battleBasic._index).ToString();

        StageLevelValue _selectStageLevel = UserCampaignManager.GetSelectChapterLevel(_battleBasic._seasonType);
        this.SetDefaultData(2, 210000000, _finalText, 0);

        _battleLevel = _battleBasic.GetBattleLevel(_selectStageLevel);

        int _deckCount = 18;
        int _battleIndex = 0;
        _battleIndex = _battleBasic.GetBattleIndex(_selectStageLevel);
        List<BattleDeckCharBasic> _battleDeckCharList = BattleDeckData.GetBattleDeckCharList(_battleIndex);
        
        for (int i = 0; i < _deckCount; i++)
        {
            BattleCharData _data = null;

            for (int j = 0; j < _battleDeckCharList.Count; j++)
            {
                if (_battleDeckCharList[j]._position != i)
                    continue;

                // The level is the stage's battle level plus the entry's own offset; a battle
                // level of 30 and an entry level of 2 give 32.
                short _charLevel = (short)(_battleLevel + _battleDeckCharList[j]._level);
                _data = new BattleCharData(GameUtil.ConvertSimpleByCharCode(_battleDeckCharList[j]._code, _charLevel, _battleDeckCharList[j]._sequence));
                break;
            }

            if (_data == null)
                _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Builds a guild war castle defender's deck. The leader is the castle's leader if its code is
    /// not 0, else the first listed character, else an empty leader.
    /// </summary>
    public void SetGuildwarBattle(GuildWarCastleBasic _battleBasic, List<SimpleBattleData> _simpletBattleDataList)
    {
        this._battleCharDataList.Clear();
        
        if (_battleBasic.GetLeaderCharData()._code != 0)
        {
            this.SetLeaderChar(_battleBasic.GetLeaderCharData());
        }
        else
        {
            if (_simpletBattleDataList.Count > 0)
            {
                this.SetLeaderChar(_simpletBattleDataList[0]);
            }
            else
            {
                this.SetLeaderChar(GameUtil.EmptySimpeCharData());
            }
        }

        // The id joins the castle's object index and the user id with a dot, for example 7.name.
        string _userID = string.Format("{0}.{1}", _battleBasic._objectIndex, _battleBasic._userId);
        this.SetDefaultData(1, _battleBasic._ownerIndex, _userID, 0);

        int _deckCount = 18;

        for (int i = 0; i < _deckCount; i++)
        {
            BattleCharData _data = null;

            // No break follows a match, so when several entries name one cell, the last one wins.
            for (int j = 0, count = _simpletBattleDataList.Count; j < count; j++)
            {
                SimpleBattleData _simpleBattleData = _simpletBattleDataList[j];
                if (_simpleBattleData._position != i)
                    continue;

                _data = new BattleCharData(_simpleBattleData);
            }

            if (_data == null)
                _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Sets up one arena team with 18 empty cells. In observer mode, blue and red come from the
    /// observed match; otherwise the owner side uses local user data and the other side the matched
    /// enemy.
    /// </summary>
    public void SetArenaBattle()
    {
        this._battleCharDataList.Clear();

        if (BattlePlayManager.IsArenaTournamentObserverMode() == true)
        {
            if (this.GetTeam() == TeamType.TEAM_BLUE)
            {
                SetDefaultData(1, ArenaObserverManager.BlueUserInfo.OwnerIndex, ArenaObserverManager.BlueUserInfo.UserID, ArenaObserverManager.BlueUserInfo.Level);
                SetLeaderChar(GameUtil.CreateSimpleByLeaderInfo(ArenaObserverManager.BlueUserInfo.LeaderCode, ArenaObserverManager.BlueUserInfo.LeaderFrameCode, 0));
            }
            else
            {
                SetDefaultData(1, ArenaObserverManager.RedUserInfo.OwnerIndex, ArenaObserverManager.RedUserInfo.UserID, ArenaObserverManager.RedUserInfo.Level);
                SetLeaderChar(GameUtil.CreateSimpleByLeaderInfo(ArenaObserverManager.RedUserInfo.LeaderCode, ArenaObserverManager.RedUserInfo.LeaderFrameCode, 0));
            }
        }
        else
        {
            if (this.GetTeam() == ArenaManager.GetMatchOwnerTeam())
            {
                SetDefaultData(1, UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), UserDataManager.UserData.GetLevel());
                SetLeaderChar(GameUtil.GetOwnerLeaderSimpleData());
            }
            else
            {
                SetDefaultData(1, ArenaManager.GetMatchEnemyIndex(), ArenaManager.GetMatchEnemyID(), ArenaManager.GetMatchEnemyLevel());
                SetLeaderChar(GameUtil.CreateSimpleByLeaderInfo(ArenaManager.GetMatchEnemyLeaderCode(), ArenaManager.GetMatchEnemyLeaderFrame(), 0));
            }
        }

        int _deckCount = 18;

        for (int i = 0; i < _deckCount; i++)
        {
            // 빈 값
            BattleCharData _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        // The AI arena's enemy is the chosen AI's deck.
        if (BattlePlayManager.IsArenaAIMode() == true && this.GetTeam() != ArenaManager.GetMatchOwnerTeam())
        {
            // Each AI entry lands in its named cell and triggers its own rebuild, and the final
            // rebuild below runs once more.
            foreach (SimpleBattleData _aiData in ArenaManager.GetMatchAIDeckList())
                SetArenaAITurnDeck(_aiData);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Sets up one duel team with 18 empty cells. The owner side uses local user data and its
    /// leader, the enemy side the match's index and id with an empty leader and level 0.
    /// </summary>
    public void SetDuelBattle()
    {
        this._battleCharDataList.Clear();

        if (this.GetTeam() == DuelModeManager.GetMatchOwnerTeam())
        {
            SetDefaultData(1, UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), UserDataManager.UserData.GetLevel());
            SetLeaderChar(GameUtil.GetOwnerLeaderSimpleData());
        }
        else
        {
            SetDefaultData(1, DuelModeManager.GetMatchEnemyIndex(), DuelModeManager.GetMatchEnemyId(), 0);
            SetLeaderChar(GameUtil.EmptySimpeCharData());
        }

        int _deckCount = 18;

        for (int i = 0; i < _deckCount; i++)
        {
            // 빈 값
            BattleCharData _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Same layout as SetDuelBattle, using the new-star duel match data.
    /// </summary>
    public void SetNewStarDuelBattle()
    {
        this._battleCharDataList.Clear();

        if (this.GetTeam() == NewStarDuelManager.GetMatchOwnerTeam())
        {
            SetDefaultData(1, UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), UserDataManager.UserData.GetLevel());
            SetLeaderChar(GameUtil.GetOwnerLeaderSimpleData());
        }
        else
        {
            SetDefaultData(1, NewStarDuelManager.GetMatchEnemyIndex(), NewStarDuelManager.GetMatchEnemyId(), 0);
            SetLeaderChar(GameUtil.EmptySimpeCharData());
        }

        int _deckCount = 18;

        for (int i = 0; i < _deckCount; i++)
        {
            // 빈 값
            BattleCharData _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Sets up one side of a duel replay with 18 empty cells. Blue and red take their index and id
    /// from the history record, with level 1 and an empty leader.
    /// </summary>
    public void SetDuelHistoryBattle(DuelHistoryBasic _duelHistoryBasic)
    {
        this._battleCharDataList.Clear();

        if (this.GetTeam() == TeamType.TEAM_BLUE)
        {
            SetDefaultData(1, _duelHistoryBasic.GetBlueIndex(), _duelHistoryBasic.GetBlueID(), 1);
            SetLeaderChar(GameUtil.EmptySimpeCharData());
        }
        else
        {
            SetDefaultData(1, _duelHistoryBasic.GetRedIndex(), _duelHistoryBasic.GetRedID(), 1);
            SetLeaderChar(GameUtil.EmptySimpeCharData());
        }

        int _deckCount = 18;

        for (int i = 0; i < _deckCount; i++)
        {
            // 빈 값
            BattleCharData _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Same layout as SetDuelHistoryBattle, reading the new-star duel history record.
    /// </summary>
    public void SetNewStarDuelHistoryBattle(NewStarDuelHistoryBasic _historyBasic)
    {
        this._battleCharDataList.Clear();

        if (this.GetTeam() == TeamType.TEAM_BLUE)
        {
            SetDefaultData(1, _historyBasic.GetBlueIndex(), _historyBasic.GetBlueID(), 1);
            SetLeaderChar(GameUtil.EmptySimpeCharData());
        }
        else
        {
            SetDefaultData(1, _historyBasic.GetRedIndex(), _historyBasic.GetRedID(), 1);
            SetLeaderChar(GameUtil.EmptySimpeCharData());
        }

        int _deckCount = 18;

        for (int i = 0; i < _deckCount; i++)
        {
            // 빈 값
            BattleCharData _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Same layout as SetDuelHistoryBattle, reading the arena history record's properties.
    /// </summary>
    public void SetArenaHistoryBattle(ArenaBattleHistoryBasic _battleHistoryBasic)
    {
        this._battleCharDataList.Clear();

        if (this.GetTeam() == TeamType.TEAM_BLUE)
        {
            SetDefaultData(1, _battleHistoryBasic.BlueIndex, _battleHistoryBasic.BlueID, 1);
            SetLeaderChar(GameUtil.EmptySimpeCharData());
        }
        else
        {
            SetDefaultData(1, _battleHistoryBasic.RedIndex, _battleHistoryBasic.RedID, 1);
            SetLeaderChar(GameUtil.EmptySimpeCharData());
        }

        int _deckCount = 18;

        for (int i = 0; i < _deckCount; i++)
        {
            // 빈 값
            BattleCharData _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Builds a special-mode enemy deck of 18 cells. The title joins the tab name and stage name,
    /// and each character's level is the battle level plus its entry offset.
    /// </summary>
    public void SetSpecialModeBattle(SpecialModeBattleBasic _battleBasic)
    {
        this._battleCharDataList.Clear();
        this.SetLeaderChar(GameUtil.ConvertSimpleByCharCode(_battleBasic._enemyCode, 0, 0));

        short _battleLevel = (short)_battleBasic._battleLevel;
        string _stageName = _battleBasic._stageTabName + _battleBasic._stageName;

        this.SetDefaultData(2, 210000000, _stageName, 0);

        int _deckCount = 18;
        List<BattleDeckCharBasic> _battleDeckCharList = BattleDeckData.GetBattleDeckCharList(_battleBasic._enemyBattleIndex);

        for (int i = 0; i < _deckCount; i++)
        {
            BattleCharData _data = null;

            for (int j = 0; j < _battleDeckCharList.Count; j++)
            {
                if (_battleDeckCharList[j]._position != i)
                    continue;

                short _charLevel = (short)(_battleLevel + _battleDeckCharList[j]._level);

                _data = new BattleCharData(GameUtil.ConvertSimpleByCharCode(_battleDeckCharList[j]._code, _charLevel, _battleDeckCharList[j]._sequence));
                break;
            }

            if (_data == null)
                _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Sets only the leader and identity and leaves the slot list empty with no rebuild. Grid-index
    /// methods then fail their range checks, and GetDeckValue returns _serverDeckValue.
    /// </summary>
    public void SetDuelDeckByString(int _leaderCode, uint _userIndex, string _id)
    {
        this._battleCharDataList.Clear();
        this.SetLeaderChar(GameUtil.ConvertSimpleByCharCode(_leaderCode, 0, 0));
        this.SetDefaultData(1, _userIndex, _id, 0);
    }

    /// <summary>
    /// Builds the devil castle enemy deck from the manager's current mode data. If there is none,
    /// it returns before clearing anything. Entry levels are used directly, with no stage offset.
    /// </summary>
    public void SetDevilCastleModeBattle()
    {
        DevilCastleModeBasic _devilCastleModeBasic = BattlePlayManager.GetDevilCastleModeBasic();
        if (_devilCastleModeBasic == null)
            return;

        this._battleCharDataList.Clear();
        this.SetLeaderChar(GameUtil.ConvertSimpleByCharCode(_devilCastleModeBasic._enemyCode, 0, 0));

        this.SetDefaultData(2, 210000000, _devilCastleModeBasic.GetBattleStageName(), 0);

        int _deckCount = 18;
        List<BattleDeckCharBasic> _battleDeckCharList = BattleDeckData.GetBattleDeckCharList(_devilCastleModeBasic._enemyBattleIndex);

        for (int i = 0; i < _deckCount; i++)
        {
            BattleCharData _data = null;

            for (int j = 0; j < _battleDeckCharList.Count; j++)
            {
                if (_battleDeckCharList[j]._position != i)
                    continue;

                _data = new BattleCharData(GameUtil.ConvertSimpleByCharCode(_battleDeckCharList[j]._code, _battleDeckCharList[j]._level, _battleDeckCharList[j]._sequence));
                break;
            }

            if (_data == null)
                _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Builds a world boss deck of 18 cells where only cell 1 holds the boss, at level 1 and turn
    /// 1. The same boss code is also the leader.
    /// </summary>
    public void SetWorldBossModeBattle(WorldBossBasic _worldBossBasic)
    {
        this._battleCharDataList.Clear();
        this.SetLeaderChar(GameUtil.ConvertSimpleByCharCode(_worldBossBasic._bossCharCode, 0, 0));

        this.SetDefaultData(2, 210000000, _worldBossBasic._entranceTitleText, 0);

        int _deckCount = 18;
        
        for (int i = 0; i < _deckCount; i++)
        {
            BattleCharData _data = null;

            if (i == 1)
            {
                _data = new BattleCharData(GameUtil.ConvertSimpleByCharCode(_worldBossBasic._bossCharCode, 1, 1));
            }
            else
            {
                _data = new BattleCharData();
            }

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Builds a party raid enemy deck from the party's first wave list. A null party returns with
    /// no change, but the slots are cleared before the dungeon lookup that follows.
    /// </summary>
    public void SetPartyRaidModeBattleStart(PartyInvenBasic _partyInvenBasic)
    {
        if (_partyInvenBasic == null)
            return;

        this._battleCharDataList.Clear();

        PartyRaidBattleBasic _partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);
        if (_partyRaidBattleBasic == null)
            return;

        this.SetLeaderChar(GameUtil.ConvertSimpleByCharCode(_partyRaidBattleBasic._enemyCode, 0, 0));

        this.SetDefaultData(2, 210000000, _partyRaidBattleBasic._dungeonNameText, 0);

        int _deckCount = 18;
        List<BattleDeckCharBasic> _battleDeckCharList = _partyInvenBasic.GetBattleDeckCharList(0);

        for (int i = 0; i < _deckCount; i++)
        {
            BattleCharData _data = null;

            // No break follows a match, so the last entry naming a cell wins.
            for (int j = 0; j < _battleDeckCharList.Count; j++)
            {
                if (_battleDeckCharList[j]._position != i)
                    continue;

                _data = new BattleCharData(GameUtil.CreateSimpletByBattleDeckCharBasic(_battleDeckCharList[j]));
            }

            if (_data == null)
                _data = new BattleCharData();

            this._battleCharDataList.Add(_data);
            _data.SetTeam(this._teamType);
            _data.SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Reloads the first wave list into the existing slots. This needs the 18 slots built by
    /// SetPartyRaidModeBattleStart, since it indexes cells 0 to 17 directly. Cells with no entry
    /// keep their current character.
    /// </summary>
    public void SetPartyRaidModeBattleWave()
    {
        PartyInvenBasic _partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
        if (_partyInvenBasic == null)
            return;

        PartyRaidBattleBasic _partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);

        if (_partyRaidBattleBasic == null)
            return;

        int _deckCount = 18;
        List<BattleDeckCharBasic> _battleDeckCharList = _partyInvenBasic.GetBattleDeckCharList(0);

        for (int i = 0; i < _deckCount; i++)
        {
            for (int j = 0; j < _battleDeckCharList.Count; j++)
            {
                if (_battleDeckCharList[j]._position != i)
                    continue;

                this._battleCharDataList[i].SetBattleChar(GameUtil.CreateSimpletByBattleDeckCharBasic(_battleDeckCharList[j]));
                break;
            }

            this._battleCharDataList[i].SetTeam(this._teamType);
            this._battleCharDataList[i].SetGridIndex(_battleCharDataList.Count - 1);
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Rebuilds this deck from another one. Identity and leader are taken over, and every slot is
    /// re-created from the source's characters as new objects on this team.
    /// </summary>
    public void CopyData(BattlePlayData _battlePlyaData)
    {
        this.SetDefaultData(_battlePlyaData.GetDataType(), _battlePlyaData.GetUniqueIndex(), _battlePlyaData.GetID(), _battlePlyaData.GetLevel());
        this.SetLeaderChar(_battlePlyaData.GetLeaderChar());

        this._battleCharDataList.Clear();
        List<BattleCharData> _battleCharDataList = _battlePlyaData.GetBattleCharDataList();

        for (int i = 0, count = _battleCharDataList.Count; i < count; i++)
        {
            if (_battleCharDataList[i].GetChar() == null)
            {
                BattleCharData _data = new BattleCharData();
                this._battleCharDataList.Add(_data);
                _data.SetTeam(this._teamType);
                _data.SetGridIndex(this._battleCharDataList.Count - 1);
            }
            else
            {
                // The source character is turned into simple data and rebuilt, so runtime state
                // such as buffs set on the source slot object is not carried over.
                BattleCharData _data = new BattleCharData(GameUtil.ConvertSimpleByBattleCharData(_battleCharDataList[i]));

                this._battleCharDataList.Add(_data);
                _data.SetTeam(this._teamType);
                _data.SetGridIndex(this._battleCharDataList.Count - 1);
            }
        }

        this.SetNextDeckAbility();
    }

    /// <summary>
    /// Sums character values over occupied slots, optionally only the living ones. An empty slot
    /// list returns _serverDeckValue.
    /// </summary>
    public int GetDeckValue(bool _onlyLive)
    {
        if (_battleCharDataList.Count == 0)
            return this._serverDeckValue;

        int _value = 0;

        for (int i = 0; i < _battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].GetChar() == null)
                continue;

            if (_onlyLive == true && this._battleCharDataList[i].IsDie() == true)
                continue;

            _value += this._battleCharDataList[i].GetCharacterValue(false);
        }

        return _value;
    }

    /// <summary>
    /// Sums base costs of the player's own characters. Friend and escort slots are free and never
    /// count toward the cap.
    /// </summary>
    public int GetDeckCost()
    {
        if (_battleCharDataList.Count == 0)
            return 0;

        int _value = 0;

        for (int i = 0; i < _battleCharDataList.Count; i++)
        {
            if (this._battleCharDataList[i].IsBattleCharByFriend() == true || this._battleCharDataList[i].IsBattleCharByEscort() == true)
                continue;

            CharBasic _char = this._battleCharDataList[i].GetChar();
            if (_char == null)
                continue;

            _value += _char._cost;
        }

        return _value;
    }

    /// <summary>
    /// Counts inventory characters that could still be added under the remaining cost. Arena,
    /// non-owner decks and decks at the character limit give 0.
    /// </summary>
    public int GetDeckCostRemainCharCount()
    {
        if (BattlePlayManager.IsArena() == true)
            return 0;
        if (this.GetUniqueIndex() != UserDataManager.UserData.GetUserIndex())
            return 0;
        if (BattlePlayManager.IsMaxDeckCharCountLimit(false) == true)
            return 0;

        // With a cap of 60 and a deck cost of 52, only characters costing 8 or less are counted.
        int _remainCost = UserDataManager.UserData.GetMaxDeckCost() - GetDeckCost();
        if (_remainCost <= 0)
            return 0;

        int _count = 0;
        List<CharInvenBasic> _charInvenList = CharInvenManager.GetAllInvenList();

        // A character is skipped if it is already in the deck, shares a unique code with a deck
        // character, is reserved for territory defence during allocation, has a negative grow
        // type, or has a type the mode forbids.
        for (int i = _charInvenList.Count, j = 0; j < i; j++)
        {
            if (IsDeckAlreadyInvenIndex(_charInvenList[j].GetIndex()) == true)
                continue;
            if (IsDeckAlreadyCharCode(-1, _charInvenList[j].GetUniqueCode()) == true)
                continue;
            if (BattlePlayManager.IsTerritorialDefenceAllocate() == true && _charInvenList[j].IsTerritory() == true)
                continue;

            CharBasic _charBasic = _charInvenList[j].GetCharBasic();
            if (_charBasic == null)
                continue;
            if (_charBasic._growType < 0)
                continue;
            if (BattlePlayManager.IsUsableCharType(_charBasic._type) == false)
                continue;
            if (_charBasic._cost > _remainCost)
                continue;

            _count++;
        }

        return _count;
    }

    /// <summary>
    /// Runs only for the owner team. For the deck-setting modes listed below, the current slots are
    /// compared with that mode's saved deck; every other mode does nothing.
    /// </summary>
    private void DeckChange()
    {
        if (this._teamType != BattlePlayManager.GetOwnerTeam())
            return;

        switch ((BattleModeType)BattlePlayManager.GetBattleModeType())
        {
            case BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_RELOCATE:
                {
                    CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetTerritoryDeck(), this);
                }
                break;
            case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
                break;
            case BattleModeType.BATTLE_MODE_GUILDWAR_DECKSETTING:
                {
                    CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetGuildwarDeck(), this);
                }
                break;
            case BattleModeType.BATTLE_MODE_GUILDWAR_LOBBY:
                break;
            case BattleModeType.BATTLE_MODE_GUILDWARS:
                break;
            case BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_ALLOCATE:
                {
                    CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetCurrentModeDeck(), this);
                }
                break;
            case BattleModeType.BATTLE_MODE_DUEL_DECKSETTING:
                {
                    CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetDuelDeck(), this);
                }
                break;
            case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_DECKSETTING:
                {
                    CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetNewStarDuelDeck(), this);
                }
                break;
            default:
                break;
        }
    }
}
