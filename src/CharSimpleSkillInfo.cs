/*
 * Shows a character's skill card: name, total skill level, cooldown, target text, one range icon
 * and four buff icons. CreateIcon builds the five icons once. SetSkillByBattleCharData fills the
 * labels, then SetSkillBuffIcon loads the upgrade list for the skill level into _extendBasicList
 * and sets up each icon from it. OnSelectTrigger reads that same list to open the range or buff
 * tooltip, so clicks before any data is set are ignored. _objectSort is told to sort after every
 * fill.
 */
using UnityEngine;

public class CharSimpleSkillInfo : MonoBehaviour
{
    /// <summary>
    /// Needs at least five entries: entry 0 places the range icon and entries 1 to 4 place the buff
    /// icons.
    /// </summary>
    public Vector3[] _iconPos = new Vector3[5];        // 위치
    public Vector3 _iconScale = new Vector3(0.7f, 0.7f, 1.0f);      // 기존 스킬 사이즈에 대한 배율
    public UILabel _labelSkillName;                 // 스킬 이름
    public UILabel _labelSkillLevel;                // 스킬 레벨
    public UILabel _labelSkillTarget;               // 스킬 타겟 설명
    public UILabel _labelSkillCool;                 // 스킬 쿨타임
    public Color _attackTypeColorTop;               // 공격타입 상위색
    public Color _attackTypeColorBottom;            // 공격타입 하위색
    public Color _buffTypeColorTop;                 // 유틸타입 상위색
    public Color _buffTypeColorBottom;              // 유틸타입 하위색
    public GameObject _objectSort;

    BattleCharData _battleCharData;                 // 스킬정보 받아오기
    /// <summary>
    /// Slot 0 holds the range icon and slots 1 to 4 the buff icons. A non-null slot 0 marks the
    /// array as already built.
    /// </summary>
    GameObject[] _objectSkillBuffIcon = new GameObject[5];
    CharSkillBuffExtendBasicList _extendBasicList;        // 향상 정보

