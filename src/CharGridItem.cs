/*
 * Shows one character in a grid cell, either an inventory entry or a combination result, by
 * driving a child icon spawned in Awake through SendMessage calls. Awake must run before any of
 * the setters, since each of them touches the icon. SetInvenIndex and CreateButton fill the cell
 * from the inventory and add a deck-state label, while SetCharBasicByCombinationBasic fills it
 * from a combination with an owned/required material count. SetUseAble and ShowCost add overlays
 * only when an inventory entry is held. OnClickCharIcon sends the held inventory or combination
 * index to the stored event-trigger object.
 */
using UnityEngine;

public class CharGridItem : MonoBehaviour
{
    /// <summary>
    /// Label that shows owned/required material counts; only combination entries turn it on, and
    /// inventory entries hide it.
    /// </summary>
    public GameObject _objectCondition;
    public GameObject _objectExp;
    public GameObject _objectStuffState;
    public GameObject _objectDeckStateLabel;
    /// <summary>
    /// Top/bottom gradient pairs for the experience text and for the usable and unusable labels,
    /// which SetUseAble applies.
    /// </summary>
    public Color _expColorTop;
    public Color _expColorBot;
    public Color _usableColorTop;
    public Color _usableColorBot;
    public Color _unUsableColorTop;
    public Color _unUsableColorBot;
    public Color _possibleColor;
    public Color _impossibleColor;
    /// <summary>
    /// Position and scale are applied to the spawned icon only once, in Awake, so later changes to
    /// them do not move the icon.
    /// </summary>
    public Vector3 _iconPos = Vector3.zero;
    public Vector3 _iconScale;
    /// <summary>
    /// Gradient pairs for the deck-state label, one pair for each of the three states CreateButton
    /// can show.
    /// </summary>
    public Color _colorCurrentDeckTop = new Color();
    public Color _colorCurrentDeckBot = new Color();
    public Color _colorSaveDeckTop = new Color();
    public Color _colorSaveDeckBot = new Color();
    public Color _colorTerritoryDeckTop = new Color();
    public Color _colorTerritoryDeckBot = new Color();

    private GameObject _objectCharIcon = null;
    private GameObject _objectEventTrigger = null;
    private CharInvenBasic _charInvenBasic = null;
    private CombinationBasic _combinationBasic = null;
    /// <summary>
    /// Defaults to Strength, which makes SetUseAble show an experience value instead of the usable
    /// text.
    /// </summary>
    private GrowthWindowType _windowType = GrowthWindowType.Strength;

