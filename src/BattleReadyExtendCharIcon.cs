/*
 * Wraps one CharIcon prefab instance per slot and feeds it a character's inventory data by
 * SendMessage. SetEventTrigger, SetDeckCost and SetCharInvenBasic are private and reached by
 * message name. The trigger and cost must arrive before SetCharInvenBasic, which forwards them to
 * the icon at that point. OnSelectIndex keeps the last selected index and lights the selection
 * marker on the matching character, clearing its new flag. OnDisable forgets the index and
 * character.
 */
using UnityEngine;
using System;

// =====================================
// 
// 캐릭터 아이콘 컨트롤러
// 
// =====================================

public class BattleReadyExtendCharIcon : MonoBehaviour
{
    public GameObject _objectSelected;

    private GameObject _objectCharIcon;
    private GameObject _objectEventTrigger;

    private CharInvenBasic _charInvenBasic;

    private uint _selectIndex = 0;

    private int _deckCost = 0;

    //--------------------------------------
    //
    //      Event
    //
    //--------------------------------------

    void Awake()
    {
        // The icon is built once from Resources in Awake, parented to this slot, scaled to 0.8 and
        // hidden until a character is set.
        _objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
        
        Transform _transformCharIcon = _objectCharIcon.transform;
        _transformCharIcon.parent = transform;
        _transformCharIcon.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        _transformCharIcon.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        _objectCharIcon.SetActive(false);
    }

    void OnDisable()
    {
        // Only the stored index and character are cleared; the icon and selection marker keep
        // their state.
        _selectIndex = 0;
        _charInvenBasic = null;
    }

    //--------------------------------------
    //
    //      Function
    //
    //--------------------------------------

    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }


    /// <summary>
    /// 캐릭터 정보 지우기.
    /// </summary>
    void SetCharNull()
    {
        _objectSelected.SetActive(false);
        _objectCharIcon.SetActive(false);
        _charInvenBasic = null;
    }

    /// <summary>
    /// 코스트 정보 보내기.
    /// </summary>
    /// <param name="_cost">Cost.</param>
    void SetDeckCost(int _cost)
    {
        _deckCost = _cost;
    }

    void SetCharInvenBasic(CharInvenBasic _basic)
    {
        _charInvenBasic = _basic;

        // The icon is shown even when the character has no CharBasic; in that case only a log is
        // written and the selection is reapplied.
        _objectCharIcon.SetActive(true);

        CharBasic _charBasic = _charInvenBasic.GetCharBasic();

        if (_charBasic == null)
        {
            GameUtil.Log("BattleReadyExtendCharIcon - SetCharInvenBasic Char = null");
        }
        else
        {
            _objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
            _objectCharIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
            _objectCharIcon.SendMessage("SetStar", _charBasic);
            _objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
            _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
            _objectCharIcon.SendMessage("SetOnlyNewCheck", _basic);

            _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), _charBasic._growthInfo._maxLevel));

            _objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());

            _objectCharIcon.SendMessage("SetRune", _charInvenBasic);

            if (BattlePlayManager.IsNoneCostMode() == false)
            {
                // Cost is sent only outside none-cost modes, as the character's cost, the user's
                // maximum deck cost and the cost from SetDeckCost.
                _objectCharIcon.SendMessage("SetCost", new IconCostValue(_charBasic._cost, UserDataManager.UserData.GetMaxDeckCost(), _deckCost));
            }

            bool _isUsable = IsUsableChar(_charInvenBasic);
            // Disabled and usable are always sent as opposites.
            _objectCharIcon.SendMessage("SetDisable", !_isUsable);
            _objectCharIcon.SendMessage("SetUsable", _isUsable);
        }

        // Reapplies the stored selection so a slot refilled with the selected character shows as
        // selected.
        OnSelectIndex(_selectIndex);
    }

    bool IsUsableChar(CharInvenBasic _basic)
    {
        // Character type decides usability unless a special mode applies: territorial defence
        // allocation accepts only non-territory characters, and world boss or training accepts
        // only characters meeting the star requirement, whatever their type.
        bool _isUsable = BattlePlayManager.IsUsableCharType(_basic.GetCharType());

        if (BattlePlayManager.IsTerritorialDefenceAllocate() == true)
        {
            _isUsable = !_basic.IsTerritory();
        }
        else if (BattlePlayManager.IsWorldBossOrTraing() == true)
        {
            _isUsable = WorldBossData.IsRequireStar(_basic.GetStar());
        }

        return _isUsable;
    }

    //캐릭터 아이콘 선택시 인덱스 영향 받기.
    void OnSelectIndex(uint _index)
    {
        _selectIndex = _index;

        // Matching is by inventory index; a matched character that is still new loses its new flag
        // on this selection.
        if (_charInvenBasic != null && _charInvenBasic.GetIndex() == _selectIndex)
        {
            _objectSelected.SetActive(true);

            if (_charInvenBasic.IsNew() == true)
            {
                _charInvenBasic.RemoveNew();
            }
        }
        else
        {
            _objectSelected.SetActive(false);
        }
    }
}
