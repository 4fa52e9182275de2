/*
 * Builds a single character icon under this object and fills it with the data of an inventory
 * entry or of the character that entry evolves into. Awake creates the icon from a prefab, places
 * it at this object's origin at unit scale, and hides it until a setter runs. The setters store
 * the looked-up data in the shared fields and push it into the icon as by-name messages.
 * OnClickInfo reads those fields, so it reports whatever the most recent setter left there.
 */
using UnityEngine;

public class CharEvolutionTargetIcon : MonoBehaviour {

    //===================================================================
    // Local
    //===================================================================
    GameObject _objectCharIcon;                                 // 캐릭터 아이콘 오브젝트 
    GameObject _objectEventTrigger;                             // ESB 시스템 오브젝트
    CharInvenBasic _charInvenBasic;                             // 룬인벤 진화 대상
    CharBasic _charBasic;                                       // 룬 기본 정보

	void Awake () 
    {
        _objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject))
            as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

        Transform _trans = _objectCharIcon.transform;
        _trans.parent = this.transform;
        _trans.localScale = new Vector3(1, 1, 1);
        _trans.localPosition = new Vector3(0, 0, 0);

        // The icon's collider is switched off before the icon is hidden, so the icon itself does
        // not take clicks.
        _objectCharIcon.SendMessage("OnColliderEnabled", false);
        _objectCharIcon.SetActive(false);
	}

    // 캐릭터 인벤토리 진화 오브젝트를 설정시킨다.
    private void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }


    /// <summary>
    /// 대상 캐릭터 인벤토리 인덱스를 설정 시킨다.
    /// </summary>
    /// <param name="_index">대상 인덱스</param>
    private void SetInvenIndex(uint _index)
    {
        // The icon is shown before the lookup, so it stays visible with its old content if the
        // index is not found.
        if (_objectCharIcon)
        {
            _objectCharIcon.SetActive(true);
        }

        _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);

        if (_charInvenBasic == null)
            GameUtil.Log("CharacterGrowSutffIcon - SetInvenIndex Inven = null");
        else
            CreateButton();
    }

    private void CreateButton()
    {
        if (_charInvenBasic != null)
        {
            _charBasic = _charInvenBasic.GetCharBasic();

            if (_charBasic == null)
            {
                // Both fields are cleared when the entry has no character data, so OnClickInfo
                // sends nothing for this slot.
                _charInvenBasic = null;
                _charBasic = null;

                GameUtil.Log("CharacterGrowSutffIcon - CreateButton Char 1 = null");
            }
            else
            {
                if (_objectCharIcon)
                {
                    _objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
                    _objectCharIcon.SendMessage("SetStar", _charBasic);
                    _objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
                    _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
                    _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), _charBasic._growthInfo._maxLevel));
                    _objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
                    _objectCharIcon.SendMessage("SetRune", _charInvenBasic);
                }
            }
        }
    }

    // 각성에 대한 진화 결과 캐릭터 정보를 대표 룬 아이콘으로 설정 시킨다.
    private void SetNextEvolutionIndex(uint _index)
    {
        // This local shadows the field, so the field keeps whatever an earlier SetInvenIndex
        // stored, and OnClickInfo still prefers that entry over the evolved character.
        CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);
        int _level = 1;

        // Only grow type 2 keeps the entry's current level: an entry at level 30 shows 30. Any
        // other type shows level 1 against the new maximum.
        if (_charInvenBasic.GetCharBasic()._growType == 2)
            _level = _charInvenBasic.GetLevel();

        // _charBasic now holds the evolved character, found through the entry's _nextCharCode, and
        // the icon data below comes mostly from it.
        _charBasic = CharInfoData.GetCharBasicByCode(_charInvenBasic.GetCharBasic()._nextCharCode);

        _objectCharIcon.SetActive(true);

        _objectCharIcon.SendMessage("SetUniqueIndex", _index);
        _objectCharIcon.SendMessage("SetStar", _charBasic);
        // The image comes from design 0 of the evolved character, not from the entry's chosen
        // design.
        _objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic( 0 )._uiIconImageName);
        _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
        _objectCharIcon.SendMessage("SetPointEff", _charBasic._star);
        _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_level, _charBasic._growthInfo._maxLevel));
        _objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
        // The rune and the skill level still come from the source entry.
        _objectCharIcon.SendMessage("SetRune", _charInvenBasic);

    }

    // 클릭 에 대한 룬 정보 출력
    public void OnClickInfo()
    {
        // The inventory index is preferred, and the character code is the fallback when only base
        // data is held.
        if (_charInvenBasic != null)
            _objectEventTrigger.SendMessage("OnSelectStuffCharInfoByInvenIndex", _charInvenBasic.GetIndex());
        else if (_charBasic != null)
            _objectEventTrigger.SendMessage("OnSelectStuffCharInfoByCode", _charBasic._code);
    }
}