    void CreateIcon()
    {
        // This guard makes repeated fills reuse the same five icons instead of creating more.
        if (_objectSkillBuffIcon[0] != null)
            return;

        Transform objTra = null;
        _objectSkillBuffIcon[0] = Instantiate(Resources.Load("Prefabs/Icon/CharSkillRangeIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
        objTra = _objectSkillBuffIcon[0].transform;
        objTra.parent = transform;
        objTra.localScale = _iconScale;
        objTra.localPosition = _iconPos[0];
        _objectSkillBuffIcon[0].SetActive(false);

        for (int i = 1; i < 5; ++i)
        {
            _objectSkillBuffIcon[i] = Instantiate(Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

            // Each buff icon gets this object as its event target and its slot number as an
            // unsigned index.
            _objectSkillBuffIcon[i].SendMessage("SetEventTrigger", gameObject);
            _objectSkillBuffIcon[i].SendMessage("SetUniqueIndex", (uint)i);

            objTra = _objectSkillBuffIcon[i].transform;
            objTra.parent = transform;
            objTra.localScale = _iconScale;
            objTra.localPosition = _iconPos[i];
            _objectSkillBuffIcon[i].SetActive(false);
        }
    }

    void SetSkillByBattleCharData(BattleCharData _charData)
    {
        // Builds the icons on first use, so SetSkillBuffIcon can rely on all five existing.
        CreateIcon();

        _battleCharData = _charData;
        SkillBasic _skillBasic = _battleCharData.GetSkill();
        if (_skillBasic == null)
        {
            GameUtil.Log("CharSimpleSkillInfo is SkillBasic null " + _charData.GetChar()._name);
        }
        else
        {
            _labelSkillName.text = _skillBasic._name;
            _labelSkillLevel.text = "+" + _battleCharData.GetTotalSkillLevel().ToString();
            // The shown cooldown is the stored count plus one, so a _coolTimeCount of 2 shows "3"
            // followed by local text 317.
            _labelSkillCool.text = (_skillBasic._coolTimeCount + 1).ToString() + LocalTextData.GetLocalText(317);
            SetText(_skillBasic);
            SetSkillBuffIcon(_battleCharData.GetChar(), _battleCharData.GetTotalSkillLevel());
        }
        // Sent whether or not the skill was found. With no skill, the labels and icons keep their
        // previous content.
        _objectSort.SendMessage("Sort");
    }
    
    void SetText(SkillBasic _skillBasic)
    {
        // Attack, debuff and heal skills use the attack gradient; every other skill type uses the
        // buff gradient.
        if (_skillBasic._type == (byte)SkillType.ST_ATTACK ||
           _skillBasic._type == (byte)SkillType.ST_DEBUFF ||
           _skillBasic._type == (byte)SkillType.ST_HEAL)
        {
            _labelSkillTarget.gradientTop = _attackTypeColorTop;
            _labelSkillTarget.gradientBottom = _attackTypeColorBottom;
        }
        else
        {
            _labelSkillTarget.gradientTop = _buffTypeColorTop;
            _labelSkillTarget.gradientBottom = _buffTypeColorBottom;
        }
        _labelSkillTarget.text = SkillInfoData.GetSkillTargetSearchTypeLocalText(_skillBasic._searchType);
    }

    void SetSkillBuffIcon(CharBasic _charBasic, int _skillLevel)
    {
        CharSkillBuffInfoBasic _skillInfo = SkillInfoData.GetCharSkillBuffInfoBasic(_battleCharData.GetChar());
        // Picks the upgrade list for the total skill level. Its _itemList is read at slots 1 to 4,
        // so it needs at least five entries.
        _extendBasicList = _skillInfo.GetSkillLevelInfo(_battleCharData.GetTotalSkillLevel());

        for (int i = 0; i < 5; ++i)
        {
            if (i == 0)
            {
                _objectSkillBuffIcon[i].SetActive(true);
                // SkillBasic Setting.
                _objectSkillBuffIcon[i].SendMessage("SetSkillBasic", _extendBasicList._skillBasic);
            }
            else
            {
                _objectSkillBuffIcon[i].SetActive(true);
                // A slot with buff data gets that data and a clickable collider; its lock text
                // then depends on the upgrade state.
                if (_extendBasicList._itemList[i]._buffBasic != null)
                {
                    // BuffExtend Setting.
                    _objectSkillBuffIcon[i].SendMessage("SetBuffBasic", _extendBasicList._itemList[i]._buffBasic);
                    _objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", true);

                    // StatusLock 셋팅
                    switch ((CharSkillBuffUpgradeDataType)_extendBasicList._itemList[i]._charSkillBuffUpgradeDataType)
                    {
                        case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
                            // With no upgrade state, the CSBI_5 slot still shows lock text 2223
                            // unless the character's grow type is combat mastery.
                            if (i == (int)CharSkillBuffIndex.CSBI_5 && _battleCharData.GetChar()._growType != (byte)CharGroupType.CGT_COMBAT_MASTERY)
                            {
                                // 경험치 배율은 전투의 숙련
                                _objectSkillBuffIcon[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
                            }
                            break;

                        case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
                        case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
                        case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
                            break;

                        // A locked slot at CSBI_5 shows text 2223. Any other locked slot shows its
                        // unlock level, so an _unLockLevel of 3 gives "+3 " followed by local text
                        // 1750.
                        case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:
                            if (i == (int)CharSkillBuffIndex.CSBI_5)
                            {
                                // 경험치 배율은 전투의 숙련
                                _objectSkillBuffIcon[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
                            }
                            else
                            {
                                // 향상 수치
                                _objectSkillBuffIcon[i].SendMessage("SetLockText", string.Format("+{0} {1}", _extendBasicList._itemList[i]._unLockLevel, LocalTextData.GetLocalText(1750)));
                            }
                            break;
                    }

                }
                else
                {
                    // Without buff data the CSBI_5 slot is hidden. The other slots show an empty
                    // icon with the collider off, so they take no clicks.
                    if (i == (int)CharSkillBuffIndex.CSBI_5)
                    {
                        _objectSkillBuffIcon[i].SetActive(false);
                    }
                    else
                    {
                        // EmptyBuffTable Setting.
                        _objectSkillBuffIcon[i].SendMessage("SetEmptySkillBuffIcon");
                        _objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", false);
                    }
                }
            }
        }
    }

    // 아이콘 클릭
    void OnSelectTrigger(uint _index)
    {
        // Nothing can be shown until SetSkillBuffIcon has loaded the upgrade list.
        if (_extendBasicList == null)
            return;

        if (_index == (uint)CharSkillBuffIndex.CSBI_0)
        {
            // Tooltips open only when FindObjectManager has an instance.
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetRangeTooltip(new SkillRangeTooltipData(_extendBasicList._skillBasic, SkillTooltipShowPositionType.STSPT_CHAR_CARD_ABILLTY));
            }
        }
        else
        {
            // 버프 클릭
            if (_extendBasicList._itemList.Count <= _index)
                return;

            // Indexes past the list end and entries without buff data return without opening a
            // tooltip.
            if (_extendBasicList._itemList[(int)_index]._buffBasic == null)
                return;

            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_extendBasicList._itemList[(int)_index]._buffBasic));
            }
        }
    }
 }
