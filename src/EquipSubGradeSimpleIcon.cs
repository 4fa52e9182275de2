/*
 * A lighter form of the sub grade icon, with the same slot lookup, grade sprites and lock rule but
 * no stat popup. The lock label is set by sending SetText to a separate object.
 * SetRandomOptionIndex must run before SetEquipmentBasic, since the slot index starts at MAX.
 */
using UnityEngine;

public class EquipSubGradeSimpleIcon : MonoBehaviour {
    public GameObject _objectIcon;
    public GameObject _objectLockIcon;
    public GameObject _objectLockText;
    public string[] _spritePathGrade;

    EquipRanOptionIndex _ranOptionIndex = EquipRanOptionIndex.MAX;

    private void SetRandomOptionIndex(int _optionIndex)
    {
        _ranOptionIndex = (EquipRanOptionIndex)_optionIndex;
    }

    private void SetEquipmentBasic(EquipmentBasic _equipmentBasic)
    {
        // A null item returns at once, leaving the previous icon or lock as it was.
        if (_equipmentBasic == null)
            return;

        int grade = _equipmentBasic._subBasic.GetOptionByArray((int)_ranOptionIndex);

        // Both -1 and 10 lock the slot; any other value selects a grade sprite.
        if (grade == -1)
        {
            LockIcon(_ranOptionIndex);
        }
        else if (grade == 10)
        {
            LockIcon(_ranOptionIndex);
        }
        else
        {
            SetIconGrade(grade);
        }
    }

    private void SetIconGrade(int _grade)
    {
        // A grade at or past the end of the path array logs and leaves the icon unchanged.
        if (_spritePathGrade.Length <= _grade)
        {
            GameUtil.Log("SetIconGrade Length over _grade : " + _grade);
            return;
        }

        if (string.IsNullOrEmpty(_spritePathGrade[_grade]))
        {
            GameUtil.Log("SetIconGrade _spritePathGrade[] Setting plz [AtlasName*SpriteName]" + _grade);
            return;
        }

        _objectLockIcon.SetActive(false);
        _objectIcon.SetActive(true);

        _objectIcon.SendMessage("ChangeSpriteByPath", _spritePathGrade[_grade]);
    }

    private void LockIcon(EquipRanOptionIndex _index)
    {
        _objectIcon.SetActive(false);

        int option = 0;

        // The slot sets the label: RAN1 shows "+3", RAN2 "+6", RAN3 "+9", and any other slot "+0".
        switch (_index)
        {
            case EquipRanOptionIndex.EROI_RAN1:
                option = 3;
                break;
            case EquipRanOptionIndex.EROI_RAN2:
                option = 6;
                break;
            case EquipRanOptionIndex.EROI_RAN3:
                option = 9;
                break;
        }

        _objectLockIcon.SetActive(true);
        if (_objectLockText != null)
        {
            _objectLockText.SendMessage("SetText", string.Format("{0}{1}", "+", option.ToString()));
        }
    }
}
