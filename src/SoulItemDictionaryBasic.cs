/*
 * Dictionary entries that pair a character with its weapon, armor and accessory soul items, read
 * as codes from XML and then linked to the loaded objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SoulItemDictionaryBasic
{
    public int _code; 
    public int _filterType; 
    public int _titleCode;
    public int _codeWeapon;
    public int _codeArmor;
    public int _codeAcc;
    public int _displayRegion;

    /// <summary>
    /// Set by SetBasic from the codes above; null until SetBasic runs.
    /// </summary>
    public CharBasic _charBasic;
    public SoulItemBasic _weaponBasic;
    public SoulItemBasic _armorBasic;
    public SoulItemBasic _accBasic;
    public SoulItemBasic GetSoulItemBasicByArray(int _array)
    {
        // Values outside the three SoulItemArray items give null.
        switch ((SoulItemArray)_array)
        {
            case SoulItemArray.SIA_ITEM1:
                return _weaponBasic;
            case SoulItemArray.SIA_ITEM2:
                return _armorBasic;
            case SoulItemArray.SIA_ITEM3:
                return _accBasic;
        }
        return null;
    }
}

public class SoulItemDictionaryBasicList
{
    [XmlElement(Type = typeof(SoulItemDictionaryBasic))]
    public List<SoulItemDictionaryBasic> _itemList;
    [XmlElement(Type = typeof(NewTitleDictionaryBasic))]
    public List<NewTitleDictionaryBasic> _titleList;

    public void SetBasic()
    {
        // Region 0 keeps an entry for every region; any other region keeps it only when it matches
        // the selected region. References are set only after this step, so read them after
        // SetBasic.
        _itemList.RemoveAll(r => r._displayRegion != 0 && r._displayRegion != AppLocaleData.GetSelectRegion());

        for (int i = 0; i < _itemList.Count; i++)
        {
            _itemList[i]._charBasic = CharInfoData.GetCharBasicByCode(_itemList[i]._code);
            _itemList[i]._weaponBasic = SoulItemInfoData.GetSoulItemBasicByCode(_itemList[i]._codeWeapon);
            _itemList[i]._armorBasic = SoulItemInfoData.GetSoulItemBasicByCode(_itemList[i]._codeArmor);
            _itemList[i]._accBasic = SoulItemInfoData.GetSoulItemBasicByCode(_itemList[i]._codeAcc);
        }
    }
}
