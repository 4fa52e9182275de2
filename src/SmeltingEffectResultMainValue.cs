/*
 * Shows up to two main options and one sub option of smelted equipment, with each main option's
 * change from the starting stats. Both entry points read an EquipmentBasic from the result data,
 * fill the two main slots and the sub line, and compare main values with GetStartBasic. ObjectSort
 * then stacks whichever option objects are active. The entry points differ only in the stats
 * shown: GetBeforeBasic in one, GetAfterResultBasic in the other.
 */
using UnityEngine;

/// <summary>
/// 제련 결과 주옵션.
/// </summary>
public class SmeltingEffectResultMainValue : MonoBehaviour
{
    public GameObject[] _objectMain = new GameObject[2];
    public GameObject[] _objectMainIcon = new GameObject[2];
    public UILabel[] _labelMainName = new UILabel[2];
    public UILabel[] _labelMainValue = new UILabel[2];
    public GameObject[] _objectIncrementValue = new GameObject[2];
    public UILabel[] _labelIncrementValue = new UILabel[2];

    /// <summary>
    /// Indexed by option type in SetMainOption, so every non-zero type passed there must be below
    /// this array's length.
    /// </summary>
    public string[] _iconName = new string[10];
    /// <summary>
    /// Format for increment labels; when it is empty, the bare value text is shown.
    /// </summary>
    public string _textFormat = "(▲{0})";

    public GameObject[] _objectOption;
    public GameObject _objectSub;
    public float _defaultPosY;
    /// <summary>
    /// Vertical step per option used by ObjectSort, matched to _objectOption by index, so it must
    /// be at least as long as that array.
    /// </summary>
    public float[] _posYAddValue;

    void SetSmeltingEffectResultMainValueByBefore(EquipSmeltingResultData _data)
    {
        EquipmentBasic _afterResultBasic = _data.GetBeforeBasic();
        SetMainOption(0, _afterResultBasic._mainType, _afterResultBasic._mainValue);
        SetMainOption(1, _afterResultBasic._mainType2, _afterResultBasic._mainValue2);
        // Only one sub option is shown. The highest-numbered slot with a non-zero type wins, sub3
        // over sub2 over sub1; with none, the sub line is hidden.
        if (_afterResultBasic._sub3Type != 0)
            SetSubOption(_afterResultBasic._sub3Type, _afterResultBasic._sub3Value);
        else if (_afterResultBasic._sub2Type != 0)
            SetSubOption(_afterResultBasic._sub2Type, _afterResultBasic._sub2Value);
        else if (_afterResultBasic._sub1Type != 0)
            SetSubOption(_afterResultBasic._sub1Type, _afterResultBasic._sub1Value);
        else
            _objectSub.SetActive(false);

        EquipmentBasic _beforeBasic = _data.GetStartBasic();
        // Difference from the starting stats. For example, a main value of 120 against 100 at
        // start puts the value text for 20 into the increment format.
        SetIncrementValue(0, _afterResultBasic._mainType, _afterResultBasic._mainValue - _beforeBasic._mainValue);
        SetIncrementValue(1, _afterResultBasic._mainType2, _afterResultBasic._mainValue2 - _beforeBasic._mainValue2);

        ObjectSort();
    }

    void SetSmeltingEffectResultMainValue(EquipSmeltingResultData _data)
    {
        EquipmentBasic _afterResultBasic = _data.GetAfterResultBasic();
        SetMainOption(0, _afterResultBasic._mainType, _afterResultBasic._mainValue);
        SetMainOption(1, _afterResultBasic._mainType2, _afterResultBasic._mainValue2);
        if (_afterResultBasic._sub3Type != 0)
            SetSubOption(_afterResultBasic._sub3Type, _afterResultBasic._sub3Value);
        else if (_afterResultBasic._sub2Type != 0)
            SetSubOption(_afterResultBasic._sub2Type, _afterResultBasic._sub2Value);
        else if (_afterResultBasic._sub1Type != 0)
            SetSubOption(_afterResultBasic._sub1Type, _afterResultBasic._sub1Value);
        else
            _objectSub.SetActive(false);

        EquipmentBasic _beforeBasic = _data.GetStartBasic();
        SetIncrementValue(0, _afterResultBasic._mainType, _afterResultBasic._mainValue - _beforeBasic._mainValue);
        SetIncrementValue(1, _afterResultBasic._mainType2, _afterResultBasic._mainValue2 - _beforeBasic._mainValue2);

        ObjectSort();
    }

    void SetMainOption(int _array, int _type, float _value)
    {
        // Type 0 means the slot has no option, so the slot is hidden.
        if (_type != 0)
        {
            _objectMain[_array].SetActive(true);
            _objectMainIcon[_array].SendMessage("ChangeSpriteByName", _iconName[_type]);
            _labelMainName[_array].text = EquipmentInfoData.GetEquipOptinLocalText(_type);
            _labelMainValue[_array].text = EquipmentInfoData.GetEquipOptinValueText(_type, _value);
        }
        else
            _objectMain[_array].SetActive(false);
    }

    void SetIncrementValue(int _array, int _type, float _value)
    {
        // The increment is hidden when the difference is zero or the option type is 0.
        if (_value == 0)
            _objectIncrementValue[_array].SetActive(false);
        else
        {
            if (_type != 0)
            {
                _objectIncrementValue[_array].SetActive(true);
                if (string.IsNullOrEmpty(_textFormat))
                    _labelIncrementValue[_array].text = EquipmentInfoData.GetEquipOptinValueText(_type, _value);
                else
                    _labelIncrementValue[_array].text = string.Format(_textFormat, EquipmentInfoData.GetEquipOptinValueText(_type, _value));
            }
            else
                _objectIncrementValue[_array].SetActive(false);
        }
    }

    void SetSubOption(int _type, float _value)
    {
        _objectSub.SetActive(true);
        _objectSub.SendMessage("SetText", string.Format("{0} {1} {2}", LocalTextData.GetLocalText(2372), EquipmentInfoData.GetEquipOptinLocalText(_type), EquipmentInfoData.GetEquipOptinValueText(_type, _value)));
    }

    void ObjectSort()
    {
        float _posY = _defaultPosY;
        for (int i = 0, iMax = _objectOption.Length; i < iMax; ++i)
        {
            if (_objectOption[i].activeSelf)
            {
                Transform _trans = _objectOption[i].transform;
                // Offsets accumulate over active options only. For example, with _defaultPosY 0,
                // steps -30, -30 and -40, and option 1 hidden, option 0 goes to -30 and option 2
                // to -70.
                _posY += _posYAddValue[i];
                _trans.localPosition = new Vector3(_trans.localPosition.x, _posY, _trans.localPosition.z);
            }
        }
    }
}
