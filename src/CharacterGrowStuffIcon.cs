/*
 * Drives one material or result slot in the growth screens: an instantiated character icon plus
 * optional overlays for empty, focus, experience, caution, info and revert. Each setter fills the
 * slot from a different source: an inventory index, an entry's next evolution, a combination
 * record, a bare character code, or an inventory object. A zero index or code puts the slot into
 * its empty state. The fields _charInvenBasic and _charBasic record what is shown, and ShowExp,
 * SetIncludeWarning, OnClickInfo and OnClickGetPlace act on them, so those calls only make sense
 * after a setter. Clicks go to the event-trigger object, which must be set beforehand.
 */
using System;
using UnityEngine;

public class CharacterGrowStuffIcon : MonoBehaviour
{
    //===================================================================
    // Defines
    //===================================================================
    public Vector3 _charIconScale = Vector3.one;                // 캐릭터 아이콘 스케일
    /// <summary>
    /// This is the message name used by OnSelectTrigger and OnCombinationUnSelectTarget. Each slot
    /// can override it in the Inspector to report to a different handler.
    /// </summary>
    public string _stringEventMsg = "OnUnSelectStuff";          // ESB 시스템에 주게되는 이벤트 메세지 
    public GameObject _objectNull;
    public GameObject _objectFocus;
    public GameObject _objectExp;
    public GameObject _objectCaution;
    public GameObject _objectInfo;
    public GameObject _objectRevert;
    public Color _expColorTop;
    public Color _expColorBot;


    //===================================================================
    // Local
    //===================================================================
    GameObject _objectCharIcon;                                 // 캐릭터 아이콘 오브젝트 
    GameObject _objectEventTrigger;                             // ESB 시스템 오브젝트
    CharInvenBasic _charInvenBasic;                             // 룬인벤 진화 대상
    CharBasic _charBasic;                                       // 룬 기본 정보

