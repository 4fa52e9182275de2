/*
 * Shows one character slot in the level-up picker: a name label plus a character icon built from a
 * prefab when the object wakes. A parent list sends SetEventTrigger, SetSelect and SetInvenIndex
 * by message. A nonzero inventory index looks the character up, and CreateButton pushes its data
 * to the icon and the name label. Index 0 hides the slot instead. A click reports the slot's
 * inventory index back to the stored trigger object through OnSelectTrigger.
 */
using UnityEngine;

public class CharLevelupGridItem : MonoBehaviour
{
    public GameObject _objectCharName;    
    public Vector3 _iconPos = Vector3.zero;
    public Vector3 _iconScale = Vector3.one;
    public GameObject _objectSelect;
    public Color[] _colorNormalChar;
    public Color[] _colorAwakeChar;
    public Color[] _colorAwakenCompletChar;

    GameObject _objectCharIcon;
    GameObject _objectEventTrigger = null;
    CharInvenBasic _charInvenBasic = null;

    //--------------------------------------------------------------------------------
    
    public void OnClickCharIcon()
    {
        // Without a trigger object there is nowhere to report the click, so it is ignored.
        if (_objectEventTrigger == null)
            return;

        uint uniqueIndex = 0;
        if (_charInvenBasic != null)
        {
            uniqueIndex = _charInvenBasic.GetIndex();

            // Unique index 0 marks a slot with no character, so it is not reported as a selection.
            if (uniqueIndex != 0)
                _objectEventTrigger.SendMessage("OnSelectTrigger", uniqueIndex);
        }
    }
    //--------------------------------------------------------------------------------
    void Awake()
    {
        // The icon is parented under this slot with the inspector scale and position, then hidden
        // until SetInvenIndex assigns a character.
        _objectCharIcon = GameObject.Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject))
                                                    , Vector3.zero, Quaternion.identity) as GameObject;

        Transform objTransform = _objectCharIcon.transform;
        objTransform.parent = transform;
        objTransform.localScale = _iconScale;
        objTransform.localPosition = _iconPos;
        _objectCharIcon.SetActive(false);
    }
    //--------------------------------------------------------------------------------
    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }
    //--------------------------------------------------------------------------------
    void SetInvenIndex(uint _invenIndex)
    {
        // An index of 0 means no character, so the slot is cleared instead of looked up.
        if (_invenIndex == 0)
        {
            SetEmpty();
            return;
        }

        _objectCharIcon.SetActive(true);
        _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_invenIndex);

        if (_charInvenBasic == null)
        {
            GameUtil.Log("CharGridItem - SetInvenIndex Inven = null");
            return;
        }

        // CreateButton forwards _objectEventTrigger to the icon, so SetEventTrigger must arrive
        // before SetInvenIndex for icon clicks to reach the right object.
        CreateButton();
    }
    //--------------------------------------------------------------------------------
    void SetSelect(bool _isSelect)
    {
        _objectSelect.SetActive(_isSelect);
    }
    //--------------------------------------------------------------------------------
    void SetEmpty()
    {
        _objectCharName.SetActive(false);
        _objectSelect.SetActive(false);
        _objectCharIcon.SetActive(false);
    }
    //--------------------------------------------------------------------------------
    void CreateButton()
    {
        if (_charInvenBasic == null)
            return;

        CharBasic charBasic = _charInvenBasic.GetCharBasic();
        if (charBasic == null)
        {
            // A missing character definition clears the whole slot, even though the icon was
            // already activated.
            SetEmpty();
            GameUtil.Log("CharGridItem - CreateButton Char 1 = null");
            return;
        }

        SetCharName();

        _objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
        _objectCharIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
        _objectCharIcon.SendMessage("SetStar", charBasic);
        _objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
        _objectCharIcon.SendMessage("SetCharType", charBasic._type);
        _objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
        _objectCharIcon.SendMessage("SetDisable", false);
        _objectCharIcon.SendMessage("SetUsable", true);
        // SendMessage carries a single argument, so the current level and the growth max level,
        // for example 30 of 60, travel together as one IconLevelData.
        _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(),
                                                                        charBasic._growthInfo._maxLevel));
        _objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
        _objectCharIcon.SendMessage("SetRune", _charInvenBasic);
    }
    //--------------------------------------------------------------------------------
    void SetCharName()
    {
        CharBasic charBasic = _charInvenBasic.GetCharBasic();

        _objectCharName.SetActive(true);
        // The colour arrays are indexed by star minus one, so a 3-star character uses element 2,
        // and each array needs an entry for every star rank. Grow type 3 picks the fully awakened
        // colours, any other positive type the awakened ones, and 0 or negative types such as -5
        // the normal ones.
        if (charBasic._growType == 3)
            _objectCharName.SendMessage("SetTextColor", _colorAwakenCompletChar[charBasic._star - 1]);
        else if (charBasic._growType > 0)
            _objectCharName.SendMessage("SetTextColor", _colorAwakeChar[charBasic._star - 1]);
        else
            _objectCharName.SendMessage("SetTextColor", _colorNormalChar[charBasic._star - 1]);

        _objectCharName.SendMessage("SetText", charBasic._name);
    }
}
