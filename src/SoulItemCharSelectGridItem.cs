/*
 * Shows one character in a selection grid cell, with its three soul item slots and three buttons
 * for choosing which slot a soul item should go into. Awake builds one character icon and three
 * soul item icons from prefabs under the assigned parents, all hidden and with colliders turned
 * off. SetCharSelectGridItem, called by message, stores the cell data, fills the character icon,
 * deck-state label and name, and shows each slot's equipped item or an empty icon. It then enables
 * only the button that matches the soul item's own slot. A button click writes the chosen slot
 * number into the stored data and sends that data as TargetSelectData to the object given through
 * SetEventTrigger.
 */
using UnityEngine;

public class SoulItemCharSelectGridItem : MonoBehaviour
{
    /// <summary>
    /// Parent for the character icon built in Awake; the icon takes _charIconScale as its local
    /// scale.
    /// </summary>
    public Transform                _charParent;
    public Vector3                  _charIconScale;

    public Vector3                  _soulIconScale;
    public Vector3                  _scaleIconBackground;

    public UILabel                  _labelCharName;

    public GameObject               _objectDeckStateLabel;

    /// <summary>
    /// Name colour tables indexed by star count minus one, so a 1-star character uses element 0 and
    /// each array needs as many entries as the highest star value.
    /// </summary>
    public Color[]                  _colorNormalChar;
    public Color[]                  _colorAwakeChar;
    public Color[]                  _colorAwakenCompletChar;

    public Color                    _colorCurrentDeckTop;               // 현재 덱 상단 그라디언트
    public Color                    _colorCurrentDeckBot;               // 현재 덱 하단 그라디언트

    public Color                    _colorSaveDeckTop;                  // 저장 덱 상단 그라디언트
    public Color                    _colorSaveDeckBot;                  // 저장 덱 하단 그라디언트

    public Color                    _colorTerritoryDeckTop;             // 영지 덱 상단 그라디언트
    public Color                    _colorTerritoryDeckBot;             // 영지 덱 하단 그라디언트

    /// <summary>
    /// Each of these arrays holds three entries, one per soul item slot, and index 0..2 matches
    /// slot 1..3; _parent[i] receives the soul item icon built in Awake.
    /// </summary>
    public GameObject[]             _objectLevel = new GameObject[3];
    public GameObject[]             _objectSlotButton = new GameObject[3];
    public Transform[]              _parent = new Transform[3];
    /// <summary>
    /// Filled in Awake and read by SetCharSelectGridItem, so Awake has to run before any data is
    /// set.
    /// </summary>
    private GameObject[]            _objectSoulItemSlot = new GameObject[3];
    private GameObject              _objectCharIcon;

    private GameObject              _objectEventTrigger;
    private SoulItemCharSelectGridData _soulItemCharSelectGridData;

