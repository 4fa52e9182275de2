/// <summary>
/// Pairs a sort type with a direction in EquipSortInfoData. EquipInvenBasic is one equipment
/// inventory entry derived from InvenBasic. It holds an equipment code, a state byte, the
/// EquipmentInfoData record for that code, a sort score set from outside, and an extends code and
/// count. Changing the code fetches the equipment record again and asks EquipInvenManager to sort
/// its list again.
/// </summary>
public class EquipSortInfoData
{
    private int _sortType;
    private bool _descending;   // true: 내림차순, false: 오름차순
    
    public EquipSortInfoData(int _st, bool _isdescending)
    {
        _sortType = _st;
        _descending = _isdescending;
    }

    public int GetSortType()
    {
        return _sortType;
    }

    public bool IsDescending()
    {
        return _descending;
    }
    
}


public class EquipInvenBasic : InvenBasic {
    private int _equipCode;
    private byte _equipState;
    
    private long _sortValue;
    private int _extendsCode;
    private int _extendsCount;
    private EquipmentBasic _equipmentBasic;

    public EquipInvenBasic(uint _i, int _c, byte _state)
    {
        _index = _i;
        _equipCode = _c;
        _equipState = _state;
        _equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_equipCode);
        _invenItemType = InvenItemType.IIT_EQUIPMENT;
    }

    public int GetCode()
    {
        return _equipCode;
    }

    public EquipmentBasic GetBasic()
    {
        return _equipmentBasic;
    }

    public byte GetBasicType()
    {
        // Returns 0 when the code has no equipment record.
        if(_equipmentBasic == null)
        {
            return 0;
        }

        return (byte)_equipmentBasic._elementType;
    }

    public byte GetState()
    {
        return _equipState;
    }
    public long GetSortTotalScore()
    {
        return _sortValue;
    }
    public int GetStar()
    {
        // Unlike GetBasicType, this method and the two after it read _equipmentBasic without a
        // null check, so they need a code that EquipmentInfoData can resolve.
        return _equipmentBasic._mainBasic._star;
    }

    public int GetEquipType()
    {
        return _equipmentBasic._mainBasic._equipType;
    }

    public int GetUniqueEquipType()
    {
        // Integer division drops the last digit; for example, equip type 123 gives 12.
        return _equipmentBasic._mainBasic._equipType / 10;
    }

    public void SetState(byte _state)
    {
        _equipState = _state;
    }

    public void SetCode(int _code)
    {
        // The record is refreshed before the sort, so the sort sees the new equipment.
        _equipCode = _code;
        _equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_equipCode);
        EquipInvenManager.SortEquipInvenBasicList();
    }
    public void SetSortTotalScore(long _value)
    {
        _sortValue = _value;
    }

    public int GetExtendsCode()
    {
        return _extendsCode;
    }

    /// <summary>
    /// Enchants left before a reset is needed.
    /// </summary>
    public int GetExtendsCount()
    {
        return _extendsCount;
    }

    public void SetExtends(int _code, int _count)
    {
        _extendsCode = _code;
        _extendsCount = _count;
    }

    public bool IsIncludeWarningList()
    {
        // True for any nonzero power grade on the sub record.
        if(_equipmentBasic._subBasic._powerGrade != 0)
            return true;
        return false;
    }
}
