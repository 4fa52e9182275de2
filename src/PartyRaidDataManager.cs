/*
 * Defines the data carried for party raid members and enemies, plus a set of party search filters
 * that persist per user in PlayerPrefs. PartySearchTerms reads its five filter values with
 * LoadPlayerPrefs and writes them back with SavePlayerPrefs. Both methods build each key from a
 * short prefix plus the current user index from UserDataManager.
 */
using UnityEngine;

public struct PartyRaidMemberInfo
{
	public uint _partyIndex;					// 파티의 유니크 인덱스.
	public uint _ownerIndex;					// 대표 유저의 유니크 인덱스.
	public string _memberName;					// 파티원(파티 대표[파티장])의 이름.
	public int _leaderCharCode;					// 파티원(파티 대표[파티장])의 캐릭터 코드.
	public int _leaderFrameCode;				// 파티원(파티 대표[파티장])의 프레임 코드.
	public int _leaderCostumeCode;				// 파티원(파티 대표[파티장])의 코스츔 코드.
	public int _damage;							// 파티원의 대미지.
	public int _totalDamage;					//토탈 대미지
	public int _slotNumber;						// 파티원의 슬롯 번호. 파티 쿠킹 정렬용.
	public bool _isPlay;						// 슬롯의 플레이 여부.
	public bool _isPartyLeader;					// 파티 리더인지의 여부.
	public bool _isDamageCutLine;				//대미지 미터기 컷라인 표시여부

    /// <summary>
    /// Arguments follow this order, not the field order: the two flags come before damage and slot,
    /// and total damage comes after slot.
    /// </summary>
    public PartyRaidMemberInfo(uint _partyIndex, uint _ownerIndex, string _memberName, int _leaderCharCode, int _leaderFrameCode, int _leaderCostumeCode, 
                                bool _isPlay, bool _isPartyLeader, int _damage, int _slotNumber, int _totalDamage, bool _isDamageCutLine)
	{
		this._partyIndex = _partyIndex;
		this._ownerIndex = _ownerIndex;
		this._memberName = _memberName;
		this._leaderCharCode = _leaderCharCode;
		this._leaderFrameCode = _leaderFrameCode;
		this._leaderCostumeCode = _leaderCostumeCode;
		this._isPlay = _isPlay;
		this._isPartyLeader = _isPartyLeader;
		this._damage = _damage;
		this._slotNumber = _slotNumber;
        this._totalDamage = _totalDamage;
        this._isDamageCutLine = _isDamageCutLine;
    }
}

/// <summary>
/// Holds only an enemy's position and health, set together by the constructor.
/// </summary>
public struct PartyRaidEnemyInfo{
	public int _position;
	public int _health;
	public PartyRaidEnemyInfo(int _position, int _health) {
		this._position = _position;
		this._health = _health;
	}
}

public class PartySearchTerms
{
    public int _dungeonArrayIndex;
    public int _maxMemberCount;
    public PartySortType _sortType;
    public PartyPrivateType _privateType;
    public PartyDungeonLevel _dungeonLevel;

    public PartySearchTerms()
    {
    }

    /// <summary>
    /// Each key is a prefix joined to the user index, e.g. _pst_di42 for user 42, so accounts on
    /// one device keep separate filters. Missing keys read as 0 and are cast to the enums.
    /// </summary>
    public void LoadPlayerPrefs()
    {
        uint uid = UserDataManager.UserData.GetUserIndex();
        _dungeonArrayIndex = PlayerPrefs.GetInt("_pst_di" + uid, 0);
        _maxMemberCount = PlayerPrefs.GetInt("_pst_mc" + uid, 0);
        _sortType = (PartySortType)PlayerPrefs.GetInt("_pst_st" + uid, 0);
        _privateType = (PartyPrivateType)PlayerPrefs.GetInt("_pst_pt" + uid, 0);
        _dungeonLevel = (PartyDungeonLevel)PlayerPrefs.GetInt("_pst_dl" + uid, 0);
    }

    /// <summary>
    /// The in-memory fields are updated here, so a later save is compared against the last saved
    /// values.
    /// </summary>
    public void SavePlayerPrefs(int _maxMemberCount, int _dungeonArrayIndex, PartySortType _sortType, PartyPrivateType _privateType, PartyDungeonLevel _dungeonLevel)
    {
        uint uid = UserDataManager.UserData.GetUserIndex();
        // A field is written only when the new value differs from the in-memory one. The
        // constructor leaves every field at 0, the same fallback LoadPlayerPrefs uses.
        if (this._maxMemberCount != _maxMemberCount)
        {
            PlayerPrefs.SetInt("_pst_mc" + uid, _maxMemberCount);
        }
        if (this._dungeonArrayIndex != _dungeonArrayIndex)
        {
            PlayerPrefs.SetInt("_pst_di" + uid, _dungeonArrayIndex);
        }
        if (this._sortType != _sortType)
        {
            PlayerPrefs.SetInt("_pst_st" + uid, (int)_sortType);
        }
        if (this._privateType != _privateType)
        {
            PlayerPrefs.SetInt("_pst_pt" + uid, (int)_privateType);
        }
        if (this._dungeonLevel != _dungeonLevel)
        {
            PlayerPrefs.SetInt("_pst_dl" + uid, (int)_dungeonLevel);
        }
        this._maxMemberCount = _maxMemberCount;
        this._dungeonArrayIndex = _dungeonArrayIndex;
        this._sortType = _sortType;
        this._privateType = _privateType;
        this._dungeonLevel = _dungeonLevel;
        // One Save call writes whichever keys changed, and it runs even when none did.
        PlayerPrefs.Save();
    }
}