    private void    Awake()
    {
        GameObject  _tempObject;
        Transform   _tempTransform;

        // The character icon starts hidden; SetCharIcon shows it only when the character has basic
        // data.
        _tempObject = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
        _objectCharIcon = _tempObject;
        _tempTransform = _tempObject.transform;
        _tempTransform.parent = _charParent;
        _tempTransform.localPosition = Vector3.zero;
        _tempTransform.localScale = _charIconScale;
        _tempObject.SendMessage("OnColliderEnabled", false);
        _tempObject.SetActive(false);

        // Builds one soul item icon per entry in _parent; each stays hidden until SetSoulItemIcon
        // or SetEmptyIcon activates it.
        for (int i = 0, count = 3; i < count; ++i)
        {
            _tempObject = Instantiate(Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            _objectSoulItemSlot[i] = _tempObject;
            _tempTransform = _tempObject.transform;
            _tempTransform.parent = _parent[i];
            _tempTransform.localPosition = Vector3.zero;
            _tempTransform.localScale = _soulIconScale;
            _tempObject.SendMessage("OnColliderEnabled", false);
            _tempObject.SetActive(false);
        }
    }

    private void    OnDisable()
    {
        // Drops the stored cell data when the cell is disabled; SetCharSelectGridItem has to
        // supply it again.
        _soulItemCharSelectGridData = null;
    }

    // 콜백 해정할 오브젝트 설정
    private void    SetEventTrigger(GameObject _object)
    {
        // Receives TargetSelectData when a slot button is clicked; this method is reached by
        // message.
        _objectEventTrigger = _object;
    }

    // 정보 입력
    private void    SetCharSelectGridItem(SoulItemCharSelectGridData _data)
    {
        // 선택 리셋
        _soulItemCharSelectGridData = _data;

        // 데이터 리셋
        for (int i = 0, count = 3; i < count; ++i)
        {
            // Hides all three slot icons and level labels first, so a reused cell shows nothing
            // left over from its previous data; only the slots filled below reappear.
            _objectSoulItemSlot[i].SetActive(false);
            _objectLevel[i].SetActive(false);
        }

        // Either part of the data can be null. With no character, the slot icons and level labels
        // stay hidden and the character icon is left as it was.
        CharInvenBasic _charInvenBasic = _soulItemCharSelectGridData._charInvenBasic;
        if (null != _charInvenBasic)
        {
            SetCharIcon();

            // 소울아이템 아이콘 세팅
            SoulItemExtendsData _soulItemExtendsData1 = _charInvenBasic.GetSoulItem1();
            // A full code of 0 marks an empty slot. That slot gets the empty icon with its 1-based
            // slot number instead of the item and its level.
            if (0 != _soulItemExtendsData1.GetFullCode())
            {
                SetSoulItemIcon(0, _charInvenBasic.GetSoulItem1());
            }
            else
            {
                // The second argument is the 1-based slot state passed to the empty icon, while
                // the first is the 0-based array index.
                SetEmptyIcon(0, 1);
            }

            SoulItemExtendsData _soulItemExtendsData2 = _charInvenBasic.GetSoulItem2();
            if (0 != _soulItemExtendsData2.GetFullCode())
            {
                SetSoulItemIcon(1, _charInvenBasic.GetSoulItem2());
            }
            else
            {
                SetEmptyIcon(1, 2);
            }

            SoulItemExtendsData _soulItemExtendsData3 = _charInvenBasic.GetSoulItem3();
            if (0 != _soulItemExtendsData3.GetFullCode())
            {
                SetSoulItemIcon(2, _charInvenBasic.GetSoulItem3());
            }
            else
            {
                SetEmptyIcon(2, 3);
            }
        }

        // The buttons change only when the data carries a soul item.
        SoulItemInvenBasic _soulItemInvenBasic = _soulItemCharSelectGridData._soulItemInvenBasic;
        if (null != _soulItemInvenBasic)
        {
            // Two localized captions: the first labels the button for the soul item's own slot,
            // the second labels the other two buttons.
            string _tempStr = LocalTextData.GetLocalText(6621);
            string _tempStr2 = LocalTextData.GetLocalText(6620);
            // The soul item's slot decides which single button is enabled. For example, SISS_SLOT2
            // enables button index 1 and disables 0 and 2. Any other value leaves all buttons as
            // they were.
            switch ((SoulItemSlotState)_soulItemInvenBasic.GetBasic()._slot)
            {
                case SoulItemSlotState.SISS_SLOT1: SetButton(0, true, _tempStr); SetButton(1, false, _tempStr2); SetButton(2, false, _tempStr2); break;
                case SoulItemSlotState.SISS_SLOT2: SetButton(1, true, _tempStr); SetButton(0, false, _tempStr2); SetButton(2, false, _tempStr2); break;
                case SoulItemSlotState.SISS_SLOT3: SetButton(2, true, _tempStr); SetButton(0, false, _tempStr2); SetButton(1, false, _tempStr2); break;
            }
        }
    }

    // 소울아이템 아이콘 세팅
    private void    SetSoulItemIcon(int _array, SoulItemExtendsData _data)
    {
        // Shows an equipped item in slot _array (0..2), plus its level label made from a localized
        // prefix followed by the level number.
        _objectSoulItemSlot[_array].SetActive(true);
        _objectSoulItemSlot[_array].SendMessage("SetSoulItemExtendsData", _data);       // 소울아이템 아이콘 정보 세팅
        _objectSoulItemSlot[_array].SendMessage("SetBackGoundSacle", _scaleIconBackground);
        _objectLevel[_array].SetActive(true);
        _objectLevel[_array].SendMessage("SetText", LocalTextData.GetLocalText(6595) + _data.GetLevel().ToString());
    }
    private void    SetEmptyIcon(int _array, int _slotState)
    {
        // Shows the empty placeholder; the level label stays hidden from the reset in
        // SetCharSelectGridItem.
        _objectSoulItemSlot[_array].SetActive(true);
        _objectSoulItemSlot[_array].SendMessage("SetEmptyIcon", _slotState);
        _objectSoulItemSlot[_array].SendMessage("SetBackGoundSacle", _scaleIconBackground);
    }

    // 버튼 세팅
    private void    SetButton(int _array, bool _actvie, string _t)
    {
        // The enabled state and caption are both delivered to the button object by message.
        _objectSlotButton[_array].SendMessage("SetButtonEnable", _actvie);
        _objectSlotButton[_array].SendMessage("SetText", _t);
    }

    // 슬롯 버튼 첵크
    public void     OnClickSlot1()
    {
        // The buttons pass 1-based slot numbers, unlike the 0-based arrays used elsewhere in this
        // class.
        OnSelectSlot(1);
    }

    public void     OnClickSlot2()
    {
        OnSelectSlot(2);
    }

    public void     OnClickSlot3()
    {
        OnSelectSlot(3);
    }
    
    // 슬롯 선택
    private void    OnSelectSlot(int _slot)
    {
        // Writes the chosen slot into the stored data object, then forwards that same object; the
        // receiver reads _selectSlost from it.
        _soulItemCharSelectGridData._selectSlost = _slot;
        _objectEventTrigger.SendMessage("TargetSelectData", _soulItemCharSelectGridData);
    }

    private void    SetCharIcon()
    {
        // Relies on _charInvenBasic being non-null, which SetCharSelectGridItem checks. Without
        // basic info the icon is hidden and the name cleared, while the deck label keeps its
        // previous state.
        CharInvenBasic _charInvenBasic = _soulItemCharSelectGridData._charInvenBasic;
        CharBasic      _info = _charInvenBasic.GetCharBasic();
        if (null == _info)
        {
            _objectCharIcon.SetActive(false);
            _labelCharName.text = string.Empty;
            return;
        }

        _objectCharIcon.SetActive(true);
        // Fills the icon by message with stars, image path, type, inventory data, level against
        // the growth max level, total skill level and runes, and marks it usable and unlocked.
        _objectCharIcon.SendMessage("SetStar", _info);
        CharDesignBasic _designBasic = _charInvenBasic.GetCharDesignBasic();
        _objectCharIcon.SendMessage("SetCharPath", _designBasic._uiIconImageName);
        _objectCharIcon.SendMessage("SetCharType", _info._type);
        _objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
        _objectCharIcon.SendMessage("SetDisable", false);
        _objectCharIcon.SendMessage("SetUsable", true);                 // 소울아이템 착용가능 캐릭터
        _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), _info._growthInfo._maxLevel));
        _objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
        _objectCharIcon.SendMessage("ActiveLock", false);
        _objectCharIcon.SendMessage("SetRune", _charInvenBasic);
        
        // 캐릭터 덱 상태
        if (-1 != CharDeckManager.GetCurrentDeckArrayByInvenIndex(_charInvenBasic.GetIndex()))
        {
            // Deck checks run in order and the first match wins: current deck (array index other
            // than -1), then saved deck, then territory. A character in both the current and a
            // saved deck shows only the current-deck text and gradient.
            _objectDeckStateLabel.SetActive(true);
            _objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(13));
            _objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorCurrentDeckTop);
            _objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorCurrentDeckBot);
        }
        else if (CharDeckManager.IsDeckCharCheckByInvenIndex(_charInvenBasic.GetIndex()))
        {
            _objectDeckStateLabel.SetActive(true);
            _objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(381));
            _objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorSaveDeckTop);
            _objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorSaveDeckBot);
        }
        else if (_charInvenBasic.IsTerritory())
        {
            // 영지덱
            _objectDeckStateLabel.SetActive(true);
            _objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(352));
            _objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorTerritoryDeckTop);
            _objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorTerritoryDeckBot);
        }
        else
        {
            // A character in no deck gets no label.
            _objectDeckStateLabel.SetActive(false);
        }

        // 이름
        if (3 == _info._growType)
        {
            // Grow type picks the colour table: 3 uses awaken-complete colours, any other positive
            // value uses awake colours, and 0 or below uses normal colours. For example, a 4-star
            // character with grow type 1 takes _colorAwakeChar[3].
            _labelCharName.color = _colorAwakenCompletChar[(int)_info._star - 1];
        }
        else if (0 < _info._growType)
        {
            _labelCharName.color = _colorAwakeChar[(int)_info._star - 1];
        }
        else
        {
            _labelCharName.color = _colorNormalChar[(int)_info._star - 1];
        }
        _labelCharName.text = _info._name;
    }
}
