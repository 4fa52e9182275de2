/*
 * Carries one smelting attempt from the smelting panel to the result effects. It holds the
 * equipment when the run began, the equipment just before and just after the attempt, two result
 * slots with fallbacks, and whether the attempt counted as a success. Values are set once at
 * construction and are read only through the getters.
 */
using UnityEngine;

public struct EquipSmeltingResultData
{
    bool _isSuccess;
    EquipmentBasic _startBasic;
    EquipmentBasic _beforeBasic;
    EquipmentBasic _afterBasic;
    EquipmentBasic _failResultBasic;
    EquipmentBasic _beforeResultBasic;

    public EquipSmeltingResultData(EquipmentBasic _sBasic, EquipmentBasic _bBasic, EquipmentBasic _aBasic, EquipmentBasic _rBasic, EquipmentBasic _brBasic, bool _is)
    {
        _isSuccess                  = _is;
        _startBasic                 = _sBasic;
        _beforeBasic                = _bBasic;
        _afterBasic                 = _aBasic;
        _failResultBasic            = _rBasic;
        _beforeResultBasic          = _brBasic;

        // A null fail result falls back to the after equipment, and a null before-result falls
        // back to the before equipment, so those getters return null only when the fallback is
        // also null.
        if(_failResultBasic == null)
        {
            _failResultBasic        = _afterBasic;
        }

        if(_beforeResultBasic == null)
        {
            _beforeResultBasic      = _beforeBasic;
        }
    }

    public EquipmentBasic GetStartBasic()
    {
        return _startBasic;
    }

    public EquipmentBasic GetBeforeBasic()
    {
        return _beforeBasic;
    }

    public EquipmentBasic GetAfterResultBasic()
    {
        return _afterBasic;
    }

    public EquipmentBasic GetFailResultBasic()
    {
        return _failResultBasic;
    }

    public EquipmentBasic GetBeforeResultBasic()
    {
        return _beforeResultBasic;
    }

    public bool IsSuccess()
    {
        return _isSuccess;
    }
}