    void Awake()
    {
        // The icon is parented before its local scale and position are set, so both are relative
        // to this cell; it stays hidden until a setter fills it.
        _objectCharIcon = (GameObject)Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity);
        Transform iconTransform = _objectCharIcon.transform;
        iconTransform.parent = transform;
        iconTransform.localScale = _iconScale;
        iconTransform.localPosition = _iconPos;
        _objectCharIcon.SetActive(false);
    }

    /// <summary>
    /// The stored trigger is handed to the icon when a setter fills it and receives OnSelectTrigger
    /// on click, so it should be set before filling.
    /// </summary>
    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    /// <summary>
    /// Index 0 marks an empty slot. The condition label is hidden first because only combination
    /// entries use it.
    /// </summary>
    void SetInvenIndex(uint _index)
    {
        _objectCondition.SetActive(false);
        
        if (_index == 0)
        {
            SetEmpty();
            return;
        }
        
        // The icon is activated before the lookup, so a failed lookup leaves it visible while
        // _charInvenBasic is null.
        _objectCharIcon.SetActive(true);
        
        _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);
        if (_charInvenBasic == null)
        {
            GameUtil.Log("CharGridItem - SetInvenIndex Inven = null");
            return;
        }
        
        CreateButton();
    }

    /// <summary>
    /// Pushes the inventory entry's data to the icon; a missing CharBasic resets the whole cell to
    /// empty instead.
    /// </summary>
    void CreateButton()
    {
        if (_charInvenBasic == null) return;
        
        CharBasic charBasic = _charInvenBasic.GetCharBasic();
        if (charBasic == null) 
        {
            SetEmpty();
            
            GameUtil.Log("CharGridItem - CreateButton Char 1 = null");
            return;
        }
        
        _objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
        _objectCharIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
        _objectCharIcon.SendMessage("SetStar", charBasic);
        _objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
        _objectCharIcon.SendMessage("SetCharType", charBasic._type);
        _objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
        _objectCharIcon.SendMessage("SetDisable", false);
        _objectCharIcon.SendMessage("SetUsable", true);
        _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), charBasic._growthInfo._maxLevel));
        _objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
        _objectCharIcon.SendMessage("SetRune", _charInvenBasic);

        // Only the first match shows: current deck (a position other than -1), then a saved deck,
        // then territory. A character in both the current deck and a territory shows text 13.
        if (CharDeckManager.GetCurrentDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1)
        {    // 현재덱에 편성 중
            _objectDeckStateLabel.SetActive(true);
            _objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(13));
            _objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorCurrentDeckTop);
            _objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorCurrentDeckBot);
        }
        else if (CharDeckManager.IsDeckCharCheckByInvenIndex(_charInvenBasic.GetIndex()))
        {// 편성 캐릭터
            _objectDeckStateLabel.SetActive(true);
            _objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(381));
            _objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorSaveDeckTop);
            _objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorSaveDeckBot);
        }
        else if (_charInvenBasic.IsTerritory())
        {// 주둔지
            _objectDeckStateLabel.SetActive(true);
            _objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(352));
            _objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorTerritoryDeckTop);
            _objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorTerritoryDeckBot);
        }
        else
        {
            _objectDeckStateLabel.SetActive(false);
        }
    }

    /// <summary>
    /// Clearing the inventory reference makes clicks and SetUseAble treat this cell as a
    /// combination entry.
    /// </summary>
    void SetCharBasicByCombinationBasic(CombinationBasic _basic)
    {
        _combinationBasic = _basic;
        _charInvenBasic = null;
        
        if (_combinationBasic == null)
        {
            _charInvenBasic = null;
            _objectCharIcon.SetActive(false);
            _objectCondition.SetActive(false);
            _objectExp.SetActive(false);
            _objectStuffState.SetActive(false);
            return;
        }
        
        _objectCharIcon.SetActive(true);
        _objectExp.SetActive(false);
        _objectStuffState.SetActive(false);
        _objectDeckStateLabel.SetActive(false);
        
        CharBasic basic = CharInfoData.GetCharBasicByCode(_combinationBasic._resultCharCode);
        if (basic == null)
        {
            GameUtil.Log("CharGridItem - SetCharBasicByCode basic = null Code : " + _combinationBasic._resultCharCode);
            return;
        }
        
        _objectCharIcon.SendMessage("SetUniqueIndex", _combinationBasic._index);
        _objectCharIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
        _objectCharIcon.SendMessage("SetStar", basic);
        // No owned instance exists for a combination result, so level, icon state and runes are
        // hidden and skill level -1 is sent.
        _objectCharIcon.SendMessage("DisableLevel");
        _objectCharIcon.SendMessage("SetCharPath", basic.GetCharDesignBasic(0)._uiIconImageName);
        _objectCharIcon.SendMessage("SetCharType", basic._type);
        _objectCharIcon.SendMessage("SetDisable", false);
        _objectCharIcon.SendMessage("SetUsable", true);
        _objectCharIcon.SendMessage("DisableIconState");
        _objectCharIcon.SendMessage("SetSkillLevel", -1);
        _objectCharIcon.SendMessage("SetInActiveRune");
        
        // For example, 2 owned of 3 required shows "2/3" in the possible color, because any owned
        // material counts. The issue marker appears only at 3/3 or more, and 0/0 gets the
        // impossible color but still the marker.
        int invenCount = _combinationBasic.GetStuffInvenCount();
        int conditionCount = _combinationBasic.GetStuffConditionCount();
        
        _objectCondition.SetActive(true);
        _objectCondition.SendMessage("SetText", string.Format("{0}/{1}", invenCount , conditionCount));

        if (invenCount > 0)
        {
            _objectCondition.SendMessage("SetTextColor", _possibleColor);
        }
        else
        {
            _objectCondition.SendMessage("SetTextColor", _impossibleColor);
        }

        if (invenCount >= conditionCount)
        {
            _objectCharIcon.SendMessage("ActiveIssue", true);
        }
    }

    /// <summary>
    /// Clearing both references makes OnClickCharIcon send nothing and makes SetUseAble and
    /// ShowCost return early.
    /// </summary>
    void SetEmpty()
    {
        _charInvenBasic = null;
        _combinationBasic = null;
        _objectExp.SetActive(false);
        _objectStuffState.SetActive(false);
        _objectCharIcon.SetActive(false);
        _objectCondition.SetActive(false);
        _objectDeckStateLabel.SetActive(false);
    }

    void SetWindowType(GrowthWindowType _type)
    {
        _windowType = _type;
    }

    /// <summary>
    /// Both overlays are hidden first, so at most one is shown afterwards. Empty cells and
    /// combination cells stop here, before the icon is touched.
    /// </summary>
    void SetUseAble(bool _isUseAble)
    {
        _objectExp.SetActive(false);
        _objectStuffState.SetActive(false);

        if (_charInvenBasic == null) return;

        CharBasic charBasic = _charInvenBasic.GetCharBasic();
        if (charBasic == null) return;
        
        _objectCharIcon.SendMessage("SetDisable", !_isUseAble);
        _objectCharIcon.SendMessage("SetUsable", _isUseAble);

        // A usable entry shows its material experience value in the Strength window and text 1645
        // in other window types; an unusable entry shows text 1646 whatever the window type.
        if (_isUseAble)
        {
            if (_windowType == GrowthWindowType.Strength)
            {
                _objectExp.SetActive(true);
                _objectExp.SendMessage("SetText", _charInvenBasic.GetStuffExpValue().ToString());
                _objectExp.SendMessage("SetTextTopGradation", _expColorTop);
                _objectExp.SendMessage("SetTextBottomGradation", _expColorBot);
            }
            else
            {
                _objectStuffState.SetActive(true);
                _objectStuffState.SendMessage("SetText", LocalTextData.GetLocalText(1645));
                _objectStuffState.SendMessage("SetTextTopGradation", _usableColorTop);
                _objectStuffState.SendMessage("SetTextBottomGradation", _usableColorBot);
            }
        }
        else
        {
            _objectStuffState.SetActive(true);
            _objectStuffState.SendMessage("SetText", LocalTextData.GetLocalText(1646));
            _objectStuffState.SendMessage("SetTextTopGradation", _unUsableColorTop);
            _objectStuffState.SendMessage("SetTextBottomGradation", _unUsableColorBot);
        }
    }

    /// <summary>
    /// Sends the character's cost together with the user's maximum deck cost and the current deck
    /// cost, so the icon can compare them.
    /// </summary>
    void ShowCost()
    {
        if (_charInvenBasic == null) return;

        CharBasic charBasic = _charInvenBasic.GetCharBasic();
        if (charBasic == null) return;
        
        _objectCharIcon.SendMessage("SetCost", new IconCostValue(charBasic._cost, UserDataManager.UserData.GetMaxDeckCost(), CharDeckManager.GetCurrentDeckCost()));
    }

    /// <summary>
    /// Does nothing without a trigger. The inventory index takes precedence over the combination
    /// index, and an index of 0 sends nothing. The new flag is cleared on the first click, and the
    /// icon is refreshed only while it is active.
    /// </summary>
    public void OnClickCharIcon()
    {
        if (_objectEventTrigger == null) return;
        
        uint index = 0;
        if (_charInvenBasic != null) 
        {
            index = _charInvenBasic.GetIndex();

            if (_charInvenBasic.IsNew())
            {
                _charInvenBasic.RemoveNew();

                if (_objectCharIcon.activeSelf)
                {
                    _objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
                }
            }
        }
        else if (_combinationBasic != null) index = _combinationBasic._index;
        
        if (index != 0) _objectEventTrigger.SendMessage("OnSelectTrigger", index);
    }
}
