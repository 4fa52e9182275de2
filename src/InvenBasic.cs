/*
 * Holds one owned character's inventory record: its index, level, experience, skill level,
 * equipment slots, three soul items and a state byte, plus the table data looked up from its
 * codes. SetCode and SetCostumeCode resolve the CharBasic, SkillBasic and CostumeBasic that most
 * getters read. The skill data depends on the total skill level, which depends on the soul items,
 * so the soul items must be in place first. AddExpert and GrowthUP change level or code, then
 * notify the inventory, mission and issue-update code. SortInfoData separately carries a sort
 * type, direction, grow-pass flag and character-type filter.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Common base for inventory entries; its constructor leaves index and item type at their defaults,
/// so subclasses must fill both.
/// </summary>
public class InvenBasic 
{
    protected uint _index;
    protected InvenItemType _invenItemType;

    public InvenBasic()
    {
    }

    public uint GetIndex()
    {
        return _index;
    }
    
    public InvenItemType GetInvenItemType()
    {
        return _invenItemType;
    }
}

public class SortInfoData
{
    /// <summary>
    /// Sort types by name; each is a CharSortType number.
    /// </summary>
    public enum SortType
    {
        ST_GRADE = (int)CharSortType.CIST_STAR
    }

    /// <summary>
    /// Filter values handed where the character type filter goes; the level up and skill up material lists pass it, so it keeps every type (CharSortType.CHAR_TYPE_ALL).
    /// </summary>
    public static class SortSbuType
    {
        public const int SST_COLORGRADE = (int)CharSortType.CHAR_TYPE_ALL;
    }

    public SortInfoData(int _st, bool _isdescending, bool _isGrowCharPass, int _iFilterCharType) { _sortType = _st; _descending = _isdescending; _growCharPass = _isGrowCharPass; _filterCharType = _iFilterCharType; }

    public int GetSortType() { return _sortType; }
    public bool IsDescending() { return _descending; }
    public bool IsGrowCharPass() { return _growCharPass; }
    public int GetFilterCharType() { return _filterCharType; }

    int _sortType;
    bool _descending;
    bool _growCharPass;
    int _filterCharType = 5;    // IFT_FILTER_CHARTYPE_ALLSTYLE가 5로 정의
}

public class CharInvenBasic : InvenBasic
{
    /// <summary>
    /// Builds a record typed as a character with no table data resolved; the soul item list stays
    /// empty, so the soul item getters and setters, which index entries 0 to 2, need the full
    /// constructor.
    /// </summary>
    public CharInvenBasic()
    {
        _index = 0;
        _charLevel = 0;
        _charSkillLevel = 0;
        _charSlot1 = 0;
        _charSlot2 = 0;
        _charState = 0;
        _charExpert = 0;
        _charTerritory = 0;
        _soulItemList.Clear();

        _costumeBasic = null;
        _charBasic = null;
        _skillBasic = null;

        _invenItemType = InvenItemType.IIT_CHARACTER;
    }

    public CharInvenBasic(uint _i, int _c, short _l, int _sl, int _s1, int _s2, 
            int _cc, byte _s, int _ce, int _ct, 
            int _si1, int _si2, int _si3)
    {
        _index = _i;
        _charLevel = _l;
        _charSkillLevel = _sl;
        _charSlot1 = _s1;
        _charSlot2 = _s2;
        _charState = _s;
        _charExpert = _ce;
        _charTerritory = _ct;
        
        // The three soul items must be added before SetCode, because SetCode picks the skill by
        // GetTotalSkillLevel, which reads all three entries through IsMaxSoulItem.
        _soulItemList.Clear();
        _soulItemList.Add(new SoulItemExtendsData(_si1));
        _soulItemList.Add(new SoulItemExtendsData(_si2));
        _soulItemList.Add(new SoulItemExtendsData(_si3));

        SetCostumeCode(_cc);
        SetCode(_c);

        _invenItemType = InvenItemType.IIT_CHARACTER;
    }

    /// <summary>
    /// Favourite is four state values, one for each combination with the lock and new marks; every
    /// other state reads as not favourite.
    /// </summary>
    public bool IsFavorite()
    {
        if(_charState == INVENTORY_CHARSTATE.ICS_FAVORITE 
            || _charState == INVENTORY_CHARSTATE.ICS_FAVORITE_NEW
            || _charState == INVENTORY_CHARSTATE.ICS_LOCK_FAVORITE
            || _charState == INVENTORY_CHARSTATE.ICS_LOCK_FAVORITE_NEW)
            return true;
        else
            return false;
    }

    public int GetCode()
    { return _charCode; }

    void SetCode(int _c)
    { 
        _charCode = _c;
        // Integer division drops the last digit, e.g. code 12345 gives unique code 1234, so codes
        // differing only in that digit share a unique code.
        _uniqueCode = (int)(_charCode / 10); 
        _charBasic = CharInfoData.GetCharBasicByCode(_c);
        
        // On an unknown code the method logs and returns, leaving _charBasic null and _skillBasic
        // at its previous value.
        if(_charBasic == null)
        {
            GameUtil.Log("CharInvenBasic null CharBasic : " + _c);
            return;
        }

        // The skill code is chosen by total skill level, so the soul item bonus can select a
        // different skill entry.
        _skillBasic = SkillInfoData.GetSkillBasicByCode(_charBasic.GetSkillCode(GetTotalSkillLevel()));
    }

    public int GetUniqueCode()
    { return _uniqueCode; }
    
    public short GetLevel()
    { return _charLevel; }

    public void SetLevel(short _l)
    { _charLevel = _l; }

    public int GetSkillLevel()
    { return _charSkillLevel; }
    
    /// <summary>
    /// The bonus part is non-zero only when all three soul items are at max level.
    /// </summary>
    public int GetTotalSkillLevel()
    { return _charSkillLevel + GetAddSoulItemSkillLevel(); }

    public void SetSkillLevel(int _sl)
    { 
        _charSkillLevel = _sl;
        // Re-resolves the skill data because the skill code depends on the total skill level;
        // _charBasic must already be set.
        _skillBasic = SkillInfoData.GetSkillBasicByCode(_charBasic.GetSkillCode(GetTotalSkillLevel()));
        GameUtil.WebEventIssueCheck();
    }

    public int GetSlot1()
    { return _charSlot1; }

    public void SetSlot1(int _s1)
    { _charSlot1 = _s1; }

    public int GetSlot2()
    { return _charSlot2; }

    public void SetSlot2(int _s2)
    { _charSlot2 = _s2; }

    public int GetSlot1ExtendsCode()
    { return _charSlot1ExtendsCode; }

    public int GetSlot1ExtendsCount()
    { return _charSlot1ExtendsCount; }

    public int GetSlot2ExtendsCode()
    { return _charSlot2ExtendsCode; }

    public int GetSlot2ExtendsCount()
    { return _charSlot2ExtendsCount; }

    /// <summary>
    /// Sets the enchant of equipment slot 1 or 2.
    /// </summary>
    public void SetSlotExtends(int _slot, int _code, int _count)
    {
        // Any slot value other than 1 writes slot 2, e.g. 0 or 3 both go to slot 2.
        if(_slot == 1) { _charSlot1ExtendsCode = _code; _charSlot1ExtendsCount = _count; }
        else { _charSlot2ExtendsCode = _code; _charSlot2ExtendsCount = _count; }
    }

    /// <summary>
    /// These replace an existing entry by index, so the list must already hold three entries.
    /// </summary>
    public void SetSoulItem1(int _si) { _soulItemList[0] = new SoulItemExtendsData(_si); }
    public void SetSoulItem2(int _si) { _soulItemList[1] = new SoulItemExtendsData(_si); }
    public void SetSoulItem3(int _si) { _soulItemList[2] = new SoulItemExtendsData(_si); }

    public SoulItemExtendsData GetSoulItem1() { return _soulItemList[0]; }
    public SoulItemExtendsData GetSoulItem2() { return _soulItemList[1]; }
    public SoulItemExtendsData GetSoulItem3() { return _soulItemList[2]; }

    public byte GetState()
    { return _charState; }

    public void SetState(byte _s)
    {
        // The new mark is kept as an offset of ICS_NEW on top of a base state, which is why IsNew
        // tests a range and RemoveNew subtracts ICS_NEW.
        if(_s == INVENTORY_CHARSTATE.ICS_NEW)
        {
            if (_charState < INVENTORY_CHARSTATE.ICS_NEW)
                _charState += INVENTORY_CHARSTATE.ICS_NEW;
            else
                return;     // 이미 new인 상태에서 new 상태로 넣으려고 들어온 경우라면 new 플래그를 다시 뺄 필요가 없다.
        }
        else
        {
            // Any other value replaces the whole state, including any new offset.
            _charState = _s; 
        }
    }

    public void RemoveNew()
    { 
		// States below ICS_NEW carry no new offset, so there is nothing to subtract.
		if (_charState < INVENTORY_CHARSTATE.ICS_NEW)
			return;

        // The state with the offset removed goes through the manager instead of being written to
        // the field here.
        CharInvenManager.SetCharInvenState(this, (byte)(_charState - INVENTORY_CHARSTATE.ICS_NEW), false);
    }

    public bool IsLock()
    {
        // Lock is likewise four state values covering its favourite and new combinations.
        if(_charState == INVENTORY_CHARSTATE.ICS_LOCK 
            || _charState == INVENTORY_CHARSTATE.ICS_LOCK_NEW 
            || _charState == INVENTORY_CHARSTATE.ICS_LOCK_FAVORITE
            || _charState == INVENTORY_CHARSTATE.ICS_LOCK_FAVORITE_NEW)
            return true;
        else
            return false;
    }

    public bool IsNew()
    {
        // New states are the range from ICS_NEW up to ICS_LOCK_FAVORITE_NEW, the values the offset
        // produces.
        if (_charState >= INVENTORY_CHARSTATE.ICS_NEW && _charState <= INVENTORY_CHARSTATE.ICS_LOCK_FAVORITE_NEW)
            return true;
        else
            return false;
    }

    public bool IsTerritory()
    { return _charTerritory == 0 ? false : true; }

    public int GetTerritory()
    { return _charTerritory; }

    public void SetTerritory(int _ct)
    { _charTerritory = _ct; }

    public int GetCostumeCode()
    { return _charCostumeCode; }

    public void SetCostumeCode(int _code)
    {
        _charCostumeCode = _code;
        // Resolved on every change; the design getters prefer this costume data when it holds a
        // design.
        _costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_charCostumeCode);
    }

    public int GetExpert()
    { return _charExpert; }

    public void SetExpert(int _ce)
    { _charExpert = _ce; }

    /// <summary>
    /// Adds experience, then levels up while the pool covers the current level's requirement,
    /// carrying the remainder over. Say level 3, max 5, pool 0, add 250, needing 100 then 120:
    /// level 4 with 150 left, level 5 with 30 left, then the pool is cleared at max and two
    /// level-ups are counted.
    /// </summary>
    public void AddExpert(int _ce)
    {
        _charExpert += _ce;
        int levelupCount = 0;
        for (int ii = GetLevel(); ii < GetGrowthInfo()._maxLevel; ++ii)
        {
            // SetLevel updates _charLevel inside the loop, so each pass asks for the requirement
            // of the level just reached.
            int requireCurrentExpert = GetGrowthInfo().GetNextMaxExperience(_charLevel);

            if (_charExpert >= requireCurrentExpert)
            {
                if (ii < GetGrowthInfo()._maxLevel)
                {
                    SetLevel((short)(ii + 1));
                    _charExpert -= requireCurrentExpert;
                    ++levelupCount;
                    if (_charLevel >= GetGrowthInfo()._maxLevel)
                    {
                        // At max level leftover experience is discarded, and the max-level issue
                        // is raised only when the issue-update instance exists.
                        _charExpert = 0;
                        BattleRepeatManager.SetNewMaxLevel();

                        if(IssueUpdateProc.instance)
                            IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_MAX_LEVEL, IssueUpdateStateType.NONE, new IssueProcCharData(GetIndex(), GetStar(), GetUniqueCode())));
                    }
                }
            }
            else
            {
                // Stops at the first level the pool can't cover; the remainder stays as current
                // experience.
                break;
            }
        }

        // Collection, mission and event checks run once per call, with the mission credited by the
        // number of levels gained.
        if(levelupCount > 0)
        {
            CharInvenManager.CheckCollectionUpdate(_index, 0);
            MissionManager.CompleteMission(MISSION_TYPE.MT_COUNT_CHARLEVELUP, 0, levelupCount);
             GameUtil.WebEventIssueCheck();  // 레벨업/초월/스킬 레벨업/각성 시작하면서 이벤트 체크한다.
        }
    }
    /// <summary>
    /// Sums the requirement of each level from the current one up to max minus one, subtracts
    /// current experience and floors at 0. E.g. level 3, max 5, requirements 100 and 120, 30 held:
    /// 220 - 30 = 190.
    /// </summary>
    public int GetRemainMaxLevelExperience()
    {
        int remainMaxLevelExpert = 0;
        for (int ii = _charLevel; ii < GetGrowthInfo()._maxLevel; ++ii)
            remainMaxLevelExpert += CharInfoData.GetCharLevelupNextExpert(GetGrowthInfo()._charLevelupXmlIndex, ii);

        return Mathf.Max(0, remainMaxLevelExpert - GetExpert());
    }
    public CharBasic GetCharBasic()
    { return _charBasic; }
    
    public CharGrowthBasic GetGrowthInfo()
    { return _charBasic._growthInfo; }

    public SkillBasic GetSkillBasic()
    { return _skillBasic; }

    /// <summary>
    /// The costume's design wins when the costume and its design exist; otherwise the character's
    /// design at index 0 is used.
    /// </summary>
    public CharDesignBasic GetCharDesignBasic()
    { 
        if(_costumeBasic != null && _costumeBasic.GetCharDesignBasic() != null)
            return _costumeBasic.GetCharDesignBasic();

        return GetCharBasic().GetCharDesignBasic(0);
    }
    
    /// <summary>
    /// Same fallback as GetCharDesignBasic, falling back to the skill data's design at index 0.
    /// </summary>
    public SkillDesignBasic GetSkillDesignBasic()
    {
        if(_costumeBasic != null && _costumeBasic.GetSkillDesignBasic() != null)
            return _costumeBasic.GetSkillDesignBasic();

        return GetSkillBasic().GetSkillDesignBasic(0);
    }

    public int GetCharacterValue()
    {
        if(_charBasic == null)
            return 0;

        // Depends on level and total skill level, so a full set of max soul items raises it.
        return CharValueData.GetCharacterValue(_charBasic, GetLevel(), GetTotalSkillLevel());
    }

    public int GetCharacterCost()
    {
        if(_charBasic == null)
            return 0;

        return _charBasic._cost;
    }

    public void SetSortTotalScore(long _score)
    {
        _sortTotalScore = _score;
    }

    public long GetSortTotalScore()
    {
        return _sortTotalScore;
    }

	/// <summary>
	/// Acquisition order is taken from the inventory index.
	/// </summary>
	public uint GetSortAcquireScore()
	{
		return GetIndex();
	}

    public int GetStar()
    {
        if(_charBasic == null)
            return 0;
        
        return _charBasic._star;
    }

    public int GetCharType()
    {
        if(_charBasic == null)
            return 0;
        
        return _charBasic._type;
    }

    /// <summary>
    /// Needs _charBasic to be set; the max level comes from its growth info.
    /// </summary>
    public bool IsMaxLevel()
    { 
        if(GetLevel() >= _charBasic._growthInfo._maxLevel)
            return true;

        return false;
    }
    
    public bool IsMaxSkillLevel()
    {
        if(GetSkillLevel() >= _charBasic._growthInfo._skillGrowMaxLevel)
            return true;

        return false;
    }
    
    /// <summary>
    /// Switches this entry to a new character code; level and experience reset to 1 and 0 first
    /// unless the grow type is CGT_CHAR_GROWTHMATERIAL.
    /// </summary>
    public void GrowthUP(int _code)
    {
        if(_charBasic._growType != CHARACTER_GROWTYPE.CGT_CHAR_GROWTHMATERIAL)    // 육차는 레벨업하지 않는다.
        {
            SetLevel(1);
            SetExpert(0);
        }

        // Resolving the new code before the issue update makes GetStar and GetUniqueCode report
        // the new character.
        SetCode(_code);

        // Characters outside every deck get the new mark; deck characters keep their state.
        if(CharDeckManager.IsDeckCharCheckByInvenIndex(GetIndex()) == false)
            SetState(INVENTORY_CHARSTATE.ICS_NEW);

        // If this is the leader character, the user data is flagged that the leader changed.
        if(GetIndex() == UserDataManager.UserData.GetLeaderChar())
            UserDataManager.LeaderCharChange = true;

        IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_UPDATE, IssueUpdateStateType.NONE, new IssueProcCharData(_index, GetStar(), GetUniqueCode())));
      GameUtil.WebEventIssueCheck();  // 레벨업/초월/스킬 레벨업/각성 시작하면서 이벤트 체크한다.
    }
    
    /// <summary>
    /// Usable as experience material only when the growth data gives a non-zero material experience
    /// value.
    /// </summary>
    public bool IsStuffExpPossibleChar()
    {
        if(GetGrowthInfo() == null)
            return false;
        
        if(GetGrowthInfo()._stuffExpValue == 0)
            return false;
        
        return true;
    }

    // 심화초월 공식 _stuffExpValue * (1 + (레벨 - 1) * _compensationRate)
    public int GetStuffExpValue()
    {
        if(GetGrowthInfo() == null)
            return 0;
            
        // The cast truncates; e.g. value 100, level 5, rate 0.25 gives 100 * (1 + 4 * 0.25) = 200,
        // and level 1 gives the base value alone.
        return (int)(GetGrowthInfo()._stuffExpValue *  (1.0f + (GetLevel() - 1) * GetGrowthInfo()._compensationRate));
    }

    public int GetStuffGoldValue()
    {
        if(GetGrowthInfo() == null)
            return 0;
            
        return GetGrowthInfo()._stuffGoldValue;
    }
    
    public int GetSkillUpGoldValue()
    {
        if(GetGrowthInfo() == null)
            return 0;
            
        return GetGrowthInfo()._skillGrowGoldValue;
    }

    public bool IsFavoritePossibleChar()
    {
        if(GetCharBasic() == null)
            return false;
        
        // True for the grow types below CGT_NO_LEVELUP (those that don't level up): the inventory
        // refuses them the favourite mark.
        return GetCharBasic()._growType < CHARACTER_GROWTYPE.CGT_NO_LEVELUP;
    }

    /// <summary>
    /// Sellable only when the growth data gives a non-zero sale value.
    /// </summary>
    public bool IsSalePossibleChar()
    {
        if(GetGrowthInfo() == null)
            return false;
        
        if(GetGrowthInfo()._saleGoldValue == 0)
            return false;
        
        return true;
    }

    // 판매 공식 _saleGoldValue * (1 + (레벨 - 1) * _compensationRate) 
    public int GetSaleGoldValue()
    {
        if(GetGrowthInfo() == null)
            return 0;
            
        // E.g. value 50, level 3, rate 0.5 gives 50 * (1 + 2 * 0.5) = 100, truncated to int.
        return (int)(GetGrowthInfo()._saleGoldValue * (1.0f + (GetLevel() - 1) * GetGrowthInfo()._compensationRate));
    }
    
    /// <summary>
    /// True as soon as a slot is set, the skill level is above 0, any soul item has a code, or,
    /// with _checkCombiantion set, the character is a combination character; checks stop at the
    /// first hit.
    /// </summary>
    public bool IsIncludeWarningList(bool _checkCombiantion = false)
	{
        if(GetSlot1() != 0) return true;
        if(GetSlot2() != 0) return true;
        if(GetSkillLevel() != 0) return true;

        SoulItemExtendsData _soulItem1 = GetSoulItem1();
        if(_soulItem1.GetCode() != 0) return true;

        SoulItemExtendsData _soulItem2 = GetSoulItem2();
        if(_soulItem2.GetCode() != 0) return true;

        if(GetSoulItem3().GetCode() != 0) return true;

        if(_charBasic != null && _checkCombiantion && _charBasic.IsCombinationChar())
            return true;

        return false;
    }

    /// <summary>
    /// The bonus is all-or-nothing: with any soul item short of max it is 0.
    /// </summary>
    public int GetAddSoulItemSkillLevel()
    {
        if(IsMaxSoulItem())
            return SoulItemInfoData.GetAllMaxAddSkillLevel();

        return 0;
    }

    public bool IsMaxSoulItem()
    {
        // Each soul item needs a non-zero full code, table data and max level; one failing item
        // makes the whole result false.
        if(GetSoulItem1().GetFullCode() == 0 || GetSoulItem1().GetBasic() == null || GetSoulItem1().GetBasic().IsMaxLevel(GetSoulItem1().GetLevel()) == false)
            return false;

        if(GetSoulItem2().GetFullCode() == 0 || GetSoulItem2().GetBasic() == null || GetSoulItem2().GetBasic().IsMaxLevel(GetSoulItem2().GetLevel()) == false)
            return false;

        if(GetSoulItem3().GetFullCode() == 0 || GetSoulItem3().GetBasic() == null || GetSoulItem3().GetBasic().IsMaxLevel(GetSoulItem3().GetLevel()) == false)
            return false;
        
        return true;
    }

    /// <summary>
    /// These return the flags as last stored by the setters below; this class never recomputes
    /// them.
    /// </summary>
    public bool IsAbleAwake()
    {
        return _isAbleAwake;
    }
    
    public bool IsAbleEvolution()
    {
        return _isAbleEvolution;
    }
    
    public bool IsAbleSkillup()
    {
        return _isAbleSkillup;
    }

    public bool IsAbleSoulItem()
    {
        return _isAbleSoulItem;
    }

    public void SetAbleAwake(bool _is)
    {
        _isAbleAwake = _is;
    }
    
    public void SetAbleEvolution(bool _is)
    {
        _isAbleEvolution = _is;
    }
    
    public void SetAbleSkillup(bool _is)
    {
        _isAbleSkillup = _is;
    }
    
    public void SetAbleSoulItem(bool _is)
    {
        _isAbleSoulItem = _is;
    }

    //캐릭터 서버 코드
    int _uniqueCode;
    //캐릭터 코드
    int _charCode;
    // 캐릭터 레벨
    short _charLevel;
    // 캐릭터 스킬 레벨
    int _charSkillLevel;
    // 캐릭터 슬롯 1번 스킬 부장 번호
    int _charSlot1;
    // 캐릭터 슬롯 2번 스킬 부장 번호
    int _charSlot2;
    // Enchant code and remaining enchant count of each equipment slot
    int _charSlot1ExtendsCode;
    int _charSlot1ExtendsCount;
    int _charSlot2ExtendsCode;
    int _charSlot2ExtendsCount;
    // 캐릭터 상탯값
    byte _charState;
    // 경험치
    int _charExpert;
    // 영지조사의 뱃지 -> 어느 영지에서 돌고 있는가
    int _charTerritory;
    // 코스튬 코드 0이면 원본 코스튬 사용
    int _charCostumeCode;
    // 소울 스톤의뢰의 뱃지 -> 보조 아이템
    List<SoulItemExtendsData> _soulItemList = new List<SoulItemExtendsData>();
    
    // 해당 캐릭터의 Basic 데이터
    CharBasic _charBasic;
    // 해당 캐릭터의 액티브 스킬 Basic 데이터
    SkillBasic _skillBasic;
    // 현재 코스튬의 Basic 데이터
    CostumeBasic _costumeBasic;

    // 각성, 초월, 스킬업에 대한 정보는 매번 계산을 하고 있는데, 한번 계산해서 저장해두고 캐릭터 생성되어 있을때 갱신해주는게 더 나을걸로 보임
    // 해당 문제에 대한 체크는 채팅등의 상징적 이미지에 표시되는 캐릭터는 CPU소비를 감안하더라도 실시간성이 필요하기때문에
    // 그걸 체크하는 브랜치의 빈도를 낮추기 위해서 저장해두는 형태를 사용해둠.
    // 관련 메소드 CharInvenManager 내
    bool    _isAbleAwake;
    bool    _isAbleEvolution;
    bool    _isAbleSkillup;
    bool    _isAbleSoulItem;

    /// <summary>
    /// Score stored for sorting; this class only keeps what SetSortTotalScore gives it.
    /// </summary>
    long _sortTotalScore;
};
