/*
 * Fills a panel of equipment stat rows: up to two main stats with icon, name and value, then the
 * sub options that are set, packed into the rows after them. It also sets a grade icon and the
 * random option entries. SetEquipmentBasic shows the real values of the given item.
 * SetEquipmentPasingDummy looks up another entry by code and shows its sub options only as one
 * placeholder row. Both end by asking the main sort object to lay the rows out again.
 */
using UnityEngine;

public class EquipmentStat : MonoBehaviour
{
    /// <summary>
    /// Row objects and their value labels by index: 0 and 1 for the main stats, 2 to 4 for sub
    /// options, so both arrays need at least that many entries.
    /// </summary>
    public GameObject[]         _object             = new GameObject[5];
    public UILabel[]            _labelValue         = new UILabel[5];

    public GameObject           _objectMainSort;

    public UISprite             _mainStatSprite1;
    public UISprite             _mainStatSprite2;

    public UILabel              _labelMainStatName1;
    public UILabel              _labelMainStatName2;

    /// <summary>
    /// Icon per option type, indexed by the type number; types at or past its length keep the
    /// previous sprite.
    /// </summary>
    public string[]             _iconName           = new string[10];

    public GameObject           _objectMainGradeIcon;

    public GameObject[]         _objectRandomOption = new GameObject[3];

    private EquipmentBasic      _equipmentBasic;

