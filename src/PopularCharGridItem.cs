/*
 * Fills one row of the popular-character ranking list and reacts to clicks on it. The list object
 * sets up a row through SendMessage calls in this order: SetOwnerObject, SetTabType, then SetData.
 * SetData reads the tab type, so that order matters. SetData pushes the rank text, character name,
 * icon and star sprite, one gauge per week, and the skill and buff icons to child objects, all by
 * message. The row keeps the PopularCharBasic and the level-0 skill buff list it last showed, so
 * OnClickInfo and OnSelectTrigger act on that data.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopularCharGridItem : MonoBehaviour
{
    // UnityEditor에서 값을 줌
    public GameObject       _objectRank             = null;
    public GameObject       _objectChange           = null;
    public GameObject       _objectCharName         = null;
    public GameObject       _objectCharIcon         = null;
    public GameObject       _objectCharStarIcon     = null;
    public GameObject[]     _objectGaugeArray       = null;
    public Transform[]      _transformSkillIcons    = null;

    /// <summary>
    /// Colour prefixes placed before the rank-change text; GetRankChangeText closes each one with
    /// "[-]".
    /// </summary>
    public string           _upColor                = null;
    public string           _newColor               = null;
    public string           _downColor              = null;
    public string           _equalColor             = null;

    /// <summary>
    /// Sprite name prefixes; SetChar appends the star count, so silver with 4 stars becomes
    /// "icon_star_silver4".
    /// </summary>
    private string          _iconStarSilver         = "icon_star_silver";
    private string          _iconStarGold           = "icon_star_gold";
    private string          _iconStarViolet         = "icon_star_violet";

    /// <summary>
    /// Slot 0 holds the skill range icon and slots 1 to 4 hold the buff icons; CreateSkillBuffIcon
    /// fills this array only while slot 0 is still empty.
    /// </summary>
    private GameObject[]    _objectSkillIcons       = new GameObject[5];
    private const int       MAX_SKILL_LEVEL         = 9;

    /// <summary>
    /// Read by SetGauge to choose gauge titles and which gauges to show; it stays at duel until
    /// SetTabType runs.
    /// </summary>
    private PopularCharTabType                          _tabType                = PopularCharTabType.PCTT_DUEL;
    private GameObject                                  _objectItemList         = null;
    private PopularCharBasic                            _popularCharBasic       = null;
    /// <summary>
    /// Level-0 skill and buff data from the last SetSkillIcon; OnSelectTrigger indexes its item
    /// list by icon slot.
    /// </summary>
    private CharSkillBuffExtendBasicList                _extendBasicList        = null;

    public void OnClickInfo()
    {
        // Forwards the shown record to the owner only while the owner is active in the hierarchy;
        // it does nothing before SetOwnerObject has run.
        if (null != _objectItemList && _objectItemList.activeInHierarchy == true)
        {
            _objectItemList.SendMessage("OnClickInfo", _popularCharBasic);
        }
    }

    private void SetTabType(int _type)
    {
        // The tab type arrives as an int over SendMessage and is cast back to the enum.
        _tabType = (PopularCharTabType)_type;
    }

    private void SetData(PopularCharBasic _basic)
    {
        // A null record leaves the row showing whatever it showed before.
        if (null == _basic)
        {
            return;
        }

        _popularCharBasic   = _basic;

        SetRank();
        SetChar();

        // Draws one gauge per week type, indexed by the enum value, from the current week up to
        // but not including PCWT_MAX.
        for (PopularCharWeekType cycle = PopularCharWeekType.PCWT_CURRENT; cycle < PopularCharWeekType.PCWT_MAX; ++cycle)
        {
            SetGauge(cycle);
        }

        // Icons are created before they are filled; creation happens only once per row, so a
        // reused row keeps its icon objects.
        CreateSkillBuffIcon();
        SetSkillIcon();
    }

    private void SetOwnerObject(GameObject _objectOwner)
    {
        _objectItemList = _objectOwner;
    }

    private void SetRank()
    {
        int 	_rank	= 0;
		string	_change	= string.Empty;

        // Under PCST_ALL the row shows the rank across all character types; every other sort type
        // shows the rank within the character's own type.
        switch (PopularCharManager.SortType)
        {
		case PopularCharSortType.PCST_ALL:
        {
			_rank	= _popularCharBasic._currentAllRank;
			_change = GetRankChangeText(_popularCharBasic._prevAllRank, _popularCharBasic._currentAllRank);
            break;
        }
        default:
        {
			_rank = _popularCharBasic._currentTypeRank;
			_change = GetRankChangeText(_popularCharBasic._prevTypeRank, _popularCharBasic._currentTypeRank);
			break;
        }
		}

		_objectRank.SendMessage("SetText", _rank.ToString());
		_objectChange.SendMessage("SetText", _change);
    }

    private string GetRankChangeText(int _prevRank, int _currentRank)
    {
        // Order of checks matters: a first-time character or an unchanged rank shows the equal
        // text even when the previous rank is 0, and only after that does a previous rank of 0
        // count as new.
        if (true == _popularCharBasic._isFirst || _prevRank == _currentRank)
        {
            return string.Format("{0}{1}[-]", _equalColor, LocalTextData.GetLocalText(2555));
        }
        else if (0 == _prevRank)
        {
            return string.Format("{0}{1}[-]", _newColor, LocalTextData.GetLocalText(2556));
        }
        else if (_prevRank > _currentRank)
        {
            // Rising means a smaller rank number; the "@" in the localized text becomes the gap,
            // so a previous rank of 7 and a current rank of 3 gives 4.
            return string.Format("{0}{1}[-]", _upColor, LocalTextData.GetLocalText(2553).Replace("@", (_prevRank - _currentRank).ToString()));
        }
        else if (_prevRank < _currentRank)
        {
            // Falling, for example from a previous rank of 2 to a current rank of 6, puts 4 in
            // place of "@".
            return string.Format("{0}{1}[-]", _downColor, LocalTextData.GetLocalText(2554).Replace("@", (_currentRank - _prevRank).ToString()));
        }
        else
        {
            return string.Empty;
        }
    }

    private void SetChar()
    {
        // Without a matching character, the name, icon and star are not updated.
        CharBasic _charBasic = GetLastCharBasicByUniqueCode(_popularCharBasic._charUniqueCode);
        if (null == _charBasic)
        {
            return;
        }

        _objectCharName.SendMessage("SetText", _charBasic._name);
        _objectCharIcon.SendMessage("ChangeSpriteByPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);

        string _iconStarName = string.Empty;
        // Grow type 3 picks violet, grow types 1 and 2 pick gold, and anything else picks silver;
        // for example grow type 2 with star 5 gives "icon_star_gold5".
        if (3 == _charBasic._growType)
        {
            _iconStarName = _iconStarViolet + _charBasic._star;
        }
        else if (2 == _charBasic._growType || 1 == _charBasic._growType)
        {
            _iconStarName = _iconStarGold + _charBasic._star;
        }
        else
        {
            _iconStarName = _iconStarSilver + _charBasic._star;
        }

        _objectCharStarIcon.SendMessage("ChangeSpriteByName", _iconStarName);
    }

    private CharBasic GetLastCharBasicByUniqueCode(int _charUniqueCode)
    {
        // Looks up by the shown record's unique code and takes the last entry of the list; an
        // empty list is logged and yields null, which both callers treat as nothing to show.
        List<CharBasic> _charBasicList = CharInfoData.GetCharBasicListByUnicode(_popularCharBasic._charUniqueCode);
        if (_charBasicList.Count > 0)
        {
            return _charBasicList[_charBasicList.Count - 1];
        }

        GameUtil.Log("GetCharBasicListByUnicode is Count = 0 Unicode " + _popularCharBasic._charUniqueCode);

        return null;
    }

    private void SetGauge(PopularCharWeekType _type)
    {
        // Week types outside the gauge range are ignored, which keeps the array index valid.
        if (_type < 0 || _type >= PopularCharWeekType.PCWT_MAX)
        {
            return;
        }

        int             _gaugeIndex         = (int)_type;
        int             _titleLocalTextId   = 0;

        // Duel tabs title all three week gauges, while world-boss tabs title only the current and
        // one-week-back gauges and hide the other one. Any other tab type falls through with title
        // id 0.
        switch (_tabType)
        {
        case PopularCharTabType.PCTT_DUEL:
        case PopularCharTabType.PCTT_NEWSTAR_DUEL:
            if (PopularCharWeekType.PCWT_CURRENT == _type)
            {
                _titleLocalTextId = 2557;
            }
            else if (PopularCharWeekType.PCWT_BEFORE_1WEEK == _type)
            {
                _titleLocalTextId = 2558;
            }
            else if (PopularCharWeekType.PCWT_BEFORE_2WEEK == _type)
            {
                _titleLocalTextId = 2559;
            }
            break;
        case PopularCharTabType.PCTT_WORLDBOSS_ATTACK:
        case PopularCharTabType.PCTT_WORLDBOSS_DEFENCE:
            if (PopularCharWeekType.PCWT_CURRENT == _type)
            {
                _titleLocalTextId = 2782;
            }
            else if (PopularCharWeekType.PCWT_BEFORE_1WEEK == _type)
            {
                _titleLocalTextId = 2783;
            }
            else
            {
                // GetCollectionRank gives world-boss tabs no total beyond one week back, so this
                // gauge is hidden and left unfilled.
                _objectGaugeArray[_gaugeIndex].SetActive(false);
                return;
            }            
            break;
        }

        _objectGaugeArray[_gaugeIndex].SetActive(true);
        
        // Title
        _objectGaugeArray[_gaugeIndex].SendMessage("SetTitle", GameUtil.ParseInt(_titleLocalTextId));

        // The gauge fill is this character's picks divided by the tab's collection total for that
        // week; for example, 30 picks out of 120 gives 0.25. A total of 0, or the -1 returned for
        // unmatched tabs, gives 0 instead of dividing.
        int    _rank  = PopularCharManager.GetCollectionRank(_tabType, _type);
        float  _value = _rank <= 0 ? 0.0f : ((float)_popularCharBasic._selectCount[_gaugeIndex] / (float)_rank);
        _objectGaugeArray[_gaugeIndex].SendMessage("SetData", _value);
    }

    private void CreateSkillBuffIcon()
    {
        // Slot 0 doubles as the "already created" flag, so icons are built once and later SetData
        // calls only refill them.
        if(null == _objectSkillIcons[0])
        {
            Transform _transform = null;

            // Each icon is parented under its matching anchor in _transformSkillIcons, which
            // therefore needs five entries. Its local scale and position are reset after parenting
            // so it sits at the anchor.
            _objectSkillIcons[0] = Instantiate(Resources.Load("Prefabs/Icon/CharSkillRangeIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            _transform = _objectSkillIcons[0].transform;
            _transform.parent = _transformSkillIcons[0];
            _transform.localScale = Vector3.one;
            _transform.localPosition = Vector3.zero;
            _objectSkillIcons[0].SetActive(false);

            for (int i = 1; i < 5; i++)
            {
                _objectSkillIcons[i] = Instantiate(Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
                // Buff icons get this row as event target and their slot number as unique index,
                // the same number OnSelectTrigger uses to index the buff list.
                _objectSkillIcons[i].SendMessage("SetEventTrigger", this.gameObject);
                _objectSkillIcons[i].SendMessage("SetUniqueIndex", (uint)i);
                _transform = _objectSkillIcons[i].transform;
                _transform.parent = _transformSkillIcons[i];
                _transform.localScale = Vector3.one;
                _transform.localPosition = Vector3.zero;
                _objectSkillIcons[i].SetActive(false);
            }
        }
    }

    private void SetSkillIcon()
    {
        CharBasic _charBasic = GetLastCharBasicByUniqueCode(_popularCharBasic._charUniqueCode);
        if (null == _charBasic)
        {
            return;
        }

        CharSkillBuffInfoBasic _skillInfo = SkillInfoData.GetCharSkillBuffInfoBasic(_charBasic);
        if (null == _skillInfo)
        {
            return;
        }

        // Kept for OnSelectTrigger; the loop below reads _itemList entries 1 to 4, so the list
        // needs at least five items.
        _extendBasicList = _skillInfo.GetSkillLevelInfo(0);

        for (int i = 0; i < 5; i++)
        {
            // Slot 0 always shows the skill itself; slots 1 to 4 show buffs.
            if (0 == i)
            {
                _objectSkillIcons[i].SetActive(true);
                _objectSkillIcons[i].SendMessage("SetSkillBasic", _extendBasicList._skillBasic);
                _objectSkillIcons[i].SendMessage("SetSkillPositionType", SkillTooltipShowPositionType.STSPT_CHAR_CARD_ABILLTY);
            }
            else
            {
                _objectSkillIcons[i].SetActive(true);
                if (null != _extendBasicList._itemList[i]._buffBasic)
                {
                    _objectSkillIcons[i].SetActive(true);
                    _objectSkillIcons[i].SendMessage("SetBuffBasic", _extendBasicList._itemList[i]._buffBasic);
                    _objectSkillIcons[i].SendMessage("OnColliderEnabled", true);

                    // Only two cases get a lock caption: NONE at slot 4 for characters whose grow
                    // type is not 3, and LOCK. The upgrade and new types show the buff as it is.
                    switch ((CharSkillBuffUpgradeDataType)_extendBasicList._itemList[i]._charSkillBuffUpgradeDataType)
                    {
                    case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
                        if (4 == i)
                        {
                            if (3 != _charBasic._growType)
                            {
                                _objectSkillIcons[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
                            }
                        }
                        break;
                    case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
                    case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
                    case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
                        break;
                    case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:
                        if(4 == i)
                        {
                            _objectSkillIcons[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
                        }
                        else
                        {
                            // Locked buffs below slot 4 show their unlock level; for example,
                            // unlock level 3 gives "+3" followed by localized text 1750.
                            _objectSkillIcons[i].SendMessage("SetLockText", string.Format("+{0} {1}", _extendBasicList._itemList[i]._unLockLevel, LocalTextData.GetLocalText(1750)));
                        }
                        break;
                    }
                }
                else
                {
                    // With no buff, slot 4 is hidden, while slots 1 to 3 show an empty icon with
                    // its collider disabled.
                    if (4 == i)
                    {
                        _objectSkillIcons[i].SetActive(false);
                    }
                    else
                    {
                        _objectSkillIcons[i].SendMessage("SetEmptySkillBuffIcon");
                        _objectSkillIcons[i].SendMessage("OnColliderEnabled", false);
                    }
                }
            }
        }
    }

    private void OnSelectTrigger(uint _index)
    {
        // Ignores selections made before any skill data was shown, selections of slot 0 (the
        // skill, not a buff), indices past the item list, and slots without a buff.
        if (null == _extendBasicList)
        {
            return;
        }

        if (0 == _index)
        {
            return;
        }

        if (_extendBasicList._itemList.Count > _index)
        {
            if (null == _extendBasicList._itemList[(int)_index]._buffBasic)
            {
                return;
            }

            // The tooltip is set only when a FindObjectManager instance exists.
            if (null != FindObjectManager.instance)
            {
                FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_extendBasicList._itemList[(int)_index]._buffBasic));
            }
        }
    }
}