    void Awake()
    {
        _objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject))
            as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

        Transform _trans = _objectCharIcon.transform;
        _trans.parent = this.transform;
        // _charIconScale is the Inspector value, already applied by the time Awake runs, so each
        // slot can size its icon differently.
        _trans.localScale = _charIconScale;
        _trans.localPosition = new Vector3(0, 0, 0);

        // The icon is given this object as its trigger, so its events come back to this slot
        // rather than straight to the screen.
        _objectCharIcon.SendMessage("SetEventTrigger", gameObject);

        _objectCharIcon.SetActive(false);
        // _objectFocus has no null check here or in the setters, so it must be assigned on every
        // slot.
        _objectFocus.SetActive(false);
    }

    void OnDestroy()
    {
        // Coroutines are stopped on destroy, disable and enable alike, so a re-enabled slot never
        // carries a coroutine over from before.
        StopAllCoroutines();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// ESB 이벤트 메세지를 주는 대상을 설정 시킨다.
    /// </summary>
    /// <param name="_object">대상이 되는 게임 오브젝트</param>
    private void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    // 포커싱 이미지 설정 
    private void SetFocus(bool _active)
    {
        _objectFocus.SetActive(_active);
    }

    /// <summary>
    /// 대상 캐릭터 인벤토리 인덱스를 설정 시킨다.
    /// </summary>
    /// <param name="_index">대상 인덱스</param>
    private void SetInvenIndex(uint _index)
    {
        // Index 0 means an empty slot. The data is cleared so the click handlers send nothing, the
        // placeholder is shown, and the focus is left as it was.
        if (_index == 0)
        {
            _charInvenBasic = null;
            _charBasic = null;

            _objectNull.SetActive(true);

            SetCautionActive(false);
            SetInfoActive(false);

            if (_objectCharIcon) _objectCharIcon.SetActive(false);
            if (_objectExp) _objectExp.SetActive(false);
        }
        else
        {
            _objectNull.SetActive(false);
            _objectFocus.SetActive(false);

            SetCautionActive(false);

            if (_objectCharIcon) _objectCharIcon.SetActive(true);
            if (_objectExp) _objectExp.SetActive(false);
                 
            // When the lookup fails, _charInvenBasic becomes null but _charBasic keeps its earlier
            // value. The icon also stays visible with its old content.
            _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);

            if (_charInvenBasic == null)
                GameUtil.Log("CharacterGrowSutffIcon - SetInvenIndex Inven = null");
            else
                CreateButton();
        }
    }

    private void CreateButton()
    {
        if (_charInvenBasic != null)
        {
            _charBasic = _charInvenBasic.GetCharBasic();

            if (_charBasic == null)
            {
                _charInvenBasic = null;
                _charBasic = null;

                GameUtil.Log("CharacterGrowSutffIcon - CreateButton Char 1 = null");
            }
            else
            {
                if (_objectCharIcon)
                {
                    // Info is shown only once the character data is found and the icon exists.
                    SetInfoActive(true);
                    _objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
                    _objectCharIcon.SendMessage("SetStar", _charBasic);
                    _objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
                    _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
                    // The level is shown against the character's maximum, for example 12 of 50.
                    _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), _charBasic._growthInfo._maxLevel));
                    _objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
                    _objectCharIcon.SendMessage("SetRune", _charInvenBasic);
                }
            }
        }
    }

    /// <summary>
    /// 단순 진화를 위한 결과 룬 인벤토리 인덱스를 설정 시킨다.
    /// </summary>
    /// <param name="_index">대상 인덱스</param>
    private void SetNextEvolutionIndex(uint _index)
    {
        if (_index == 0)
        {
            _charInvenBasic = null;
            _charBasic = null;

            _objectNull.SetActive(true);

            SetCautionActive(false);
            SetInfoActive(false);

            if (_objectExp) _objectExp.SetActive(false);

            if (_objectCharIcon) _objectCharIcon.SetActive(false);

        }
        else
        {
            // The inventory field is cleared so OnClickInfo falls back to the evolved character's
            // code instead of the source entry.
            _charInvenBasic = null;
            CharInvenBasic _invenBasic = CharInvenManager.GetCharInvenByIndex(_index);

            _objectNull.SetActive(false);
            _objectFocus.SetActive(false);

            SetCautionActive(false);

            if (_objectExp) _objectExp.SetActive(false);

            // Info is turned on before the lookup, so it shows even when the evolved character
            // cannot be found.
            SetInfoActive(true);

            _charBasic = null;
            if(_invenBasic != null)
                _charBasic = CharInfoData.GetCharBasicByCode(_invenBasic.GetCharBasic()._nextCharCode );

            // If the lookup fails, _charBasic stays null and the icon is left as it
            // was.
            if (_charBasic != null
                && _objectCharIcon)
            {
                _objectCharIcon.SetActive(true);

                _objectCharIcon.SendMessage("SetUniqueIndex", _index);
                _objectCharIcon.SendMessage("SetStar", _charBasic);
                // The preview always shows level 1 of the evolved character's maximum, for example
                // 1 of 60.
                _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(1, _charBasic._growthInfo._maxLevel));
                // Unlike the other fields, the image comes from the source entry's design, while
                // star, type and level come from the evolved character.
                _objectCharIcon.SendMessage("SetCharPath", _invenBasic.GetCharDesignBasic()._uiIconImageName);
                _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
                _objectCharIcon.SendMessage("SetPointEff", _charBasic._star);
                _objectCharIcon.SendMessage("SetSkillLevel", _invenBasic.GetTotalSkillLevel());
                _objectCharIcon.SendMessage("SetRune", _invenBasic);
            }
        }
    }

    /// <summary>
    /// 메인 재료(홀로그램) 합성을 위한 합성 대상 기본 정보 인덱스를 설정 시킨다.
    /// </summary>
    /// <param name="_index">대상 인덱스</param>
    private void SetMainCombinationByIndex(uint _index)
    {
        // This setter never touches _charInvenBasic, so OnClickInfo still reports any inventory
        // entry set by an earlier call.
        if (_index == 0)
        {
            _charBasic = null;

            _objectNull.SetActive(true);

            SetCautionActive(false);
            SetInfoActive(false);

            if (_objectCharIcon) _objectCharIcon.SetActive(false);

            if (_objectExp) _objectExp.SetActive(false);
            if (_objectRevert) _objectRevert.SetActive(false);
        }
        else
        {
            _charBasic = null;

            _objectNull.SetActive(false);
            _objectFocus.SetActive(false);

            SetCautionActive(false);
            // The revert button appears for any nonzero index. It is hidden again by index 0 or by
            // OnCombinationUnSelectTarget.
            if (_objectRevert) _objectRevert.SetActive(true);

            if (_objectExp) _objectExp.SetActive(false);

            // Here the index is a combination record, and the same index goes to the icon as its
            // unique index. The shown character is the record's result.
            CombinationBasic _comBasic = CharCombinationData.GetCombinationBasicByIndex(_index);

            if (_comBasic != null)
            {
                SetInfoActive(true);
                _charBasic = CharInfoData.GetCharBasicByCode(_comBasic._resultCharCode);

                if (_charBasic != null
                    && _objectCharIcon)
                {
                    _objectCharIcon.SetActive(true);

                    _objectCharIcon.SendMessage("SetUniqueIndex", _index);
                    _objectCharIcon.SendMessage("SetStar", _charBasic);
                    _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(1, _charBasic._growthInfo._maxLevel));
                    _objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
                    _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
                }
            }
        }
    }

    /// <summary>
    /// 서브 재료(가이스트 등등의 소멸 재료)를 합성을 위해 설정 시킨다.
    /// </summary>
    /// <param name="_code">대상 기본 정보 코드(코드 이므로 실제 인벤토리 존재 하지 않음)</param>
    private void SetStuffCombinationByCode(int _code)
    {
        if (_code == 0)
        {
            _charInvenBasic = null;
            _charBasic = null;

            _objectNull.SetActive(true);

            SetCautionActive(false);
            SetInfoActive(false);

            if (_objectCharIcon) _objectCharIcon.SetActive(false);

            if (_objectExp) _objectExp.SetActive(false);
        }
        else
        {
            _charInvenBasic = null;

            _objectNull.SetActive(false);
            _objectFocus.SetActive(false);

            SetCautionActive(false);
            SetInfoActive(true);

            if (_objectExp) _objectExp.SetActive(false);

            _charBasic = CharInfoData.GetCharBasicByCode(_code);

            uint _uniqueIndex = 0;          // 시리얼 아이디가 없으므로 0으로 설정 시킨다.

            if (_charBasic != null
                && _objectCharIcon)
            {
                _objectCharIcon.SetActive(true);

                _objectCharIcon.SendMessage("SetUniqueIndex", _uniqueIndex);
                _objectCharIcon.SendMessage("SetStar", _charBasic);
                // A code-only material has no level of its own, so it is displayed at its maximum,
                // for example 40 of 40.
                _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charBasic._growthInfo._maxLevel, _charBasic._growthInfo._maxLevel));
                _objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
                _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
                // Code-based materials send true here while inventory-based ones send false, which
                // keeps the icon's disabled state apart for the two kinds.
                _objectCharIcon.SendMessage("SetDisable", true);
            }
        }
    }

    /// <summary>
    /// 서브 재료(가이스트 등등의 소멸 재료)를 합성을 위해 캐릭터 아이콘을 설정시킨다.
    /// </summary>
    /// <param name="_invenBasic">대상 캐릭터 기본 정보</param>
    private void SetStuffCombinationByInvenBasic(CharInvenBasic _invenBasic)
    {
        // A null entry is not treated as empty: the placeholder is hidden and info is shown, while
        // the icon keeps its previous content.
        _charInvenBasic = null;
        _charBasic = null;

        _objectNull.SetActive(false);
        _objectFocus.SetActive(false);

        SetCautionActive(false);

        if (_objectExp) _objectExp.SetActive(false);

        _charInvenBasic = _invenBasic;

        if (_charInvenBasic != null)
        {
            _charBasic = _charInvenBasic.GetCharBasic();
        }

        if (_charBasic != null
            && _objectCharIcon)
        {
            _objectCharIcon.SetActive(true);

            _objectCharIcon.SendMessage("SetUniqueIndex", _invenBasic.GetIndex());
            _objectCharIcon.SendMessage("SetStar", _charBasic);
            _objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
            _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
            _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_invenBasic.GetLevel(), _charBasic._growthInfo._maxLevel));
            _objectCharIcon.SendMessage("SetDisable", false);
        }


        SetInfoActive(true);

    }

    // 서브 합성 재료에 대하여 경험치를 보여주어야 하는 상황에서 호출 받는 함수 
    private void ShowExp(GrowType _type)
    {
        // Experience is hidden first, so any type other than stuff-upgrade, or missing data,
        // leaves it off.
        if (_objectExp) _objectExp.SetActive(false);

        if (_charInvenBasic == null) return;

        // _charBasic is refreshed from the stored entry, so this call also resyncs the field.
        _charBasic = _charInvenBasic.GetCharBasic();
        if (_charBasic == null) return;

        if (_type == GrowType.GRT_STUFFUPGRADE && _objectExp)
        {
            _objectExp.SetActive(true);

            // The value shown is the entry's material experience, drawn with the gradient colours
            // set in the Inspector.
            _objectExp.SendMessage("SetText", _charInvenBasic.GetStuffExpValue().ToString());

            _objectExp.SendMessage("SetTextTopGradation", _expColorTop);
            _objectExp.SendMessage("SetTextBottomGradation", _expColorBot);
        }
    }

    // 선택시 이벤트 발생 
    private void OnSelectTrigger(uint _uniqueIndex)
    {
        // The index is forwarded unchanged under the configurable message name.
        _objectEventTrigger.SendMessage(_stringEventMsg, _uniqueIndex);
    }

    // 조합에 대해서 선택을 취소했을 때 옵션 
    public void OnCombinationUnSelectTarget()
    {
        // Index 0 is reported, the same value the setters treat as an empty slot, and the revert
        // button is then hidden.
        _objectEventTrigger.SendMessage(_stringEventMsg, GameUtil.ParseUInt(0));

        if (_objectRevert != null)
            _objectRevert.SetActive(false);
    }

    public void OnClickInfo()
    {
        // The inventory index is preferred when an entry is held; otherwise the base character
        // code is sent.
        if (_charInvenBasic != null)
            _objectEventTrigger.SendMessage("OnSelectStuffCharInfoByInvenIndex", _charInvenBasic.GetIndex());
        else if (_charBasic != null)
            _objectEventTrigger.SendMessage("OnSelectStuffCharInfoByCode", _charBasic._code);
    }

    public void OnClickGetPlace()
    {
        // The request goes out only when character data is present, and it uses the base code, so
        // code-only materials work too.
        if (_charBasic != null)
        {
           _objectEventTrigger.SendMessage("SetCharGetPlaceList", _charBasic._code);
              
        }
    }

    private void SetIncludeWarning(bool _checkCombiantion)
    {
        // With no inventory entry, the caution mark is turned off. Otherwise the entry decides
        // membership in its warning list, and the flag is passed through unchanged.
        if (_charInvenBasic == null)
        {
            SetCautionActive(false);
            return;
        }

        SetCautionActive(_charInvenBasic.IsIncludeWarningList(_checkCombiantion));
    }

    private void SetCautionActive(bool _isActive)
    {
        // Overlays are optional per slot, so these helpers skip missing ones instead of failing.
        if (_objectCaution != null)
            _objectCaution.SetActive(_isActive);
    }

    private void SetInfoActive(bool _isActive)
    {
        if (_objectInfo != null)
            _objectInfo.SetActive(_isActive);
    }
}