    /// <summary>
    /// All rows are hidden first so that rows left over from a previous item disappear.
    /// </summary>
    void SetEquipmentBasic(EquipmentBasic _basic)
    {
        int     i   = 0;
        int     j   = _object.Length;

        for(; i < j; ++i)
        {
            _object[i].SetActive(false);
        }

        _equipmentBasic     = _basic;

        if (_equipmentBasic._mainType != (int)EquipmentOption.EO_NONE)
        {
            _object[0].SetActive(true);

            // Types beyond the icon table leave the sprite unchanged instead of indexing out of
            // range.
            if (_equipmentBasic._mainType < _iconName.Length)
            {
                _mainStatSprite1.spriteName     = _iconName[_equipmentBasic._mainType];
            }            
            
            // The name labels are optional; the Unity bool test skips them when unassigned.
            if(_labelMainStatName1)
            {
                _labelMainStatName1.text            = EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._mainType);
            }

            _labelValue[0].text             = EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._mainType, _equipmentBasic._mainValue, true);
        }

        if (_equipmentBasic._mainType2 != (int)EquipmentOption.EO_NONE)
        {
            _object[1].SetActive(true);

            if (_equipmentBasic._mainType2 < _iconName.Length)
            {
                _mainStatSprite2.spriteName     = _iconName[_equipmentBasic._mainType2];
            }
            
            if(_labelMainStatName2)
            {
                _labelMainStatName2.text            = EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._mainType2);
            }

            _labelValue[1].text             = EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._mainType2, _equipmentBasic._mainValue2, true);
        }

        // Sub options fill rows from 2 upward in the order sub3, sub2, sub1, skipping empty ones.
        // For example, with only sub2 and sub1 set, sub2 lands in row 2 and sub1 in row 3.
        int     _index     = 2;

        if (_equipmentBasic._sub3Type != (int)EquipmentOption.EO_NONE)
        {
            _object[_index].SetActive(true);
            _labelValue[_index++].text      = string.Format("{0} {1} {2}", LocalTextData.GetLocalText(2372), 
                                                                     EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._sub3Type),
                                                                     EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._sub3Type, _equipmentBasic._sub3Value, true));
        }

        if (_equipmentBasic._sub2Type != (int)EquipmentOption.EO_NONE)
        {
            _object[_index].SetActive(true);
            _labelValue[_index++].text      = string.Format("{0} {1} {2}", LocalTextData.GetLocalText(2372), 
                                                                     EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._sub2Type),
                                                                     EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._sub2Type, _equipmentBasic._sub2Value, true));
        }

        if (_equipmentBasic._sub1Type != (int)EquipmentOption.EO_NONE)
        {
            _object[_index].SetActive(true);
            _labelValue[_index++].text      = string.Format("{0} {1} {2}", LocalTextData.GetLocalText(2372), 
                                                                     EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._sub1Type),
                                                                     EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._sub1Type, _equipmentBasic._sub1Value, true));
        }

        _objectMainGradeIcon.SetActive(true);
        _objectMainGradeIcon.SendMessage("SetIconGrade", _basic._mainBasic._basicGrade);

        int j1 = 0;
        int j2 = _objectRandomOption.Length;
        
        // Every random option entry is shown, told its index and then given the item, whatever the
        // item's own option count.
        for(; j1 < j2; ++j1)
        {
            _objectRandomOption[j1].SetActive(true);
            _objectRandomOption[j1].SendMessage("SetRandomOptionIndex", j1);
            _objectRandomOption[j1].SendMessage("SetEquipmentBasic", _basic);
        }

        if (_objectMainSort != null)
        {
            _objectMainSort.SendMessage("Sort");
        }
    }

    /// <summary>
    /// Shows the stats of the entry whose code is the main code times 1000, so main code 57 reads
    /// entry 57000. Main stats show real values, while sub options collapse into one row.
    /// </summary>
    void SetEquipmentPasingDummy(EquipMainBasic _mainBasic)
    {
        int     i   = 0;
        int     j   = _object.Length;

        for(; i < j; ++i)
        {
            _object[i].SetActive(false);
        }

        EquipmentBasic      _virtualBasic   = EquipmentInfoData.GetEquipmentByCode(_mainBasic._code * 1000);

        if (_virtualBasic._mainType != (int)EquipmentOption.EO_NONE)
        {
            _object[0].SetActive(true);

            if (_virtualBasic._mainType < _iconName.Length)
            {
                _mainStatSprite1.spriteName     = _iconName[_virtualBasic._mainType];
            }            
            
            if(_labelMainStatName1)
            {
                _labelMainStatName1.text            = EquipmentInfoData.GetEquipOptinLocalText(_virtualBasic._mainType);
            }

            _labelValue[0].text             = EquipmentInfoData.GetEquipOptinValueText(_virtualBasic._mainType, _virtualBasic._mainValue, true);
        }

        if (_virtualBasic._mainType2 != (int)EquipmentOption.EO_NONE)
        {
            _object[1].SetActive(true);
            
            if (_virtualBasic._mainType2 < _iconName.Length)
            {
                _mainStatSprite2.spriteName     = _iconName[_virtualBasic._mainType2];
            }
            
            if(_labelMainStatName2)
            {
                _labelMainStatName2.text            = EquipmentInfoData.GetEquipOptinLocalText(_virtualBasic._mainType2);
            }

            _labelValue[1].text             = EquipmentInfoData.GetEquipOptinValueText(_virtualBasic._mainType2, _virtualBasic._mainValue2, true);
        }

        int     _index     = 2;
        // Any set sub option yields a single row with the placeholder text instead of the values,
        // so this method uses at most row 2.
        if (_virtualBasic._sub3Type != (int)EquipmentOption.EO_NONE || 
            _virtualBasic._sub2Type != (int)EquipmentOption.EO_NONE || 
            _virtualBasic._sub1Type != (int)EquipmentOption.EO_NONE)
        {
            _object[_index].SetActive(true);
            _labelValue[_index++].text      = string.Format("{0} {1}", LocalTextData.GetLocalText(2372), "? ? ?");
        }

        _objectMainGradeIcon.SetActive(true);
        _objectMainGradeIcon.SendMessage("SetIconGrade", _virtualBasic._mainBasic._basicGrade);

        int j1 = 0;
        int j2 = _objectRandomOption.Length;
        
        for(; j1 < j2; ++j1)
        {
            _objectRandomOption[j1].SetActive(true);
            _objectRandomOption[j1].SendMessage("SetRandomOptionIndex", j1);
            // The random option entries receive the looked-up entry, not the main basic that was
            // passed in.
            _objectRandomOption[j1].SendMessage("SetEquipmentBasic", _virtualBasic);
        }

        if (_objectMainSort != null)
        {
            _objectMainSort.SendMessage("Sort");
        }
    }
}
